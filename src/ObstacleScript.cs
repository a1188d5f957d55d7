/*
 * An obstacle with hit points that registers with its owner's object list. Unlike the other
 * structures it has no life strip, so OnHPChange only removes it at zero HP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleScript : MonoBehaviour, IOwnerShip, IHP
{
	public bool IsMainContentOfPlatform { get; set; }
	public bool IsEnabled { get; set; }
	public bool IsEnemyObject { get; set; }
	public int ID_Structure { get; set; }
	/// <summary>
	/// Clamped to 0..MaxHP, so damage cannot push HP below zero.
	/// </summary>
	public int HP { get { return _hp; } set { _hp = Mathf.Clamp(value, 0, MaxHP); OnHPChange(); } }
	public int MaxHP { get; set; }
	public LifeStripScript LSS { get; set; }
	public bool IsFrozen { get; set; }
	private int _hp;

	private void Start()
	{
		// JEŻELI NIE JEST WŁĄCZONY
		if (!IsEnabled)
		{
			// Destroys only this component; the GameObject stays.
			Destroy(this);
			return;
		}

		HP = MaxHP;

		if (IsEnemyObject)
		{
			AI_Main.Instance.GameObjectsAI.Add(gameObject);
		}
		else
		{
			PlayerManager.Instance.GameObjectsPlayer.Add(gameObject);
		}
	}

	private IEnumerator Clean()
	{
		// Waits one frame before destroying the GameObject.
		yield return null;
		Destroy(this.gameObject);
	}

	public void DestroyObject()
	{
		PlatformScript ps = transform.parent.GetComponent<PlatformScript>();
		if (ps != null)
		{
			// The slot is cleared only if it still points at this object.
			if (ps.ContentOfPlatform == gameObject)
			{
				ps.ContentOfPlatform = null;
			}
		}
		if (IsEnemyObject)
		{
			AI_Main.Instance.GameObjectsAI.Remove(gameObject);
		}
		else
		{
			PlayerManager.Instance.GameObjectsPlayer.Remove(gameObject);
		}
		StartCoroutine(Clean());
	}

	public void OnHPChange()
	{
		if (HP == 0)
		{
			DestroyObject();
		}
	}

	public void TakeDamage(int hp)
	{
		HP -= hp;
	}
}
