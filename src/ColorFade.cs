using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades every child Image and Text over DuringTime, then destroys the object, turns it off or
/// removes this component, checked in that order.
/// </summary>
public class ColorFade : MonoBehaviour
{
    public bool RemoveColorFadeAfterWork = true;
    public bool DestroyAfterFade = false;
    public bool TurnOffAfterFadeOff = false;

    public float DuringTime = 0.5f;
    public bool Hide = true;
    

    private float ElapsedTime = 0;

	void Start () 
    {
        Refresh();
	}

    public void Refresh()
    {
        if (TurnOffAfterFadeOff == false)
        {
            // Unless the object should be turned off at the end, it is made active so the fade is
            // visible.
            gameObject.SetActive(true);
        }

        Image[] AllChildrenImage = this.GetComponentsInChildren<Image>();
        foreach (Image q in AllChildrenImage)
        {
            if (Hide)
            {
                q.CrossFadeAlpha(0, DuringTime, true);
            }
            else
            {
                q.CrossFadeAlpha(1, DuringTime, true);
            }
        }

        Text[] AllChildrenText = this.GetComponentsInChildren<Text>();
        foreach (Text q in AllChildrenText)
        {
            if (Hide)
            {
                q.CrossFadeAlpha(0, DuringTime, true);
            }
            else
            {
                q.CrossFadeAlpha(1, DuringTime, true);
            }
        }
    }

    private void FixedUpdate()
    {
        // The timer is not reset by Refresh, so a second call does not extend the end action.
        ElapsedTime += Time.fixedDeltaTime;

        if (ElapsedTime >= DuringTime)
        {
            if(DestroyAfterFade)
            {
                Destroy(this.gameObject);
            }
            else if (TurnOffAfterFadeOff)
            {
                this.gameObject.SetActive(false);
            }
            else if(RemoveColorFadeAfterWork)
            {
                Destroy(this);
            }
        }
    }
}
