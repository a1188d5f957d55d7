/*
 * Builds the level's scenery at Start when the level has terrain. It spawns the terrain prefab
 * under the spawn point and applies the extras for levels 6 and 10. It then adds the sky and sets
 * the sky's texture offset and the ambient light from the level's time of day. Nothing is created
 * when the level has no terrain.
 */
using UnityEngine;

public class TerrainManager : MonoBehaviour
{
    public Transform TerrainSpawnPosition;
    public Material[] terrainMaterials;
    public Material woodMaterial;
    public Material SkyMaterial;
    public Material leavesMaterial;
    public GameObject Sea;
    public enum TimeOfDay
    {
        Day,
        Sundown,
        Night
    }

    void Start()
    {
        if (DataManager.Instance.LevelHasTerrain)
        {
            GameObject newTerrain = Instantiate(DataManager.Instance.TerrainDataOfLevel, TerrainSpawnPosition.position, Quaternion.identity, TerrainSpawnPosition);
            if (DataManager.Instance.ActualLevelNumber == 6)
            {
                // GetComponentsInChildren returns renderers in hierarchy order, so these index
                // assignments rely on the level 6 terrain prefab having at least ten renderers in
                // that order.
                MeshRenderer[] allMeshRenderers = newTerrain.GetComponentsInChildren<MeshRenderer>();
                // The first renderer receives the whole material array; each of the others gets a
                // single material.
                allMeshRenderers[0].materials = terrainMaterials;
                allMeshRenderers[1].material = woodMaterial;
                allMeshRenderers[2].material = leavesMaterial;
                allMeshRenderers[3].material = leavesMaterial;
                allMeshRenderers[4].material = woodMaterial;
                allMeshRenderers[5].material = leavesMaterial;
                allMeshRenderers[6].material = leavesMaterial;
                allMeshRenderers[7].material = woodMaterial;
                allMeshRenderers[8].material = leavesMaterial;
                allMeshRenderers[9].material = leavesMaterial;
            }
            else if (DataManager.Instance.ActualLevelNumber == 10)
            {
                // Placed at the prefab's own position, with no parent.
                Instantiate(Sea);
            }


            GameObject newSky = Instantiate(DataManager.Instance.SkyForTerrain, TerrainSpawnPosition);
            // A zero local position centres the sky on the spawn point.
            newSky.transform.localPosition = Vector3.zero;

            TimeOfDay timeOfDay = DataManager.Instance.TimeOfDay;
            if (timeOfDay == TimeOfDay.Day)
            {
                // Reading material creates a per-renderer copy, so the offset changes only this
                // sky instance.
                newSky.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0.1f, 0);
                RenderSettings.ambientLight = Color.white;
            }
            else if (timeOfDay == TimeOfDay.Sundown)
            {
                newSky.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0.25f, 0);
                RenderSettings.ambientLight = Color.gray;
            }
            else if (timeOfDay == TimeOfDay.Night)
            {
                newSky.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0.5f, 0);
                RenderSettings.ambientLight = Color.black;
            }
            

            


        }
    }
}
