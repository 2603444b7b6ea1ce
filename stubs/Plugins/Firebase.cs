// Stand-in for the Firebase SDK namespaces, which C_Client names in using lines only.
namespace Firebase
{
    internal static class FirebaseNamespace
    {
    }
}

namespace Firebase.Analytics
{
    internal static class FirebaseAnalyticsNamespace
    {
    }
}
