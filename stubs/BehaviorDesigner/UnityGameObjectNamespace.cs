// Stand-in for the namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject (Behavior Designer
// runtime), which IsDead and IsPlayerDead import; they use none of its tasks, so it holds only this
// marker, since C# knows a namespace only by a type in it.
namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject
{
    internal static class UnityGameObjectNamespace
    {
    }
}
