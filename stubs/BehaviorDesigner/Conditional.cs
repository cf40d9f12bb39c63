// Stand-in for BehaviorDesigner.Runtime.Tasks.Conditional (Behavior Designer runtime): a task that
// tests a condition.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Conditional : Task
    {
    }
}
