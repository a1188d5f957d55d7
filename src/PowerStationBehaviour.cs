/*
 * A power station with hit points and a life strip. While the player owns it, it grants one extra
 * movement at the start of each player phase. Enabled stations register with their owner's list.
 * Destruction clears the platform slot and unsubscribes from the round event.
 */
using System;
using UnityEngine;

public class PowerStationBehaviour : MonoBehaviour, IOwnerShip, IHP
{
	public bool IsMainContentOfPlatform { get; set; }
	public bool IsEnabled { get; set; }
	public bool IsEnemyObject { get; set; }
	public int ID_Structure { get; set; }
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
		LSS = UIManager.Instance.AddLifeStripForObject(gameObject);
		HP = MaxHP;
		// Subscribed for both owners; only a player's station adds to the player's move count.
		RoundManager.Instance.PlayerStateStart += PlayerStateStart;
		if (IsEnemyObject)
		{
			AI_Main.Instance.GameObjectsAI.Add(gameObject);
		}
		else
		{
			PlayerManager.Instance.GameObjectsPlayer.Add(gameObject);
		}
	}

	private void PlayerStateStart(object sender, EventArgs e)
	{
		// Example: with two player stations alive, NumberOfMovements rises by 2 when the phase
		// begins.
		if (!IsEnemyObject)
			PlayerManager.Instance.NumberOfMovements++;
	}

	public void DestroyObject()
	{
		PlatformScript ps = transform.parent.GetComponent<PlatformScript>();
		if (ps != null)
		{
			if (ps.ContentOfPlatform == gameObject)
			{
				ps.ContentOfPlatform = null;
			}
		}
		// Unsubscribes so a destroyed station no longer adds movements.
		RoundManager.Instance.PlayerStateStart -= PlayerStateStart;
		if (IsEnemyObject)
		{
			AI_Main.Instance.GameObjectsAI.Remove(gameObject);
		}
		else
		{
			PlayerManager.Instance.GameObjectsPlayer.Remove(gameObject);
		}
		Destroy(gameObject);
	}

	public void OnHPChange()
	{
		// Example: HP 30 of MaxHP 120 gives 25.
		float lifePercentage = HP / (float)MaxHP * 100;
		LSS.ChangeHPPoints(lifePercentage);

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
