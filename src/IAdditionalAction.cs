/// <summary>
/// Contract for an object that can start an extra action on itself.
/// </summary>
public interface IAdditionalAction {
    void StartAdditionalActionOfObject();
}
