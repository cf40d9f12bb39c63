// Stand-in for Firebase.FirebaseApp (Firebase SDK; a plain stand-in): the analytics stand-in needs
// nothing installed, so the dependencies are always available.
using System.Threading.Tasks;

namespace Firebase
{
    public sealed class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
