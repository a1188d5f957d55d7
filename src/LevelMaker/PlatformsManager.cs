using System.Xml.Serialization;
using UnityEngine;

namespace LevelMaker
{
    public class PlatformsManager : MonoBehaviour
    {
        public GameObject Prefab_Platform;

        public Transform PlatformsContainer;

        Vector3 _mainVector;
        Vector3 _displacementVector;

        bool _displacement = true;


        int _iterationOfBuiltPlatform = 0;


        void Start()
        {
            GenerateCordinates();
        }


        /// <summary>
        /// Builds a 20 x 20 hex grid, 400 platforms. Cells in a column alternate between an offset
        /// line (x - 0.85, z from 1.5) and the main line (z from 0), each stepping 3 in z. Columns
        /// step 1.73 in x.
        /// </summary>
        private void GenerateCordinates()
        {
            _mainVector = new Vector3();
            _displacementVector = new Vector3();
            _displacementVector.x = -0.85f;
            _displacementVector.z += 1.5f;

            for (int i = 1; i <= 20; i++)
            {
                for (int i2 = 1; i2 <= 20; i2++)
                {
                    // _displacement is never reset per column; with 20 cells per column it ends
                    // each column as true again.
                    if (_displacement)
                    {
                        CreatePlatform(_displacementVector);
                        _displacementVector.z += 3;
                        _displacement = false;
                    }
                    else
                    {
                        CreatePlatform(_mainVector);
                        _mainVector.z += 3;
                        _displacement = true;
                    }
                }
                _displacementVector.x = (_mainVector.x) + 0.85f;
                _displacementVector.z = 1.5f;
                _mainVector.x += 1.73f;
                _mainVector.z = 0;
            }
        }


        private void CreatePlatform(Vector3 targetPosition)
        {
            _iterationOfBuiltPlatform++;

            GameObject newPlatform = Instantiate(Prefab_Platform, targetPosition, Quaternion.identity, PlatformsContainer);
            // The number in the name runs from 1 in build order; BuildingManager uses the same
            // count to look up PlatformInfo IDs.
            newPlatform.name = "Platform: " + _iterationOfBuiltPlatform;
        }

        void Update()
        {

        }
    }
}
