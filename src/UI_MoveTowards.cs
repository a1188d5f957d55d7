using UnityEngine;

/// <summary>
/// Slides a UI element to TargetPosition (anchored), optionally removing itself on arrival.
/// </summary>
public class UI_MoveTowards : MonoBehaviour
{
    public Vector2 TargetPosition;
    public float Speed = 1000;
    public bool DestroyComponentAfterFade;

    void Update()
    {
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.anchoredPosition = Vector2.MoveTowards(rectTransform.anchoredPosition, TargetPosition, Speed * Time.deltaTime);
        if (rectTransform.anchoredPosition == TargetPosition && DestroyComponentAfterFade)
        {
            Destroy(this);
        }
    }
}
