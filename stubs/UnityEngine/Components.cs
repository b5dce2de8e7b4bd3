// Stand-in for the Unity engine's audio, animation, particle, 2D physics and canvas components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool ignoreListenerVolume;
        public AudioClip clip;
        /// <summary>
        /// Once true, this never turns false; in Unity it turns false when the clip finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        /// <summary>No sound is made; a source plays only when it has a clip.</summary>
        public void Play() { isPlaying = clip != null; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    /// <summary>Every state lasts one second of scaled time.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] float playedAt = Time.time;
        [NonSerialized] internal Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// The state name is ignored and only the clock restarts; Unity plays the named state.
        /// </summary>
        public void Play(string stateName) { playedAt = Time.time; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { normalizedTime = Time.time - playedAt }; }
        /// <summary>
        /// Triggers are only stored and never consumed; Unity resets a trigger when a transition
        /// uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10;
        public float startSize = 1;

        /// <summary>
        /// Both do nothing here; Unity's Clear removes live particles and Stop halts emission.
        /// </summary>
        public void Clear() { }
        public void Stop() { }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Bodies move only by this velocity, with no gravity or collision response, unlike dynamic
        /// Unity bodies.
        /// </summary>
        public Vector2 velocity;
        [NonSerialized] internal Vector2? target;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>The body moves there at the next physics step.</summary>
        public void MovePosition(Vector2 position) { target = position; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>Moves bodies and sends trigger messages for overlapping boxes, once per fixed step.</summary>
    public static class Physics2D
    {
        static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        internal static void Reset() { ignored.Clear(); contacts.Clear(); }

        static bool Touching(Collider2D c) { return Object.Alive(c) && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.InScene; }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 pa = (Vector2)a.transform.position + a.offset, pb = (Vector2)b.transform.position + b.offset;
            Vector3 sa = a.transform.localScale, sb = b.transform.localScale;
            return Math.Abs(pa.x - pb.x) * 2 < a.size.x * Math.Abs(sa.x) + b.size.x * Math.Abs(sb.x)
                && Math.Abs(pa.y - pb.y) * 2 < a.size.y * Math.Abs(sa.y) + b.size.y * Math.Abs(sb.y);
        }

        internal static void Step()
        {
            GameObject[] live = Engine.Live().Where(go => go.activeInHierarchy).ToArray();
            foreach (Rigidbody2D body in live.SelectMany(go => go.components.OfType<Rigidbody2D>()).ToArray())
            {
                if (body.target != null) body.position = body.target.Value;
                else body.position = body.position + body.velocity * Time.fixedDeltaTime;
                body.target = null;
            }
            BoxCollider2D[] boxes = live.SelectMany(go => go.components.OfType<BoxCollider2D>()).Where(Touching).ToArray();
            bool[] moving = boxes.Select(box => box.GetComponent<Rigidbody2D>() != null).ToArray();
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (!moving[i] && !moving[j]) continue;
                    // Every overlapping pair counts, as colliders here have no isTrigger; Unity
                    // sends trigger messages only when one of the two is a trigger.
                    if (Overlap(a, b)) now.Add((a, b));
                }
            HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(contacts);
            HashSet<(Collider2D, Collider2D)> after = new HashSet<(Collider2D, Collider2D)>(now);
            contacts = now;
            foreach ((Collider2D a, Collider2D b) in now)
                if (!before.Contains((a, b)) && Touching(a) && Touching(b))
                {
                    Engine.SendTrigger(a, b, true);
                    if (Touching(a) && Touching(b)) Engine.SendTrigger(b, a, true);
                }
            foreach ((Collider2D a, Collider2D b) in before)
                if (!after.Contains((a, b)) && Touching(a) && Touching(b))
                {
                    Engine.SendTrigger(a, b, false);
                    if (Touching(a) && Touching(b)) Engine.SendTrigger(b, a, false);
                }
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour, IRectUser
    {
        public RenderMode renderMode;
    }

    /// <summary>Holds a graphic's alpha; a cross-fade reaches its target over its duration of scaled time.</summary>
    public class CanvasRenderer
    {
        float from = 1, to = 1, start, duration;

        public void SetAlpha(float alpha) { from = to = alpha; duration = 0; }

        internal float GetAlpha()
        {
            if (duration <= 0) return to;
            float t = Math.Min(1, (Time.time - start) / duration);
            return from + (to - from) * t;
        }

        internal void FadeTo(float alpha, float seconds)
        {
            from = GetAlpha();
            to = alpha;
            start = Time.time;
            duration = seconds;
        }
    }
}
