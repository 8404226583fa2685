// Stand-in for the native share call of the menu's share button: the device's share sheet is not
// here, so the request goes to the engine's log.
using UnityEngine;

public static class ShowAd
{
    public static void MyShare() => Debug.Log("Share: the game");
}
