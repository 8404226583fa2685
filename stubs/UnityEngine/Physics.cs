// Stand-in for the Unity engine's physics and camera, with the members the game's scripts call.
// Every collider is a sphere of its radius round its object's position, which is enough for the
// scripts' raycasts; bodies are not simulated, only moved when a script moves them.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider { }

    public class CharacterController : Collider { }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public Vector3 velocity;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void MovePosition(Vector3 position) => transform.position = position;

        /// <summary>One physics step of the force on a body of mass 1.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) =>
            layerName == "Default" ? 0 : layerName == "Ignore Raycast" ? 2 : -1;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

        /// <summary>
        /// The nearest enabled collider of an active object that the ray enters, skipping the layer
        /// Ignore Raycast. As in Unity, a collider that holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var d = direction.normalized;
            if (d.magnitude == 0)
                return false;
            float best = float.PositiveInfinity;
            foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && o.layer != 2).ToList())
                foreach (var c in o.components.OfType<Collider>().Where(c => c.enabled))
                {
                    var oc = origin - c.transform.position;
                    float b = Vector3.Dot(oc, d), disc = b * b - (Vector3.Dot(oc, oc) - c.radius * c.radius);
                    if (disc < 0)
                        continue;
                    float t = -b - MathF.Sqrt(disc);
                    if (t < 0 || t >= best)
                        continue;
                    best = t;
                    var point = origin + d * t;
                    hitInfo = new RaycastHit { point = point, normal = (point - c.transform.position).normalized, distance = t, collider = c };
                }
            return hitInfo.collider != null;
        }

        /// <summary>Nothing collides here, so there is nothing to ignore.</summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main => Engine.objects
            .Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        /// <summary>From the camera through a point of the view, (0, 0) bottom left, (1, 1) top right.</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2 * position.x - 1) * tan * aspect, (2 * position.y - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
