/*
 * Tracks a destructible structure's health and shows it on a life strip. Start registers the
 * object in the AI or player list according to IsEnemyObject, and DestroyObject removes it from
 * that list again. When health reaches zero, the object is released from its parent platform if it
 * is that platform's content, swapped to its wrecked model, and deleted three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BarricadeScript : MonoBehaviour, IOwnerShip, IHP
{
    
    public GameObject NormalState;
    public GameObject DestroyedState;
    public bool IsMainContentOfPlatform { get; set; }
    public bool IsEnabled { get; set; }
    public bool IsEnemyObject { get; set; }
    public int ID_Structure { get; set; }
    private int _hp;
    public int HP
    {
        get
        {
            return _hp;
        }
        set
        {
            // Clamped to 0..MaxHP, so TakeDamage(5) at HP 3 stores 0 and starts destruction
            // instead of going negative.
            _hp = Mathf.Clamp(value, 0, MaxHP);
            OnHPChange();
        }
    }
    public int MaxHP { get; set; }
    public LifeStripScript LSS { get; set; }
    public bool IsFrozen { get; set; }


    private void Start()
    {
        if (!IsEnabled)
        {
            // Removes only this component, not the GameObject, so a disabled structure stays in
            // the scene with no life strip or list entry.
            Destroy(this);
            return;
        }
        LSS = UIManager.Instance.AddLifeStripForObject(gameObject);
        // Must come after LSS is assigned, because the setter calls OnHPChange, which writes to
        // the strip.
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
        GetComponent<BoxCollider>().enabled = false;
        NormalState.gameObject.SetActive(false);
        DestroyedState.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }

    public void DestroyObject()
    {
        PlatformScript platformScript = transform.parent.GetComponent<PlatformScript>();
        if (platformScript != null && platformScript.ContentOfPlatform == gameObject)
        {
            platformScript.ContentOfPlatform = null;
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
        // Percentage for the strip: HP 30 of MaxHP 40 gives 75.
        float score = ((float)HP / MaxHP) * 100;
        LSS.ChangeHPPoints(score);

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
