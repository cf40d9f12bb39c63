/*
 * A lazily created single instance that hands every incoming message text to each registered
 * parser in registration order.
 */
using System.Collections.Generic;

public class MessageReader
{
    private static MessageReader instance;
    
    private List<IMessageParser> parsers = new List<IMessageParser>();

    private MessageReader()
    {

    }

    public static MessageReader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MessageReader();
            }
            return instance;
        }
    }

    public void Register(IMessageParser parser)
    {
        // Duplicates are allowed, and a parser added twice receives each message twice.
        parsers.Add(parser);
    }

    public void UnRegister(IMessageParser parser)
    {
        // Removes one registration and ignores a parser that is not registered.
        if(parsers.Contains(parser))
        {
            parsers.Remove(parser);
        }
    }

    public void ReadMessage(string message)
    {
        foreach(var parser in parsers)
        {
            parser.Parse(message);
        }
    }
}
