/// <summary>
/// State of a command; notStarted is the default, before Execute marks it running.
/// </summary>
public enum ExecuteState
{
    notStarted,
    running,
    completed
}
