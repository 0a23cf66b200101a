// Stand-in for Unity's built-in components: animator, renderers, 2D physics, audio, camera and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // No clips exist, so the scene gives each animator its animation events: an action run a
    // number of scaled seconds after a parameter takes a value (or a trigger is set), or after the
    // animator starts playing.
    public class Animator : Behaviour
    {
        class AnimationEvent { public string parameter; public object value; public float delay; public Action<GameObject> action; }

        public float speed = 1f;
        Dictionary<string, object> values = new Dictionary<string, object>();
        List<AnimationEvent> events = new List<AnimationEvent>();

        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { return values.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetInteger(string name, int value) { Set(name, value); }
        public void SetTrigger(string name) { Fire(name, null); }
        public void ResetTrigger(string name) { }

        public void On(string parameter, object value, float delay, Action<GameObject> action)
        {
            events.Add(new AnimationEvent { parameter = parameter, value = value, delay = delay, action = action });
        }

        public void On(string parameter, object value, float delay, string message)
        {
            On(parameter, value, delay, g => g.SendMessage(message));
        }

        public void OnPlay(float delay, string message) { On(null, null, delay, message); }

        void Set(string name, object value)
        {
            if (values.TryGetValue(name, out object old) && old.Equals(value)) return;
            values[name] = value;
            Fire(name, value);
        }

        void Fire(string name, object value)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            foreach (AnimationEvent e in events)
                if (e.parameter == name && (e.value == null || e.value.Equals(value)))
                    Engine.AddTimer(this, e.delay, () => e.action(gameObject));
        }

        // Starting to play runs the play events; stopping ends pending events and, as Unity does
        // for a deactivated animator, returns the parameters to their defaults.
        internal override void EnabledChanged(bool now)
        {
            Engine.CancelTimers(this);
            if (!now) { values.Clear(); return; }
            foreach (AnimationEvent e in events)
                if (e.parameter == null) Engine.AddTimer(this, e.delay, () => e.action(gameObject));
        }

        internal override Component CloneFor(GameObject owner)
        {
            Animator a = (Animator)base.CloneFor(owner);
            a.values = new Dictionary<string, object>();
            return a;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public int sortingOrder;
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Camera : Behaviour { }

    public class Collider2D : Behaviour
    {
        public bool IsTouching(Collider2D other) { return this is BoxCollider2D a && other is BoxCollider2D b && a.Overlaps(b); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position + (Vector3)offset, b = other.transform.position + (Vector3)other.offset;
            return Math.Abs(a.x - b.x) < (HalfX() + other.HalfX()) && Math.Abs(a.y - b.y) < (HalfY() + other.HalfY());
        }

        float HalfX() { return size.x * Math.Abs(transform.localScale.x) / 2f; }
        float HalfY() { return size.y * Math.Abs(transform.localScale.y) / 2f; }
    }

    public class Rigidbody2D : Component { }

    // There is no audio device: a source keeps its settings and plays nothing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
    }
}
