// Stand-in for Spine 2.x (spine-unity's SkeletonRenderer/SkeletonAnimation and the runtime types that src/ names).
// No animation data exists, so each animation plays for a fixed short time: Start when it begins, its events spread
// evenly across its time, Complete at its end (each loop), End when it is replaced or ends, then the queued
// AddAnimation. The events of an animation are those that the prefab's builder gave in SkeletonAnimation.events
// (the skeleton's data), else one Event named after the animation at its middle. AnimationState.ToString() gives
// the current animations' names, Event.ToString() the event's.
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

    /// <summary>An event of the skeleton's data: the animation that holds it, its name, Int and String.</summary>
    [System.Serializable]
    public class Event
    {
        public string animation, name;
        public int Int;
        public string String;
        public override string ToString() { return name; }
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
        internal bool loop, ended;
        internal float time, startAt;
        internal List<Event> events;
        public override string ToString() { return name; }
    }

    public class AnimationState
    {
        /// <summary>How long each animation lasts, in seconds (there is no animation data).</summary>
        public const float Duration = 0.5f;

        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start, End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        readonly List<Event> events;
        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, List<TrackEntry>> queue = new Dictionary<int, List<TrackEntry>>();

        internal AnimationState(List<Event> events) { this.events = events; }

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
            entry.startAt = delay > 0 ? delay : Duration + delay;
            q.Add(entry);
            return entry;
        }

        /// <summary>A new entry with its animation's events, or one named after it.</summary>
        TrackEntry NewEntry(string animationName, bool loop)
        {
            var raised = events.FindAll(e => e.animation == animationName);
            if (raised.Count == 0) raised.Add(new Event { animation = animationName, name = animationName });
            return new TrackEntry { name = animationName, loop = loop, events = raised };
        }

        public void ClearTrack(int trackIndex)
        {
            Queue(trackIndex).Clear();
            var old = GetCurrent(trackIndex);
            if (old != null && !old.ended) { old.ended = true; if (End != null) End(this, trackIndex); }
            current.Remove(trackIndex);
        }

        List<TrackEntry> Queue(int trackIndex)
        {
            List<TrackEntry> q;
            if (!queue.TryGetValue(trackIndex, out q)) queue[trackIndex] = q = new List<TrackEntry>();
            return q;
        }

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            var old = GetCurrent(trackIndex);
            if (old != null && !old.ended) { old.ended = true; if (End != null) End(this, trackIndex); }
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
                var raised = entry.events;
                for (int loop = 0; loop * Duration <= entry.time && GetCurrent(track) == entry; loop++)
                {
                    if (loop > 0 && !entry.loop) break;
                    float end = (loop + 1) * Duration;
                    for (int i = 0; i < raised.Count && GetCurrent(track) == entry; i++)
                    {
                        float at = loop * Duration + Duration * (i + 1) / (raised.Count + 1);
                        if (before < at && entry.time >= at && Event != null) Event(this, track, raised[i]);
                    }
                    if (GetCurrent(track) != entry) break;
                    if (before < end && entry.time >= end)
                    {
                        if (Complete != null) Complete(this, track, loop + 1);
                        if (!entry.loop && Queue(track).Count == 0 && !entry.ended && GetCurrent(track) == entry)
                        {
                            entry.ended = true;
                            if (End != null) End(this, track);
                        }
                    }
                }
                var q = Queue(track);
                if (GetCurrent(track) == entry && q.Count > 0 && entry.time >= q[0].startAt)
                {
                    var next = q[0];
                    q.RemoveAt(0);
                    next.time = entry.time - next.startAt;
                    SetCurrent(track, next);
                }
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
    [System.NonSerialized] Spine.AnimationState m_state;
    public Spine.AnimationState state { get { return m_state ?? (m_state = new Spine.AnimationState(events)); } }

    void Update() { state.Update(Time.deltaTime * timeScale); }
}
