/*
 * Shows a text message that slides toward a fixed position for four seconds, flies off to the
 * right during the fifth, then clears the manager's active message and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageScript : MonoBehaviour {
    public string MessageToDisplay;

    private float ElapsedTime;

    void Start() {
        GetComponentInChildren<Text>().text = MessageToDisplay;
    }

    void Update() {
        ElapsedTime += Time.deltaTime;
        // ElapsedTime starts at zero and grows each frame; at 4.5 seconds, for example, the
        // message is in the exit phase moving 1000 units per second.
        if(ElapsedTime < 4f) {
            GetComponent<RectTransform>().anchoredPosition = Vector3.MoveTowards(GetComponent<RectTransform>().anchoredPosition, new Vector3(-20, 40, 0), 150 * Time.deltaTime);
        } else if(ElapsedTime >= 4f && ElapsedTime < 5f) {
            GetComponent<RectTransform>().anchoredPosition = Vector3.MoveTowards(GetComponent<RectTransform>().anchoredPosition, new Vector3(Screen.width, GetComponent<RectTransform>().anchoredPosition.y, 0), 1000 * Time.deltaTime);
        } else {
            MessagesManager.Instance.ActiveMessage = string.Empty;
            Destroy(gameObject);
        }
    }
}
