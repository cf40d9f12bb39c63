// Stand-in for Firebase.DependencyStatus (Firebase SDK): whether the service can be used.
namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }
}
