/*
 * Keeps a UI Text showing the translation of KeyString. Start subscribes Refresh to
 * LanguageRefresh and applies it once, and OnDestroy unsubscribes so the event does not keep
 * calling a destroyed object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageChanger : MonoBehaviour {

    /// <summary>
    /// 
    /// Skrypt musi być na prefabie gameobjectu "Text"
    /// 
    /// </summary>

    #region Variables

    public string KeyString;

    #endregion

    #region Methodds
    void Start()
    {
        LanguageManager.Instance.LanguageRefresh += Refresh;
        Refresh();
    }

    public void Refresh()
    {
        GetComponent<Text>().text = LanguageManager.Instance.GetTranslate(KeyString);
    }

    void OnDestroy()
    {
        LanguageManager.Instance.LanguageRefresh -= Refresh;
    }
    #endregion
}
