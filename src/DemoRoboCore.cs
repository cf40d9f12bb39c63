/*
 * Queues four delay commands and runs them one after another on a background thread, each taking
 * about 1, 2, 3 and 4 seconds in turn.
 */
using UnityEngine;

public class DemoRoboCore : MonoBehaviour
{
    void Start()
    {
        var commandInvoker = new SequenceCommandInvoker();
        commandInvoker.Append(new DelayDebugCommand("Hello1", 1));
        commandInvoker.Append(new DelayDebugCommand("Hello2", 2));
        commandInvoker.Append(new DelayDebugCommand("Hello3", 3));
        commandInvoker.Append(new DelayDebugCommand("Hello4", 4));
        commandInvoker.Start();
    }
}
