/*
 * Turns single-finger touches on the player's own platforms into taps and holds. When a touch
 * begins, a raycast remembers the platform under it. While the touch stays stationary on that same
 * platform during the player's turn, time accumulates and fills a progress image, and after 0.5
 * seconds the content's IAdditionalAction runs once. On release, a touch still over the remembered
 * platform that was not held calls ClickOnPlatform. Touches over UI, during camera movement or
 * with several fingers do nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TouchScript : MonoBehaviour {
    /// <summary>
    /// Taken from UIManager in Start, so Update relies on Start having run first.
    /// </summary>
    IsMouseOverUI IMOUI;
    /// <summary>
    /// Platform hit when the current touch began, or null if it began elsewhere; taps and holds
    /// count only on this same platform.
    /// </summary>
    GameObject lastGameObject;

    /// <summary>
    /// Seconds the touch has stayed stationary over an own platform; it is reset only once no
    /// finger is down.
    /// </summary>
    public float StationaryElapsedTime;
    /// <summary>
    /// Set when the hold action fires, so it fires at most once per touch and the release is not
    /// also treated as a tap.
    /// </summary>
    public bool WasHold;
    
    public Image Image_ProgressOfHolding;

    void Start () {
        IMOUI = UIManager.Instance.GetComponent<IsMouseOverUI>();
    }

    void Update () {
        // Если мышка наведена на UI кнопку
        if (IMOUI.MouseIsOverUI) {
            return;
        }

        // Если на экране нет прикосновений
        if (Input.touchCount == 0) {
            Image_ProgressOfHolding.fillAmount = 0;
            WasHold = false;
            StationaryElapsedTime = 0;
        }
        // Если на экран лишь 1 прикосновение
        else if (Input.touchCount == 1) {
            // Информация о зафиксированном прикосновении (1)
            Touch currentTouch = Input.GetTouch(0);

            // Если прикосновение было только начато
            if (currentTouch.phase == TouchPhase.Began) {
                lastGameObject = null;
                Ray r = Camera.main.ScreenPointToRay(currentTouch.position);
                if (Physics.Raycast(r, out RaycastHit hit)) {
                    print("TouchScript: BEGAN: " + hit.collider.name);
                    if (hit.collider.tag == "Platform") {
                        lastGameObject = hit.collider.gameObject;
                    }
                }
            }
            // Если поверхность была удержана
            else if (currentTouch.phase == TouchPhase.Stationary) {

                // While the camera is being dragged, the bar is hidden and no hold time accrues.
                if (CameraControllerMobile.Instance != null && CameraControllerMobile.Instance.IsMoved) {
                    Image_ProgressOfHolding.fillAmount = 0;
                    return;
                }
                    
                Ray r = Camera.main.ScreenPointToRay(currentTouch.position);
                if (Physics.Raycast(r, out RaycastHit hit)) {
                    // Если объект является платформой, не относится противнику и команда пользователя
                    if (hit.collider.tag == "Platform" && !hit.collider.GetComponent<PlatformScript>().IsEnemyObject && 
                        WhoseMovementManager.Instance.WhoseIsMovement == WhoseMovementManager.WhoseMovement.Player) {

                        StationaryElapsedTime += Time.deltaTime;
                        if (lastGameObject == hit.collider.gameObject && hit.collider.GetComponent<PlatformScript>().ContentOfPlatform != null) {
                            if (hit.collider.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<IAdditionalAction>() != null) {
                                // Заполнение бара в течение 0.5 секунд
                                if (StationaryElapsedTime >= 0.5f && !WasHold) {
                                    hit.collider.GetComponent<PlatformScript>().ContentOfPlatform.
                                        GetComponent<IAdditionalAction>().StartAdditionalActionOfObject();
                                    WasHold = true;
                                    StartCoroutine(ClearFillAmount());
                                }
                                // Визуальное обозначение заполнения бара
                                else if (!WasHold) {
                                    // Places the bar 130 pixels above the platform's screen
                                    // position.
                                    Image_ProgressOfHolding.GetComponent<RectTransform>().position =
                                        Camera.main.WorldToScreenPoint(hit.collider.transform.position) + new Vector3(0, 130, 0);
                                    // The divisor 0.48 is just below the 0.5 second threshold, so
                                    // the bar reads full (0.48 s gives 1.0) just before the action
                                    // fires.
                                    Image_ProgressOfHolding.fillAmount = StationaryElapsedTime / 0.48f;
                                }
                            }
                        }
                    }
                }
            }
            // Если прикосновение было закончено 
            else if (currentTouch.phase == TouchPhase.Ended) {
                // Clears the bar after a short delay, whether or not the release counts as a tap.
                StartCoroutine(ClearFillAmount());

                if (CameraControllerMobile.Instance != null && CameraControllerMobile.Instance.IsMoved)
                    return;

                Ray r = Camera.main.ScreenPointToRay(currentTouch.position);
                if (Physics.Raycast(r, out RaycastHit hit)) {
                    // A release off any platform, or over a platform other than the one where the
                    // touch began, is not a tap.
                    if (hit.collider.tag != "Platform")
                        return;
                    else if (hit.collider.gameObject != lastGameObject) 
                        return;

                    // Если структура на этой платформе не была удержана, то вызываем метод нажатия на платформу.
                    if (!WasHold)
                        lastGameObject.GetComponent<PlatformScript>().ClickOnPlatform();
                }
            }
        }
    }

    /// <summary>
    /// The 0.15 second delay keeps the bar visible briefly before it is emptied.
    /// </summary>
    IEnumerator ClearFillAmount() {
        yield return new WaitForSeconds(0.15f);
        Image_ProgressOfHolding.fillAmount = 0;
    }
}
