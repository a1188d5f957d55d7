using UnityEngine;

/// <summary>
/// Menu platform that shows one structure at a time for the card preview.
/// </summary>
public class PresentationPlatformScript : MonoBehaviour
{
    public static PresentationPlatformScript Instance;
    public GameObject BuildingParticles;
    private GameObject _currentObject;
    private int _lastStructureID = -1;

    void Awake()
    {
        Instance = this;
    }


    public void SetContentPlatform(int structureID)
    {
        // Tapping the same card twice does nothing until DestroyCurrentObject resets the last ID
        // to -1.
        if(_lastStructureID != structureID)
        {
            // Structures 11, 12 and 13 are the spell cards in CardsManager, so they get no
            // building particles.
            if (structureID != 13 && structureID != 12 && structureID != 11)
            {
                // The particles are destroyed after 4 seconds.
                Destroy(Instantiate(BuildingParticles, transform.position, Quaternion.Euler(270, 0, 0), transform), 4);
            }

            GameObject newContent = Instantiate(DataManager.Instance.Structures[structureID], transform, false);
            newContent.transform.position = newContent.transform.position + new Vector3(0, 0.19f, 0);
            if (newContent.GetComponent<IHP>() != null)
            {
                // Health is turned off because the preview is only for display.
                newContent.GetComponent<IHP>().IsEnabled = false;
            }
            newContent.GetComponent<IOwnerShip>().IsEnemyObject = false;
            // The new content is created before the old one is destroyed, and DestroyCurrentObject
            // resets the ID, which is then set again below.
            DestroyCurrentObject();
            _currentObject = newContent;
        }
        _lastStructureID = structureID;
    }

    public void DestroyCurrentObject()
    {
        _lastStructureID = -1;
        Destroy(_currentObject);
    }
}
