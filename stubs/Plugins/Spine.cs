// Stand-in for Spine 2.x (spine-unity's SkeletonRenderer/SkeletonAnimation and the runtime types that src/ names).
// The skeleton's data is what the prefab's builder gives in SkeletonAnimation.events and .animations: each event with
// the animation that holds it and its Time there, each animation with its duration. An animation not given lasts
// 0.5 s; events without times are spread evenly across it; an animation without events raises one Event named after
// it at its middle. Start when an animation begins, its events at their times, Complete at its end (each loop);
// End for the current animation each time SetAnimation or a queued AddAnimation replaces it (also from inside its
// own End), and when a non-looping animation ends with nothing queued, which leaves its track empty. During End the
// replaced animation is still the current one. AnimationState.ToString() gives the current animations' names,
// Event.ToString() the event's.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Skin { }
    public class RegionAttachment { }
    public class MeshAttachment { }
    public class SkinnedMeshAttachment { }
    public class BoundingBoxAttachment { }
    public class AtlasPage { }

    /// <summary>An event of the skeleton's data: the animation that holds it, its name, Int, String and Time.</summary>
    [System.Serializable]
    public class Event
    {
        public string animation, name;
        public int Int;
        public string String;
        public float Time;
        public override string ToString() { return name; }
    }

    /// <summary>An animation of the skeleton's data: its name and duration in seconds.</summary>
    [System.Serializable]
    public class Animation
    {
        public string name;
        public float duration;
    }

    public class Skeleton
    {
        public float R = 1, G = 1, B = 1, A = 1;
        public bool FlipX;
        /// <summary>Attachment name by slot, as SetAttachment left them.</summary>
        public readonly Dictionary<string, string> attachments = new Dictionary<string, string>();
        public void SetSkin(string skinName) { }
        public void SetAttachment(string slotName, string attachmentName) { attachments[slotName] = attachmentName; }
    }

    public class TrackEntry
    {
        internal string name;
        internal bool loop;
        internal float time, startAt, duration;
        internal List<Event> events;
        internal List<float> times;
        public override string ToString() { return name; }
    }

    public class AnimationState
    {
        /// <summary>How long an animation lasts, in seconds, when the skeleton's data gives no duration.</summary>
        public const float Duration = 0.5f;

        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start, End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        readonly List<Event> events;
        readonly List<Animation> animations;
        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, List<TrackEntry>> queue = new Dictionary<int, List<TrackEntry>>();

        internal AnimationState(List<Event> events, List<Animation> animations) { this.events = events; this.animations = animations; }

        TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry e;
            return current.TryGetValue(trackIndex, out e) ? e : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Queue(trackIndex).Clear();
            var entry = NewEntry(animationName, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var q = Queue(trackIndex);
            var entry = NewEntry(animationName, loop);
            var last = q.Count > 0 ? q[q.Count - 1] : GetCurrent(trackIndex);
            if (last == null) { SetCurrent(trackIndex, entry); return entry; }
            entry.startAt = delay > 0 ? delay : last.duration + delay;
            q.Add(entry);
            return entry;
        }

        /// <summary>A new entry with its animation's duration and events at their times, or one named after it.</summary>
        TrackEntry NewEntry(string animationName, bool loop)
        {
            var data = animations.Find(a => a.name == animationName);
            float duration = data != null ? data.duration : Duration;
            var raised = events.FindAll(e => e.animation == animationName);
            if (raised.Count == 0) raised.Add(new Event { animation = animationName, name = animationName });
            bool timed = raised.Exists(e => e.Time > 0);
            var times = raised.Select((e, i) => timed ? e.Time : duration * (i + 1) / (raised.Count + 1)).ToList();
            return new TrackEntry { name = animationName, loop = loop, duration = duration, events = raised, times = times };
        }

        public void ClearTrack(int trackIndex)
        {
            Queue(trackIndex).Clear();
            var old = GetCurrent(trackIndex);
            if (old == null) return;
            if (End != null) End(this, trackIndex);
            if (GetCurrent(trackIndex) == old) current.Remove(trackIndex);
        }

        List<TrackEntry> Queue(int trackIndex)
        {
            List<TrackEntry> q;
            if (!queue.TryGetValue(trackIndex, out q)) queue[trackIndex] = q = new List<TrackEntry>();
            return q;
        }

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            if (GetCurrent(trackIndex) != null && End != null) End(this, trackIndex);
            current[trackIndex] = entry;
            if (Start != null) Start(this, trackIndex);
        }

        /// <summary>Advances every track by dt seconds, raising the animations' callbacks on the way.</summary>
        public void Update(float dt)
        {
            foreach (int track in current.Keys.ToList())
            {
                var entry = GetCurrent(track);
                if (entry == null) continue;
                float before = entry.time;
                entry.time += dt;
                for (int loop = 0; loop * entry.duration <= entry.time && GetCurrent(track) == entry; loop++)
                {
                    if (loop > 0 && !entry.loop) break;
                    float start = loop * entry.duration, end = start + entry.duration;
                    for (int i = 0; i < entry.events.Count && GetCurrent(track) == entry; i++)
                    {
                        float at = start + entry.times[i];
                        if (before < at && entry.time >= at && Event != null) Event(this, track, entry.events[i]);
                    }
                    if (GetCurrent(track) != entry) break;
                    if (before < end && entry.time >= end && Complete != null) Complete(this, track, loop + 1);
                }
                if (GetCurrent(track) != entry) continue;
                var q = Queue(track);
                if (q.Count > 0 && entry.time >= q[0].startAt)
                {
                    var next = q[0];
                    q.RemoveAt(0);
                    next.time = entry.time - next.startAt;
                    SetCurrent(track, next);
                }
                else if (q.Count == 0 && !entry.loop && entry.time >= entry.duration) ClearTrack(track);
            }
        }

        /// <summary>The current animations' names, tracks joined by ", ".</summary>
        public override string ToString()
        {
            return string.Join(", ", current.OrderBy(c => c.Key).Select(c => c.Value.name));
        }
    }
}

public class SkeletonRenderer : MonoBehaviour
{
    [System.NonSerialized] Spine.Skeleton m_skeleton;
    public Spine.Skeleton skeleton { get { return m_skeleton ?? (m_skeleton = new Spine.Skeleton()); } }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public float timeScale = 1;
    /// <summary>The events of the skeleton's animations, in order (its data, given by the prefab's builder).</summary>
    public List<Spine.Event> events = new List<Spine.Event>();
    /// <summary>The skeleton's animations with their durations (its data, given by the prefab's builder).</summary>
    public List<Spine.Animation> animations = new List<Spine.Animation>();
    [System.NonSerialized] Spine.AnimationState m_state;
    public Spine.AnimationState state { get { return m_state ?? (m_state = new Spine.AnimationState(events, animations)); } }

    void Update() { state.Update(Time.deltaTime * timeScale); }
}
