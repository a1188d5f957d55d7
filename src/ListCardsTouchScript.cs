using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Menu preview input: a single touch that begins and ends on the same card, within 20 pixels on
/// each axis, shows that card's structure on the presentation platform.
/// </summary>
public class ListCardsTouchScript : MonoBehaviour
{
    public GameObject AdviceSwipeLeftRight;
    private GameObject _lastGameObject;
    private Vector2 _lastTouchPosition;

    void Start()
    {
        // The swipe hint is shown until the first touch; after that the stored flag removes it on
        // every later start.
        if (PlayerPrefs.GetInt("AdviceSwipeLeftRightIsLearned") == 1)
        {
            Destroy(AdviceSwipeLeftRight);
        }
    }
    void Update()
    {
        if (Input.touchCount == 1)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                // The hint fades out and then destroys itself, so the null check stops a second
                // ColorFade being added on later touches.
                if (AdviceSwipeLeftRight != null)
                {
                    var cf = AdviceSwipeLeftRight.AddComponent<ColorFade>();
                    cf.DestroyAfterFade = true;
                }
                PlayerPrefs.SetInt("AdviceSwipeLeftRightIsLearned", 1);

                // UI raycast against the UIManager canvas; only the topmost hit is checked for the
                // "Card" tag.
                GraphicRaycaster gr = UIManager.Instance.gameObject.GetComponent<GraphicRaycaster>();
                PointerEventData data = new PointerEventData(null);
                data.position = touch.position;
                List<RaycastResult> results = new List<RaycastResult>();
                gr.Raycast(data, results);

                _lastTouchPosition = touch.position;
                // Cleared when the touch starts off a card, so an earlier card cannot match on
                // release.
                _lastGameObject = null;
                if (results.Count > 0 && results[0].gameObject.tag == "Card")
                {
                    _lastGameObject = results[0].gameObject;
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                GraphicRaycaster gr = UIManager.Instance.gameObject.GetComponent<GraphicRaycaster>();
                PointerEventData data = new PointerEventData(null);
                data.position = touch.position;
                List<RaycastResult> results = new List<RaycastResult>();
                gr.Raycast(data, results);

                if (results.Count > 0 && results[0].gameObject.tag == "Card")
                {
                    if (_lastGameObject == results[0].gameObject)
                    {
                        // A movement of more than 20 pixels counts as a swipe, not a tap, so no
                        // preview is shown.
                        if (touch.position.x >= _lastTouchPosition.x - 20 && touch.position.x <= _lastTouchPosition.x + 20)
                        {
                            if (touch.position.y >= _lastTouchPosition.y - 20 && touch.position.y <= _lastTouchPosition.y + 20)
                            {
                                if (results[0].gameObject.GetComponent<IDCard>() != null)
                                {
                                    int id = results[0].gameObject.GetComponent<IDCard>().ObjectToCreate;

                                    PresentationPlatformScript.Instance.SetContentPlatform(id);

                                    results[0].gameObject.GetComponent<Animator>().SetTrigger("Touched");
                                    MusicManager.Instance.PlayClickEffectSound();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

}
