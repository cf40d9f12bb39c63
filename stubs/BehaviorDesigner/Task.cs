// Stand-in for BehaviorDesigner.Runtime.Tasks.Task (Behavior Designer runtime): a node of a tree, with
// the transform of its tree.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Task
    {
        protected internal UnityEngine.Transform transform;

        public virtual void OnAwake()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }
}
