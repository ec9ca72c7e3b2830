// Stands in for the Unity engine, which can't run here: a pinhole camera and box colliders to click.
namespace UnityEngine
{
    /// <summary>Looks along its transform's forward onto a fixed 1280 x 720 screen, 60 degrees high.</summary>
    public class Camera : Behaviour
    {
        const float width = 1280, height = 720;
        static readonly float pixel = MathF.Tan(30 * Mathf.Deg2Rad) / (height / 2);

        public static Camera main => Object.FindObjectOfType<Camera>();

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position, transform.rotation * new Vector3((position.x - width / 2) * pixel, (position.y - height / 2) * pixel, 1));

        /// <summary>z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(width / 2 + local.x / local.z / pixel, height / 2 + local.y / local.z / pixel, local.z);
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>A box of size around its transform, turned with it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Raycast(Ray ray, out float distance)
        {
            Quaternion toLocal = Quaternion.Inverse(transform.rotation);
            Vector3 origin = toLocal * (ray.origin - transform.position), direction = toLocal * ray.direction;
            float near = 0, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float half = size[axis] / 2;
                if (Mathf.Abs(direction[axis]) < 1e-9f)
                {
                    if (Mathf.Abs(origin[axis]) > half)
                        far = -1;
                    continue;
                }
                float t1 = (-half - origin[axis]) / direction[axis], t2 = (half - origin[axis]) / direction[axis];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest box collider within maxDistance on an object active in the hierarchy.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (GameObject obj in EngineLoop.all.Where(o => o.activeInHierarchy))
            {
                foreach (BoxCollider box in obj.GetComponents<BoxCollider>())
                {
                    if (box.Raycast(ray, out float distance) && distance <= nearest)
                    {
                        nearest = distance;
                        hitInfo.collider = box;
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }
}
