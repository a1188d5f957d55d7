using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-shot effect that removes whatever stands on its platform, then removes itself.
/// </summary>
public class DematerializerScript : MonoBehaviour, IOwnerShip, IAdditionalConditions, IHP
{
	public int ID_Structure { get; set; }
	public bool IsEnemyObject { get; set; }
	public string CreationErrorMessage { get; set; }
	public bool IsEnabled { get; set; }
	public int HP { get; set; }
	public int MaxHP { get; set; }
	public LifeStripScript LSS { get; set; }
	public bool IsMainContentOfPlatform { get; set; }
	public bool IsFrozen { get; set; }

	// Start is called before the first frame update
	private IEnumerator Start()
	{
		if (LocalSettings.Instance.MusicEffects)
			GetComponent<AudioSource>().Play();
		if (IsEnabled)
		{
			GameObject content = transform.parent.GetComponent<PlatformScript>().ContentOfPlatform;
			// The platform is cleared at once so the slot reads empty during the delay, while the
			// old content is still held here until destroyed.
			transform.parent.GetComponent<PlatformScript>().ContentOfPlatform = null;
			yield return new WaitForSeconds(0.95f);
			if (content != null)
				content.GetComponent<IHP>().DestroyObject();
			yield return new WaitForSeconds(1f);
			DestroyObject();
		}
	}

	public bool RunTheCheck()
	{
		// Placement needs a unit or building on the platform, and never a command tower.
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
		Destroy(gameObject);
	}

	public void TakeDamage(int hp)
	{
	}
}
