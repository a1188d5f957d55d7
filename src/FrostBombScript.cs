/*
 * Freezes whatever sits on the target platform for two rounds, then removes itself. After a
 * one-second delay, an enabled bomb sets IsFrozen on the first IHP found under its parent. It then
 * records the current round count and listens for round changes. RunTheCheck accepts only a
 * platform holding content that is not the command tower. The HP members here do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrostBombScript : MonoBehaviour, IOwnerShip, IAdditionalConditions, IHP
{
	private int _startNumberOfRounds;
	public int ID_Structure { get; set; }
	public bool IsEnemyObject { get; set; }
	public string CreationErrorMessage { get; set; }
	public bool IsEnabled { get; set; }
	public int HP { get; set; }
	public int MaxHP { get; set; }
	public LifeStripScript LSS { get; set; }
	public bool IsMainContentOfPlatform { get; set; }
	public bool IsFrozen { get; set; }

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);
		if (LocalSettings.Instance.MusicEffects)
			GetComponent<AudioSource>().Play();
		if (IsEnabled)
		{
			_startNumberOfRounds = RoundManager.Instance.NumberOfRounds;
			transform.parent.GetComponentInChildren<IHP>().IsFrozen = true;
			RoundManager.Instance.OnNumberOfRoundsChange += Instance_OnNumberOfRoundsChange;
		}
	}

	private void Instance_OnNumberOfRoundsChange(object s, EventArgs e)
	{
		// The round number arrives boxed in the sender; any other sender type throws. Example:
		// started at round 4, released when the event reports 6.
		int roundsNumber = (int)s;
		if (roundsNumber >= _startNumberOfRounds + 2)
		{
			// Unsubscribes before destroying so the handler is not called on a destroyed object.
			RoundManager.Instance.OnNumberOfRoundsChange -= Instance_OnNumberOfRoundsChange;
			transform.parent.GetComponentInChildren<IHP>().IsFrozen = false;
			Destroy(gameObject);
		}
	}

	public bool RunTheCheck()
	{
		if (transform.parent.GetComponent<PlatformScript>().ContentOfPlatform == null || transform.parent.GetComponent<PlatformScript>().ContentOfPlatform.tag == "CommandTower")
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public void OnHPChange()
	{
	}

	public void DestroyObject()
	{
	}

	public void TakeDamage(int hp)
	{
	}
}
