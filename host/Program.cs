using System;

/// <summary>
/// Starts the game and reads typed commands, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameHost.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!CommandConsole.Execute(line))
            {
                return;
            }
        }
        CommandConsole.Execute("quit");
    }
}
