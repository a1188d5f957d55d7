using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// At the start of round When the listed platforms move by Displacement.
/// </summary>
public class DataPositionChangeData
{
    [XmlAttribute] public int When;
    public List<int> IDsOfPlatforms = new List<int>();
    public Vector3 Displacement;
}
