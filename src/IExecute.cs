/// <summary>
/// Contract offering two execution entry points, a normal one and an AI one.
/// </summary>
public interface IExecute {
    void StartExecute();

    void StartExecuteAI();
}
