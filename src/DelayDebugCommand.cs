/*
 * Test command that logs each lifecycle step and reports completed a set number of seconds after
 * Execute, timed on its own thread. The base Execute also sends the name as a message, and the
 * base PreExecute and AfterExecuted register and unregister the command as a message parser.
 */
using System.Threading;
using UnityEngine;

public class DelayDebugCommand : ObserverMessageSocketBasedCommand
{
    string name;
    float time;
    private ExecuteState tempState;

    public DelayDebugCommand(string name, float time)
    {
        this.name = name;
        this.time = time;
    }

    public override void PreExecute()
    {
        base.PreExecute();
        Debug.Log($"PreExecute {name}");
    }

    public override void Execute()
    {
        base.Execute();
        tempState = ExecuteState.running;
        Debug.Log($"Execute {name}");
        Thread t = new Thread(DelayComplete);
        t.Start();
    }

    public override void AfterExecuted()
    {
        base.AfterExecuted();
        Debug.Log($"Execute completed {name}");
    }

    private void DelayComplete()
    {
        // Converts seconds to milliseconds and rounds, so 2.5 becomes 2500.
        Thread.Sleep(Mathf.RoundToInt(time * 1000));
        tempState = ExecuteState.completed;
    }

    public override string GetMessage()
    {
        return name;
    }

    public override ExecuteState GetExecuteState()
    {
        return tempState;
    }

    public override void Parse(string fullMessage)
    {
    }
}
