// Stand-in for the Unity engine (UnityEngine): renderers, assets, colliders, camera, screen, raycasts and 2D rigidbodies.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }

        /// <summary>
        /// Every clip reports a length of one second in this stub, whereas Unity gives the real
        /// duration of the clip's audio in seconds.
        /// </summary>
        public float length => 1f;
    }

    // The art and sounds are missing: each path gives one blank placeholder named after it.
    public static class Resources
    {
        private static readonly System.Collections.Generic.Dictionary<string, Object> s_loaded = new System.Collections.Generic.Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!s_loaded.TryGetValue(key, out Object asset))
            {
                // Only AudioClip and Sprite get a placeholder here, and any other type gives null,
                // whereas Unity would load an asset of that type if one is stored at the path
                // under a Resources folder.
                asset = typeof(T) == typeof(AudioClip) ? new AudioClip() : typeof(T) == typeof(Sprite) ? new Sprite() : null;
                if (asset == null) return null;
                asset.name = path;
                s_loaded[key] = asset;
            }
            return (T)asset;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720 pixels in this stub, while Unity reports the current
        /// size of the game window or device screen.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1.5f;
        public float nearClipPlane { get; set; } = 0.3f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Scene.objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go.m_components)
                        if (c is Camera cam && cam.enabled && cam) return cam;
                }
                return null;
            }
        }

        private float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        private Vector3 Position => transform != null ? transform.position : Vector3.zero;

        /// <summary>
        /// Treats every camera as orthographic and unrotated and adds screen.z straight to the
        /// camera's z, and ScreenPointToRay below always points along world +z; Unity also applies
        /// perspective projection and the camera's rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = Position;
            float u = UnitsPerPixel;
            return new Vector3(p.x + (screen.x - Screen.width / 2f) * u,
                               p.y + (screen.y - Screen.height / 2f) * u,
                               p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = Position;
            float u = UnitsPerPixel;
            float sx = u == 0f ? 0f : (world.x - p.x) / u;
            float sy = u == 0f ? 0f : (world.y - p.y) / u;
            return new Vector3(sx + Screen.width / 2f, sy + Screen.height / 2f, world.z - p.z);
        }

        public Ray ScreenPointToRay(Vector3 screen) =>
            new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane)), new Vector3(0f, 0f, 1f));
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = ray.direction.normalized;
            if (dir.magnitude == 0f) return false;
            bool found = false;
            float best = float.PositiveInfinity;
            foreach (GameObject go in Scene.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                {
                    // Only enabled BoxCollider components can be hit in this stub, while Unity's
                    // Raycast also tests the other 3D collider types, such as sphere, capsule and
                    // mesh colliders.
                    if (!(c is BoxCollider box) || !box.enabled || !box) continue;
                    Transform t = box.transform;
                    Vector3 s = t.lossyScale;
                    if (s.x == 0f || s.y == 0f || s.z == 0f) continue;
                    Vector3 o = t.InverseTransformPoint(ray.origin);
                    Vector3 d = t.InverseTransformPoint(ray.origin + dir) - o;
                    if (!Slab(o, d, box.center - box.size * 0.5f, box.center + box.size * 0.5f, out double enter)) continue;
                    if (enter < 0 || enter > maxDistance || enter >= best) continue;
                    best = (float)enter;
                    found = true;
                    hitInfo = new RaycastHit { collider = box, point = ray.origin + dir * best, distance = best };
                }
            }
            return found;
        }

        private static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out double enter)
        {
            double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
            enter = 0;
            float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                double a = Math.Min(lo[i], hi[i]), b = Math.Max(lo[i], hi[i]);
                if (Math.Abs(da[i]) < 1e-12)
                {
                    if (oa[i] < a || oa[i] > b) return false;
                    continue;
                }
                double t1 = (a - oa[i]) / da[i], t2 = (b - oa[i]) / da[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            enter = tmin;
            return true;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // The body's mass is ignored here, whereas Unity divides the force by the mass, so the
            // two agree only when the mass is 1.
            velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            angularVelocity += mode == ForceMode2D.Impulse ? torque : torque * Time.fixedDeltaTime;
        }

        internal void Simulate(float dt)
        {
            Transform t = transform;
            if (t == null) return;
            Vector2 v = velocity;
            // Gravity is fixed at -9.81 on y in this stub, while Unity takes it from the project's
            // Physics2D.gravity setting and also applies drag and collisions, neither of which
            // happens here.
            v.y += -9.81f * gravityScale * dt;
            velocity = v;
            t.position = t.position + (Vector3)(v * dt);
            if (angularVelocity != 0f)
                t.rotation = Quaternion.Euler(0f, 0f, angularVelocity * dt) * t.rotation;
        }
    }
}
