/// <summary>
/// Contract tagging an object with a structure ID and whether it is an enemy object.
/// </summary>
public interface IOwnerShip {
    int ID_Structure { get; set; }

    bool IsEnemyObject { get; set; }
}
