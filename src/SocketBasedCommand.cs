/// <summary>
/// A command whose Execute sends its own GetMessage text through the shared MessageSender.
/// </summary>
public abstract class SocketBasedCommand : ICommand
{
    public abstract string GetMessage();

    public void SendMessage()
    {
        MessageSender.Instance.SendMessage(this);
    }

    public override void Execute()
    {
        SendMessage();
    }
}
