using System.Xml.Serialization;

/// <summary>
/// A grid cell of a level: ID is the running number of the cell, IDStructure -1 leaves it empty.
/// In the AI plan it names the platform and the structure to place there.
/// </summary>
public class PlatformInfo
{
    [XmlAttribute] public int ID;
    [XmlAttribute] public int IDStructure = -1;
    [XmlAttribute] public bool IsEnemy;
    [XmlAttribute] public bool IsExecuter;
}
