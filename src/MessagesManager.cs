using UnityEngine;

/// <summary>
/// Shows toasts over the scene's UI; a toast is not repeated while the same one is showing.
/// </summary>
public class MessagesManager : MonoBehaviour
{
    public static MessagesManager Instance;

    public GameObject Message_Prefab;
    public string ActiveMessage = string.Empty;

    void Awake()
    {
        Instance = this;
    }

    public void SendToast(string message)
    {
        if (message == ActiveMessage)
        {
            return;
        }
        ActiveMessage = message;
        GameObject toast = Instantiate(Message_Prefab, UIManager.Instance.transform);
        toast.GetComponent<MessageScript>().MessageToDisplay = message;
        print("MessagesManager: " + message);
    }
}
