// Stand-in for BehaviorDesigner.Runtime.Tasks.TaskStatus (Behavior Designer runtime): a task's result.
namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Failure,
        Success,
        Running
    }
}
