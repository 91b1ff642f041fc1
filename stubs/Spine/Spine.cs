// Stand-in for the Spine runtime (Spine, Spine.Unity): a SkeletonAnimation holds the SkeletonData that
// whoever builds it gives (animations with durations and timeline events, slots, bones); its state sets
// and clears tracks, advances them by scaled time and raises the events they pass.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public readonly string name;
        public readonly float duration;
        /// <summary>Timeline events: the time and the event's name.</summary>
        public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
    }

    public class BoneData
    {
        public int index;
        public string name;
    }

    public class SkeletonData
    {
        public readonly List<Animation> animations = new List<Animation>();
        public readonly List<BoneData> bones = new List<BoneData>();
        public readonly List<string> slots = new List<string>();
        public Animation FindAnimation(string animationName) { return animations.FirstOrDefault(a => a.name == animationName); }
    }

    public class Slot
    {
        public string name;
        public float r = 1, g = 1, b = 1, a = 1;
        public void SetColor(Color color) { r = color.r; g = color.g; b = color.b; a = color.a; }
    }

    public class Skeleton
    {
        public readonly SkeletonData data;
        public readonly List<Slot> Slots;
        public Skeleton(SkeletonData data)
        {
            this.data = data;
            Slots = data.slots.Select(n => new Slot { name = n }).ToList();
        }
    }

    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; private set; }
        public AnimationStateData(SkeletonData data) { SkeletonData = data; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; internal set; }
        public float TrackTime { get; internal set; }
        public override string ToString() { return Animation != null ? Animation.name : "<none>"; }
    }

    public class EventData
    {
        public readonly string name;
        public EventData(string name) { this.name = name; }
    }

    public class Event
    {
        public readonly EventData data;
        public Event(EventData data) { this.data = data; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryEventDelegate Event;
        readonly SortedDictionary<int, TrackEntry> _tracks = new SortedDictionary<int, TrackEntry>();
        public AnimationStateData Data { get; private set; }

        public AnimationState(AnimationStateData data) { Data = data; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName);
            // The new entry starts at TrackTime 0 and silently replaces any entry already on that
            // track, whereas Spine mixes out the previous entry and raises its interrupt and end
            // events.
            return _tracks[trackIndex] = new TrackEntry { Animation = animation, TrackIndex = trackIndex, Loop = loop };
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry e;
            return _tracks.TryGetValue(trackIndex, out e) ? e : null;
        }

        /// <summary>
        /// The tracks are dropped without raising anything, whereas Spine raises an end event for
        /// each entry it clears.
        /// </summary>
        public void ClearTracks() { _tracks.Clear(); }

        /// <summary>Moves every track on and raises the timeline events it passes.</summary>
        public void Update(float delta)
        {
            foreach (var entry in _tracks.Values.ToList())
            {
                float from = entry.TrackTime, to = from + delta, d = entry.Animation.duration;
                entry.TrackTime = to;
                foreach (var ev in entry.Animation.events)
                    for (float t = ev.Key; t < to && (d > 0 || t == ev.Key); t += d > 0 && entry.Loop ? d : float.MaxValue)
                        if (t >= from && Event != null) Event(entry, new Event(new EventData(ev.Value)));
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public float timeScale = 1;
        public AnimationState state { get; private set; }
        public Skeleton skeleton { get; private set; }

        /// <summary>A copy of a prefab builds its own state and slots from the data, as each instance does.</summary>
        void Awake()
        {
            if (skeleton != null) Initialize(skeleton.data);
        }

        public void Initialize(SkeletonData data)
        {
            skeleton = new Skeleton(data);
            state = new AnimationState(new AnimationStateData(data));
            if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>();
        }

        void Update()
        {
            if (state != null) state.Update(Time.deltaTime * timeScale);
        }
    }
}
