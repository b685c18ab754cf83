// Stand-in for the Unity engine (UnityEngine): rigidbodies move by their velocity (no gravity, no
// collisions); box colliders send trigger messages; a raycast hits nothing, as there is no terrain.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider o)
        {
            Vector3 d = transform.position + transform.rotation * center - (o.transform.position + o.transform.rotation * o.center);
            Vector3 s = (size + o.size) / 2;
            return System.Math.Abs(d.x) <= s.x && System.Math.Abs(d.y) <= s.y && System.Math.Abs(d.z) <= s.z;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            return false;
        }

        static Rigidbody Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
            return null;
        }

        /// <summary>
        /// Moves each rigidbody, then sends OnTriggerEnter/Stay/Exit to both objects of each pair of
        /// boxes that touch, where one is a trigger and one has a rigidbody.
        /// </summary>
        internal static void Step(ref HashSet<(Collider, Collider)> contacts)
        {
            var objects = World.SceneObjects().Where(g => g.activeInHierarchy).ToList();
            foreach (var r in objects.SelectMany(g => g.GetComponents<Rigidbody>()))
                r.transform.position += r.velocity * Time.deltaTime;
            var boxes = objects.SelectMany(g => g.GetComponents<BoxCollider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    Rigidbody ra = Body(a), rb = Body(b);
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                string message = contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                a.gameObject.SendMessage(message, b);
                b.gameObject.SendMessage(message, a);
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
            {
                a.gameObject.SendMessage("OnTriggerExit", b);
                b.gameObject.SendMessage("OnTriggerExit", a);
            }
            contacts = now;
        }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>The built-in layers, then a new user layer from 8 for another name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }
}
