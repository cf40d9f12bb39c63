using UnityEngine;

public abstract class ObserverMessageSocketBasedCommand : SocketBasedCommand, IMessageParser
{ 
    public abstract void Parse(string fullMessage);

    /// <summary>
    /// Registering lets MessageReader pass incoming messages to this command while it runs.
    /// </summary>
    public override void PreExecute()
    {
        // Mark the command as started by registering itself as an observer
        MessageReader.Instance.Register(this);
    }

    public override void AfterExecuted()
    {
        MessageReader.Instance.UnRegister(this);
    }
}
