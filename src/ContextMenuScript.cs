/*
 * Fills the context menu for the platform selected in BuildingManager. RefreshData reads the
 * content on that platform, sets the translated title, the HP text and the HP strip width. It then
 * creates the action buttons from a prefab, stacked downward. Each click handler acts on the same
 * selected platform and then clears BuildingManager's selection, so RefreshData needs a selected
 * platform that has content.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ContextMenuScript : MonoBehaviour
{
    public Text Title_Text, HPInfo_Text;
    public RectTransform HPInfoStrip_Image;
    public GameObject ActionsContainer, ButtonAction_Prefab;

    /// <summary>
    /// Vertical spacing between stacked action buttons, before it is multiplied by the canvas Y
    /// scale.
    /// </summary>
    readonly float _offSetOfActions = 50;
    float StartWidthOfHpStrip;
    List<GameObject> ButtonsActions = new List<GameObject>();

	// Use this for initialization
	void Awake () {
        // The full strip width is captured once here, so each RefreshData scales from the original
        // width and not from the width a previous refresh left behind.
        StartWidthOfHpStrip = HPInfoStrip_Image.sizeDelta.x;
	}
	
    public void RefreshData()
    {
        // Buttons from the previous refresh are destroyed before new ones are made, so the menu
        // does not pile up buttons.
        foreach (var button in ButtonsActions)
        {
            Destroy(button);
        }

        float countPositionButton = 0;
        int ID_CardOfStructure = BuildingManager.Instance.SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<IOwnerShip>().ID_Structure;
        Title_Text.text = LanguageManager.Instance.GetTranslate(CardsManager.CardsInfo[ID_CardOfStructure].Title);
        IHP HPScript = BuildingManager.Instance.SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<IHP>();
        // The cast to float avoids integer division. Example: HP 30 and MaxHP 40 give 75, not 0.
        float ProcentsOfHp = ((float)HPScript.HP / HPScript.MaxHP) * 100;

        // For structure IDs 6 to 8, the HP text uses one of three translation keys, chosen by
        // count: 1, then 2 to 4, then any other value.
        if (ID_CardOfStructure >=6 && ID_CardOfStructure <= 8)
        {
            if (HPScript.HP == 1)
            {
                HPInfo_Text.text = HPScript.HP + LanguageManager.Instance.GetTranslate("levelloader_contextmenu_unit1");
            }

            else if (HPScript.HP == 2 || HPScript.HP == 3 || HPScript.HP == 4)
            {
                HPInfo_Text.text = HPScript.HP + LanguageManager.Instance.GetTranslate("levelloader_contextmenu_unit234");
            }
            else
            {
                HPInfo_Text.text = HPScript.HP + LanguageManager.Instance.GetTranslate("levelloader_contextmenu_unitelse");
            }
        }
        else
        {
            // Other structures show HP/MaxHP after a fixed literal that is not passed through the
            // translator.
            HPInfo_Text.text = "Stan obiektu: " + HPScript.HP + "/" + HPScript.MaxHP + " HP";
        }
        GameObject Button_removeStructure = CreateButton();
        Button_removeStructure.GetComponent<Button>().onClick.AddListener(OnClick_ButtonRemove);
        Button_removeStructure.GetComponentInChildren<Text>().text = LanguageManager.Instance.GetTranslate("levelloader_contextmenu_delete");
        RectTransform rectTransformOfButton = Button_removeStructure.GetComponent<RectTransform>();
        // The offset is index × 50 × canvas Y scale. The first button has index 0 and is not
        // moved. With a scale of 1.5, the second button sits 75 units lower.
        rectTransformOfButton.position = rectTransformOfButton.position - new Vector3(0, (countPositionButton * (_offSetOfActions * UIManager.Instance.ScaleOfCanvas.y)), 0);
        countPositionButton++;
        ButtonsActions.Add(Button_removeStructure);

        if (ID_CardOfStructure == 6 || ID_CardOfStructure == 7 || ID_CardOfStructure == 8)
        {
            GameObject Button_Stop = CreateButton();
            Button_Stop.GetComponent<Button>().onClick.AddListener(OnClick_Stop);
            RectTransform rectTransformOfButton2 = Button_Stop.GetComponent<RectTransform>();
            rectTransformOfButton2.position = rectTransformOfButton2.position - new Vector3(0, (countPositionButton * (_offSetOfActions * UIManager.Instance.ScaleOfCanvas.y)), 0);
            // The label shows the opposite of the current AreStopped state: resume while stopped,
            // stop while moving.
            if (BuildingManager.Instance.SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<MotionOfUnitScript>().AreStopped)
            {
                Button_Stop.GetComponentInChildren<Text>().text = LanguageManager.Instance.GetTranslate("levelloader_contextmenu_actions_resume");
            }

            else
            {
                Button_Stop.GetComponentInChildren<Text>().text = LanguageManager.Instance.GetTranslate("levelloader_contextmenu_actions_stop");
            }
            ButtonsActions.Add(Button_Stop);
        }

        // Example: a start width of 200 at 75% HP gives a strip width of 150. The height is kept.
        float widthOfHpStrip = (StartWidthOfHpStrip * ProcentsOfHp) / 100f;
        HPInfoStrip_Image.sizeDelta = new Vector2( widthOfHpStrip, HPInfoStrip_Image.sizeDelta.y);
        
    }

    GameObject CreateButton()
    {
        return Instantiate(ButtonAction_Prefab, ActionsContainer.transform);
    }

    #region OnClicks

    /// <summary>
    /// The particles are placed under the selected platform before the selection is cleared,
    /// because the next line needs that reference.
    /// </summary>
    public void OnClick_ButtonRemove()
    {
        BuildingManager.Instance.RemoveObjectOnPlatform();
        Instantiate(BuildingManager.Instance.BuildingParticles, BuildingManager.Instance.SelectedPlayerPlatformWithContent.transform);
        BuildingManager.Instance.SelectedPlayerPlatformWithContent = null;
    }

    public void OnClick_ButtonClose()
    {
        BuildingManager.Instance.SelectedPlayerPlatformWithContent = null;
    }

    public void OnClick_Upgrade()
    {
        BuildingManager.Instance.SelectedPlayerPlatformWithContent = null;
    }

    public void OnClick_Stop()
    {
        if (BuildingManager.Instance.SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform != null)
        {

            // Toggles AreStopped on the content's MotionOfUnitScript. The null check only guards
            // the content object itself.
            BuildingManager.Instance.SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<MotionOfUnitScript>().AreStopped = !BuildingManager.Instance.SelectedPlayerPlatformWithContent.GetComponent<PlatformScript>().ContentOfPlatform.GetComponent<MotionOfUnitScript>().AreStopped;
        }
        BuildingManager.Instance.SelectedPlayerPlatformWithContent = null;
    }
    #endregion
}
