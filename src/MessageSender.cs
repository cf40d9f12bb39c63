using System;
using System.Collections.Generic;
using System.Net.Sockets;

public class MessageSender
{
    private static MessageSender instance;
    private Socket socket;

    public Dictionary<string, SocketBasedCommand> commandMap = new Dictionary<string, SocketBasedCommand>();

    private MessageSender()
    {

    }

    public static MessageSender Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MessageSender();
            }
            return instance;
        }
    }

    public void Bind(Socket sock)
    {
        socket = sock;
    }

    public void SendMessage(SocketBasedCommand command)
    {
        // The key is the current time text, so two sends with the same timestamp make
        // Dictionary.Add throw ArgumentException.
        commandMap.Add(DateTime.Now.ToString(), command);
    }
}
