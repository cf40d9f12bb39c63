/// <summary>
/// Receives every message that MessageReader reads.
/// </summary>
public interface IMessageParser
{
    void Parse(string fullMessage);
}
