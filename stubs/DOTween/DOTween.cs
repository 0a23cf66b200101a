// Stand-in for DOTween: linear position and scale tweens in scaled time, ticked by a hidden behaviour.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal bool scale, paused, killed;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal TweenCallback onComplete;

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween eases these tweens with its default ease, OutQuad unless set otherwise. Here
        /// progress is a plain fraction of elapsed time, so the object moves at constant speed.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) { return Ticker.Add(target, false, endValue, duration); }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) { return Ticker.Add(target, true, endValue, duration); }

        public static int DOPause(this Transform target)
        {
            int n = 0;
            foreach (Tweener t in Ticker.tweens) if (t.target == target && !t.killed) { t.paused = true; n++; }
            return n;
        }

        public static int DOKill(this Transform target, bool complete = false)
        {
            int n = 0;
            foreach (Tweener t in Ticker.tweens.ToArray())
                if (t.target == target && !t.killed)
                {
                    t.killed = true;
                    n++;
                    if (complete) { Ticker.Apply(t, 1f); t.onComplete?.Invoke(); }
                }
            return n;
        }
    }

    // Kept across scene loads; a tween whose target is destroyed ends without its callback.
    class Ticker : MonoBehaviour
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        static Ticker instance;

        internal static Tweener Add(Transform target, bool scale, Vector3 to, float duration)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Ticker>();
            }
            Tweener t = new Tweener { target = target, scale = scale, from = scale ? target.localScale : target.position, to = to, duration = duration };
            tweens.Add(t);
            return t;
        }

        internal static void Apply(Tweener t, float k)
        {
            Vector3 v = t.from + (t.to - t.from) * k;
            if (t.scale) t.target.localScale = v; else t.target.position = v;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed || t.target == null) { tweens.Remove(t); continue; }
                if (t.paused) continue;
                t.elapsed += Time.deltaTime;
                Apply(t, t.duration <= 0f ? 1f : System.Math.Min(1f, t.elapsed / t.duration));
                if (t.elapsed < t.duration) continue;
                tweens.Remove(t);
                if (t.onComplete != null) Engine.Safe(() => t.onComplete());
            }
        }
    }
}
