/*
 * Fades every child Image and Text to transparent or to opaque over DuringTime. Once that time has
 * passed, it destroys the object, deactivates it, or removes only this component, checked in that
 * order. Refresh starts the fades again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorFade : MonoBehaviour
{
    public bool RemoveColorFadeAfterWork = true;
    public bool DestroyAfterFade = false;
    public bool TurnOffAfterFadeOff = false;

    public float DuringTime = 0.5f;
    public bool Hide = true;
    

    /// <summary>
    /// Counted in fixed steps and never reset, so a later Refresh does not restart the end-of-fade
    /// timer.
    /// </summary>
    private float ElapsedTime = 0;

	void Start () 
    {
        Refresh();
	}

    public void Refresh()
    {
        // Turns the object back on unless it is set to turn off after fading.
        if (TurnOffAfterFadeOff == false)
        {
            gameObject.SetActive(true);
        }

        foreach (Image image in GetComponentsInChildren<Image>())
        {
            if (Hide)
            {
                // The third argument true uses unscaled time, so the fade runs even when the time
                // scale is zero.
                image.CrossFadeAlpha(0, DuringTime, true);
            }
            else
            {
                image.CrossFadeAlpha(1, DuringTime, true);
            }
        }

        foreach (Text text in GetComponentsInChildren<Text>())
        {
            if (Hide)
            {
                text.CrossFadeAlpha(0, DuringTime, true);
            }
            else
            {
                text.CrossFadeAlpha(1, DuringTime, true);
            }
        }
    }

    private void FixedUpdate()
    {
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
