/*
 * Close button handler that asks UIManager to hide the What's New panel.
 */
using UnityEngine;

public class Panel_WhatsNew : MonoBehaviour {

    public Transform Content;

    #region OnClicks

    public void Click_ClosePanel()
    {
        UIManager.Instance.Click_WhatsNew(false);
    }

    #endregion

    #region Others

    #endregion
}
