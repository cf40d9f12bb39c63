// Stand-in for BehaviorDesigner.Runtime.BehaviorTree (Behavior Designer runtime; a plain stand-in): holds
// the tasks the host gives it; while enabled it calls each task's OnAwake once, then OnUpdate every frame.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        public List<Task> tasks = new List<Task>();

        private bool tasksAwoken;

        private void Update()
        {
            if (!tasksAwoken)
            {
                tasksAwoken = true;
                foreach (var task in tasks)
                {
                    task.transform = transform;
                    task.OnAwake();
                }
            }
            foreach (var task in tasks)
            {
                task.OnUpdate();
            }
        }
    }
}
