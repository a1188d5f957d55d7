/// <summary>
/// Contract for a check that returns a bool and carries an error message.
/// </summary>
public interface IAdditionalConditions {
    string CreationErrorMessage { get; set; }

    bool RunTheCheck();
}
