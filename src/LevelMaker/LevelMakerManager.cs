using System.Xml.Serialization;
using UnityEngine;

namespace LevelMaker
{
    /// <summary>
    /// Level editor manager; its methods are empty.
    /// </summary>
    public class LevelMakerManager : MonoBehaviour
    {
        void Start()
        {
        }

        private void Update()
        {
        }

        public void CreateFile()
        {
        }
    }
}
