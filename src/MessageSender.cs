using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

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
        // The key is the current time in ticks with the map's count, so sends within one second stay apart.
        commandMap.Add($"{DateTime.Now.Ticks}_{commandMap.Count}", command);
        if (socket != null)
        {
            socket.Send(Encoding.UTF8.GetBytes(command.GetMessage() + "\n"));
        }
    }
}
