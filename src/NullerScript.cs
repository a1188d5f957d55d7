/*
 * Converts a unit on a platform to the player's side. Once enabled, it toggles the parent
 * platform's Animator flags for a forced owner change. After 0.3 s it marks the content and the
 * platform as the player's, and after another 0.8 s it destroys itself. RunTheCheck allows use
 * only on soldier content that borders at least one player platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NullerScript : MonoBehaviour, IOwnerShip, IAdditionalConditions, IHP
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
			transform.parent.GetComponent<Animator>().SetBool("ForceChangeOwner", true);
			transform.parent.GetComponent<Animator>().SetBool("IsEnemyPlatform", false);
			yield return new WaitForSeconds(0.3f);
			transform.parent.GetComponent<Animator>().SetBool("ForceChangeOwner", false);
			// ContentOfPlatform must be non-null here; RunTheCheck passes only for tagged content.
			transform.parent.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<IOwnerShip>().IsEnemyObject = false;
			transform.parent.GetComponent<PlatformScript>().SetOwner(false);
			yield return new WaitForSeconds(0.8f);
			DestroyObject();
		}
	}

	public void DestroyObject()
	{
		Destroy(gameObject);
	}

	public void OnHPChange()
	{
	}

	public bool RunTheCheck()
	{
		// The error text is fetched from the translations on every check.
		CreationErrorMessage = LanguageManager.Instance.GetTranslate("object_nuller_creationerrormessage");
		RaycastHit[] hits = Physics.SphereCastAll(transform.position, 1, Vector3.down);
		bool ok = false;
		foreach (var hit in hits)
		{
			if (hit.collider != null)
			{
				if (hit.collider.GetComponentInParent<PlatformScript>() != null)
				{
					// One player-owned platform in the sphere is enough to set ok.
					if (hit.collider.tag == "Platform" && !hit.collider.GetComponentInParent<PlatformScript>().IsEnemyObject)
					{
						ok = true;
					}
				}
			}
		}
		// A platform without content throws here, because ContentOfPlatform is dereferenced
		// unchecked.
		string contentTag = transform.parent.GetComponent<PlatformScript>().ContentOfPlatform.tag;
		if (ok)
		{
			if (contentTag == "SoldiersGroupManager" || contentTag == "Soldier")
			{
				return true;
			}
		}
		// The toast is sent for either side, unlike the force field check.
		MessagesManager.Instance.SendToast(CreationErrorMessage);
		print("NullerScript: Requires neighboring player platforms");
		return false;
	}

	public void TakeDamage(int hp)
	{
	}
}
