// Stand-in for HOTween 1.x (Holoville.HOTween): tweens that really move the named field or property of their target
// (Vector3, Vector2, Color, float, int) over the engine's frames, with easing, delay and loops, and fire their
// callbacks when their step completes. Only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween.Plugins
{
    /// <summary>The namespace of HOTween's property plug-ins, which src/ names but does not call.</summary>
    public static class PlugVector3 { }
}

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad,
        EaseOutQuint, EaseInBack, EaseOutBack, EaseOutBounce
    }

    public enum LoopType { Restart, Yoyo }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal string id;
        internal TweenDelegate.TweenCallback onStepComplete;

        public TweenParms Prop(string name, object value) { props.Add(new KeyValuePair<string, object>(name, value)); return this; }
        public TweenParms Ease(EaseType type) { ease = type; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms Loops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public TweenParms Id(string value) { id = value; return this; }
        public TweenParms OnStepComplete(TweenDelegate.TweenCallback callback) { onStepComplete = callback; return this; }
    }

    public abstract class ABSTweenComponent
    {
        internal bool paused, complete;
        internal abstract void Advance(float dt);
        internal abstract bool Involves(object target);
        public void Play() { paused = false; }
        public void Pause() { paused = true; }
    }

    public class Tweener : ABSTweenComponent
    {
        class Property { public MemberInfo member; public object from, to; }

        internal readonly object target;
        internal readonly TweenParms parms;
        internal readonly float duration;
        readonly List<Property> properties = new List<Property>();
        float elapsed;
        int loopsDone;
        bool started;
        internal float amplitude = -1, period;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        internal override bool Involves(object t) { return target == t || (t is string && (string)t == parms.id); }

        Type MemberType(MemberInfo m) { return m is PropertyInfo ? ((PropertyInfo)m).PropertyType : ((FieldInfo)m).FieldType; }
        object Get(MemberInfo m) { return m is PropertyInfo ? ((PropertyInfo)m).GetValue(target) : ((FieldInfo)m).GetValue(target); }
        void Set(MemberInfo m, object v)
        {
            if (m is PropertyInfo) ((PropertyInfo)m).SetValue(target, v); else ((FieldInfo)m).SetValue(target, v);
        }

        void Startup()
        {
            started = true;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var p in parms.props)
            {
                var type = target.GetType();
                MemberInfo m = type.GetProperty(p.Key, flags);
                if (m == null) m = type.GetField(p.Key, flags);
                if (m == null) throw new ArgumentException("HOTween: " + type.Name + " has no property " + p.Key);
                var mt = MemberType(m);
                object to = mt == typeof(float) || mt == typeof(int) ? Convert.ChangeType(p.Value, mt) : p.Value;
                if (to is Vector3 && mt == typeof(Vector2)) to = (Vector2)(Vector3)to;
                properties.Add(new Property { member = m, from = Get(m), to = to });
            }
            if (amplitude >= 0)
                foreach (var p in properties) { var x = p.from; p.from = p.to; p.to = x; }
        }

        internal override void Advance(float dt)
        {
            var o = target as UnityEngine.Object;
            if (!ReferenceEquals(o, null) && o == null) { complete = true; return; }
            if (paused || complete) return;
            elapsed += dt;
            if (elapsed < parms.delay) return;
            if (!started) Startup();
            float t = duration <= 0 ? 1 : (elapsed - parms.delay) / duration;
            while (t >= 1)
            {
                loopsDone++;
                bool last = parms.loops >= 0 && loopsDone >= parms.loops;
                Apply(parms.loopType == LoopType.Yoyo && loopsDone % 2 == 0 ? 0 : 1);
                if (last) complete = true;
                if (parms.onStepComplete != null) parms.onStepComplete();
                if (last || duration <= 0) return;
                elapsed -= duration;
                t = (elapsed - parms.delay) / duration;
            }
            bool back = parms.loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            Apply(back ? 1 - t : t);
        }

        void Apply(float t)
        {
            float k = Ease(parms.ease, t);
            foreach (var p in properties) Set(p.member, Lerp(p.from, p.to, k));
        }

        float Ease(EaseType type, float t)
        {
            const double hp = Math.PI / 2;
            if (amplitude >= 0) return ElasticOut(t);
            switch (type)
            {
                case EaseType.EaseInSine: return (float)(1 - Math.Cos(t * hp));
                case EaseType.EaseOutSine: return (float)Math.Sin(t * hp);
                case EaseType.EaseInOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1));
                case EaseType.EaseInQuad: return t * t;
                case EaseType.EaseOutQuad: return -t * (t - 2);
                case EaseType.EaseOutQuint: { float u = t - 1; return u * u * u * u * u + 1; }
                case EaseType.EaseInBack: return t * t * (2.70158f * t - 1.70158f);
                case EaseType.EaseOutBack: { float u = t - 1; return u * u * (2.70158f * u + 1.70158f) + 1; }
                case EaseType.EaseOutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return t;
            }
        }

        float ElasticOut(float t)
        {
            if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
            float p = period > 0 ? period : 0.3f;
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4) * (2 * Math.PI) / p) + 1);
        }

        static object Lerp(object a, object b, float t)
        {
            if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
            if (a is Vector2) return (Vector2)a + ((Vector2)b - (Vector2)a) * t;
            if (a is Color) return (Color)a + ((Color)b - (Color)a) * t;
            if (a is int) return (int)Math.Round((int)a + ((int)b - (int)a) * t);
            return (float)a + ((float)b - (float)a) * t;
        }
    }

    public class Sequence : ABSTweenComponent
    {
        readonly List<KeyValuePair<float, ABSTweenComponent>> items = new List<KeyValuePair<float, ABSTweenComponent>>();
        float end, time;

        public Sequence() { paused = true; HOTween.tweens.Add(this); }

        /// <summary>
        /// Append, AppendInterval and Insert return nothing here and take only a Tweener, unlike
        /// HOTween, where they also take a Sequence and return the sequence's new total duration.
        /// </summary>
        public void Append(Tweener tween) { Insert(end, tween); }
        public void AppendInterval(float seconds) { end += seconds; }
        public void Insert(float at, Tweener tween)
        {
            HOTween.tweens.Remove(tween);
            items.Add(new KeyValuePair<float, ABSTweenComponent>(at, tween));
            end = Math.Max(end, at + tween.duration);
        }

        internal override bool Involves(object target) { return items.Any(i => i.Value.Involves(target)); }

        internal override void Advance(float dt)
        {
            if (paused || complete) return;
            float before = time;
            time += dt;
            foreach (var i in items)
                if (time > i.Key) i.Value.Advance(Math.Min(time - Math.Max(before, i.Key), time - i.Key));
            if (items.All(i => i.Value.complete)) complete = true;
        }
    }

    public static class HOTween
    {
        internal static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var t = new Tweener(target, duration, parms);
            tweens.Add(t);
            return t;
        }

        public static Tweener To(object target, float duration, string property, object value)
        {
            return To(target, duration, new TweenParms().Prop(property, value));
        }

        /// <summary>From the given values back to the current ones, shaking as it settles.</summary>
        public static Tweener Shake(object target, float duration, TweenParms parms, float amplitude = 0.1f, float period = 0)
        {
            var t = To(target, duration, parms);
            t.amplitude = amplitude;
            t.period = period;
            return t;
        }

        public static int Kill() { int n = tweens.Count; tweens.Clear(); return n; }
        public static int Kill(object target) { return tweens.RemoveAll(t => t.Involves(target)); }
        public static bool IsTweening(object target) { return tweens.Any(t => !t.paused && !t.complete && t.Involves(target)); }
        public static void Pause(object target) { foreach (var t in tweens.Where(t => t.Involves(target))) t.Pause(); }
        public static void Play(object target) { foreach (var t in tweens.Where(t => t.Involves(target))) t.Play(); }

        /// <summary>Brings the target's tweens that do not loop forever to their end at once, with their callbacks.</summary>
        public static int Complete(object target)
        {
            var done = tweens.OfType<Tweener>().Where(t => t.Involves(target) && t.parms.loops >= 0 && !t.complete).ToList();
            foreach (var t in done) { t.paused = false; t.Advance(float.MaxValue); }
            return done.Count;
        }

        /// <summary>Called by the engine's loop every frame.</summary>
        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToList())
            {
                if (!tweens.Contains(t)) continue;
                t.Advance(dt);
                if (t.complete) tweens.Remove(t);
            }
        }
    }
}
