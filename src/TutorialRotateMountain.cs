using UnityEngine;
using UnityEngine.Serialization;

public class TutorialRotateMountain : MonoBehaviour {
    [FormerlySerializedAs("dasdasd")]
    public Transform Target;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Runs every frame so the object follows the target as the camera moves.
        transform.position = Camera.main.WorldToScreenPoint(Target.position);
    }
}
