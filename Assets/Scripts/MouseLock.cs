/*
 * Turns this object's transform by dragging in the left 85% of the screen. In the Windows editor
 * the left mouse button and mouse axes drive it; on other platforms every touch inside that area
 * adds its movement. Drag amounts add up in rotationX and rotationY, are clamped, and are applied
 * as turns about up and right on top of the rotation recorded in Start. Awake builds the drag area
 * before Start stores that base rotation.
 */
using System;
using UnityEngine;

/// <summary>
/// Picks which accumulated angles are applied: both, only the turn about up, or only the turn about
/// right.
/// </summary>
public enum RotationAxes { MouseXAndY, MouseX, MouseY }

[Serializable]
public class MouseLock : MonoBehaviour
{
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 0.5F;
    public float sensitivityY = 0.5F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -20F;
    public float maximumY = 20F;

    /// <summary>
    /// Accumulated angles in degrees, measured from originalRotation rather than from the previous
    /// frame.
    /// </summary>
    public float rotationX;
    public float rotationY;

    public Quaternion originalRotation;

    Rect rectRotate;

	public virtual void Update()
    {
        // Read the mouse input axis
    if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Input.mousePosition and the rect both start at the bottom-left, and the rect spans
            // the full height, so only the x position decides whether a drag counts.
            if (rectRotate.Contains(Input.mousePosition) && Input.GetMouseButton(0))
                if (axes == RotationAxes.MouseXAndY)
                {
                    rotationX += Input.GetAxis("Mouse X")*sensitivityX;
                    rotationY += Input.GetAxis("Mouse Y")*sensitivityY;

                    rotationX = ClampAngle(rotationX, minimumX, maximumX);
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);

                    Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                    Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);

                    // Yaw is applied before pitch, so the pitch turns about the already-yawed
                    // right axis and the view does not roll.
                    transform.localRotation = originalRotation*xQuaternion*yQuaternion;
                }
                else if (axes == RotationAxes.MouseX)
                {
                    rotationX += Input.GetAxis("Mouse X")*sensitivityX;
                    rotationX = ClampAngle(rotationX, minimumX, maximumX);

                    Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);

                    transform.localRotation = originalRotation*xQuaternion;
                }
                else
                {
                    rotationY += Input.GetAxis("Mouse Y")*sensitivityY;
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);

                    // Negating the angle about Vector3.right gives the same sense as the two-axis
                    // branch's rotation about -Vector3.right.
                    Quaternion yQuaternion = Quaternion.AngleAxis(-rotationY, Vector3.right);
                    transform.localRotation = originalRotation*yQuaternion;
                }
        }
            else
            {
                // Each touch in the area adds its own delta, so two fingers dragging together turn
                // the view twice as far in that frame.
                for (int i = 0; i < Input.touches.Length; i++)
                    if (rectRotate.Contains(Input.touches[i].position))
                    {
                        if (axes == RotationAxes.MouseXAndY)
                        {
                            rotationX += Input.touches[i].deltaPosition.x * sensitivityX;
                            rotationY += Input.touches[i].deltaPosition.y * sensitivityY;

                            rotationX = ClampAngle(rotationX, minimumX, maximumX);
                            rotationY = ClampAngle(rotationY, minimumY, maximumY);

                            Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                            Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);

                            transform.localRotation = originalRotation * xQuaternion * yQuaternion;

                            // Zeroes any roll left in the Euler angles after composing the
                            // rotation.
                            var v = transform.localEulerAngles;
                            v.z = 0;
                            transform.localEulerAngles = v;
                        }
                        else if (axes == RotationAxes.MouseX)
                        {
                            rotationX += Input.touches[i].deltaPosition.x * sensitivityX;
                            rotationX = ClampAngle(rotationX, minimumX, maximumX);

                            Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);

                            transform.localRotation = originalRotation * xQuaternion;

                            var v = transform.localEulerAngles;
                            v.z = 0;
                            transform.localEulerAngles = v;
                        }
                        else
                        {
                            rotationY += Input.touches[i].deltaPosition.y * sensitivityY;
                            rotationY = ClampAngle(rotationY, minimumY, maximumY);

                            Quaternion yQuaternion = Quaternion.AngleAxis(-rotationY, Vector3.right);
                            transform.localRotation = originalRotation * yQuaternion;

                            var v = transform.localEulerAngles;
                            v.z = 0;
                            transform.localEulerAngles = v;
                        }
                    }
        }
        }
   

	public virtual void Start()
    {
        // Make the rigid body not change rotation
        if (rigidbody)
            rigidbody.freezeRotation = true;
        // Base rotation is taken from the transform at Start, so any rotation set before then
        // becomes the zero point.
        originalRotation = transform.localRotation;
    }

    public virtual void Awake()
    {
        
        // Drag area omits the right 15%: at 1920 px wide it spans x 0 to 1632.
        rectRotate = new Rect(0, 0, Screen.width - Screen.width * 0.15f, Screen.height);
    }

	/// <summary>
	/// Wraps the angle by 360 at most once, then clamps it. For example, 370 becomes 10, which fits
	/// in [-20, 20], while 25 clamps to 20.
	/// </summary>
	public virtual float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    public virtual void Main()
    {
    }
}
