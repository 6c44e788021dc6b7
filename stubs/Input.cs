// Stand-in for the Unity engine's pointer, cameras and physics, with no geometry: a ray hits the
// collider that the pointer rests on. It is not the engine; see README.md.
namespace UnityEngine
{
    public static class Input
    {
        internal static Collider pointer;
        internal static bool buttonDown;

        public static Vector3 mousePosition => new Vector3(0, 0, 0);

        /// <summary>
        /// True in the frame after the left button went down on a collider.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }
    }

    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray();
        }
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var target = Input.pointer;
            bool hit = target && target.gameObject.activeInHierarchy && (layerMask & (1 << target.gameObject.layer)) != 0;
            hitInfo = new RaycastHit { collider = hit ? target : null };
            return hit;
        }
    }
}
