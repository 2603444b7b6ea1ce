// Stand-in for the maker's Firebase analytics starter (YFirebase): Firebase is not here, so Init only
// says what it would do.
using UnityEngine;

public static class YFirebase
{
    public static void Init()
    {
        Debug.Log("[analytics] Init: Firebase analytics would start");
    }
}
