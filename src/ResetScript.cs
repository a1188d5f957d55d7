using UnityEngine;

public class ResetScript : MonoBehaviour
{
    /// <summary>
    /// Options is closed before the user data is reset, then the dialog hides itself.
    /// </summary>
    public void ResetData()
    {
        UIManager.Instance.Click_Options(false);
        DataManager.Instance.ResetUserData();
        this.gameObject.SetActive(false);
    }

    public void Cancel()
    {
        this.gameObject.SetActive(false);
    }
}
