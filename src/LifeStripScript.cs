/*
 * Floating HP bar that follows TargetObject on screen. ChangeHPPoints shows it and sets its width
 * and label. In the normal mode it hides itself 3 seconds after being shown.
 * ShowLifeStripContinuous turns off that timeout until ChangeVisibiltyLifeStrip is called again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeStripScript : MonoBehaviour {

    public Transform TargetObject;
    public Text HPPoints;
    public Transform HealthStrip;

    float ElapsedTime;
    bool isActive, isTimeless;

    void Start()
    {
        ChangeVisibiltyLifeStrip(false);
    }

	// Update is called once per frame
	void Update () {

        // Update only runs while the object is active. A lost target is therefore noticed, and the
        // strip destroyed, only while the strip is visible.
        if (TargetObject != null)
        {
            if(isActive)
            {
                ElapsedTime += Time.deltaTime;
                // The strip is kept 40 pixels above the target's screen point.
                transform.position = Camera.main.WorldToScreenPoint(TargetObject.position) + new Vector3(0,40);

                if (!isTimeless && ElapsedTime >= 3)
                {
                    ChangeVisibiltyLifeStrip(false);
                    ElapsedTime = 0;
                }
            }
        }

        else
        {
            print("LifeStripScript: Target NULL");
            Destroy(gameObject);
        }
	}

    public void ChangeHPPoints(float Procents)
    {
        ChangeVisibiltyLifeStrip(true);
        // 145.5 is the full strip width. Example: 50% gives a width of 72.75, and the label reads
        // "50% HP".
        float WidthOfStrip = (145.5f * Procents) / 100f;
        HealthStrip.GetComponent<RectTransform>().sizeDelta = new Vector2(WidthOfStrip, 21);
        HPPoints.text = Mathf.Round(Procents).ToString() + "% HP";
    }

    #region CustomFunctions

    public void ChangeVisibiltyLifeStrip(bool isActive)
    {
        // Showing through this method always returns the strip to timed mode.
        isTimeless = false;
        gameObject.SetActive(isActive);
        ElapsedTime = 0;
        this.isActive = isActive;
    }

    public void ShowLifeStripContinuous(bool enabled)
    {
        isActive = enabled;
        isTimeless = true;
        ElapsedTime = 0;
        gameObject.SetActive(enabled);
    }

    #endregion
}
