// Stand-in for the share plug-in: the device's share sheet is not here, so what would be shared
// goes to the engine's log.
using UnityEngine;

public static class SocialNetworks
{
    public static void ShareURL(string title, string id) => Debug.Log($"Share: {title} {id}");
}
