/*
 * Hooks the sibling Button's click to a MusicManager sound: PlayClickEffectSound when i is 0,
 * Play2ClickEffectSound for any other value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickSoundScript : MonoBehaviour {
    public int i;

    void Awake() {
        if (i == 0) {
            GetComponent<Button>().onClick.AddListener(() => {
                MusicManager.Instance.PlayClickEffectSound();
            });
        }
        else {
            GetComponent<Button>().onClick.AddListener(() => {
                MusicManager.Instance.Play2ClickEffectSound();
            });
        }
    }
}
