using System;
using UnityEngine;

public class MoveToPositionCommand : ObserverMessageSocketBasedCommand
{ 
    private float targetX;
    private float targetY;
    private ExecuteState tempState;
    public MoveToPositionCommand(float x, float y)
    {
        targetX = x;
        targetY = y;
    }

    public override void Execute()
    {
        base.Execute();
        tempState = ExecuteState.running;
    }

    public override string GetMessage()
    {
        // Sends the text MOVECODE,x,y; completion is reported by a reply that contains
        // MOVE_CODE_COMPLETE. The numbers use a point for decimals whatever the device's locale.
        return FormattableString.Invariant($"MOVECODE,{targetX},{targetY}");
    }

    public override ExecuteState GetExecuteState()
    {
        return tempState;
    }

    public override void Parse(string fullMessage)
    {
        if(fullMessage.Contains("MOVE_CODE_COMPLETE"))
        {
            tempState = ExecuteState.completed;
        }
    }
}
