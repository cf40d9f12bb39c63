/// <summary>
/// The invoker calls PreExecute, then Execute, polls GetExecuteState until completed, and then
/// calls AfterExecuted.
/// </summary>
public abstract class ICommand
{
    /// <summary>
    /// Mark the command is start execution
    /// </summary>
    public abstract void PreExecute();
    /// <summary>
    /// The main process
    /// </summary>
    public abstract void Execute();
    /// <summary>
    /// Mark the command is ended
    /// </summary>
    public abstract void AfterExecuted();
    /// <summary>
    /// Get the execution state of the command
    /// </summary>
    /// <returns></returns>
    public abstract ExecuteState GetExecuteState();
}
