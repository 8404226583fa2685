/*
 * An empty behaviour that declares no fields or methods.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRotation : MonoBehaviour
{
}
