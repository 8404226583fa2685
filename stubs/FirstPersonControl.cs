// Stand-in for the touch-joystick movement script of Unity's mobile assets. The game's scripts
// only switch it on and off; there is no joystick here to move the player.
using UnityEngine;

public class FirstPersonControl : MonoBehaviour
{
}
