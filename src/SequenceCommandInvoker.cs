/*
 * Runs the appended commands one after another on a background thread. For each command it calls
 * PreExecute and Execute, checks its state every 100 ms until it is completed, then calls
 * AfterExecuted. Null entries are skipped.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class SequenceCommandInvoker
{
    private List<ICommand> commandList = new List<ICommand>();
    public ICommand CurrentCommand { get; protected set; }
    private Thread loopThread;
    
    public void Append(ICommand command)
    {
        commandList.Add(command);
    }

    public void Start()
    {
        loopThread = new Thread(Loop);
        loopThread.Start();
    }

    private void Loop()
    {
        for (var i = 0; i < commandList.Count; i++)
        {
            CurrentCommand = commandList[i];
            if (CurrentCommand != null)
            {
                CurrentCommand.PreExecute();
                CurrentCommand.Execute(); 

                // A command that never reports completed keeps the loop here and holds back every
                // later command.
                while(CurrentCommand.GetExecuteState() != ExecuteState.completed)
                {
                    Thread.Sleep(100); // << wait command completed
                }
                CurrentCommand.AfterExecuted();
            }
        }
    }

    public void Stop()
    {
        if (loopThread.IsAlive)
        {
            loopThread.Abort();
        }
    }
}
