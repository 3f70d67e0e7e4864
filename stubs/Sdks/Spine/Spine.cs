// Stand-in for the Spine runtime (Spine and Spine.Unity, not the runtime): plain holders; an animation set on a track completes on the frame after it starts, then the queued one starts.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public string AnimationName { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        internal bool Completed;
        public event AnimationState.TrackEntryDelegate Start;
        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryDelegate End;

        internal void OnStart()
        {
            Start?.Invoke(this);
        }

        internal void OnComplete()
        {
            Complete?.Invoke(this);
        }

        internal void OnEnd()
        {
            End?.Invoke(this);
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        private readonly Dictionary<int, TrackEntry> _current = new Dictionary<int, TrackEntry>();
        private readonly Dictionary<int, Queue<TrackEntry>> _queued = new Dictionary<int, Queue<TrackEntry>>();

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Complete;
        public event TrackEntryDelegate End;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            ClearTrack(trackIndex);
            var entry = NewEntry(trackIndex, animationName, loop);
            Begin(entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = NewEntry(trackIndex, animationName, loop);
            // The delay is stored but never read, so a queued entry starts on the same Update in
            // which the previous one ends.
            entry.Delay = delay;
            if (GetCurrent(trackIndex) == null)
            {
                Begin(entry);
            }
            else
            {
                Queue(trackIndex).Enqueue(entry);
            }
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return _current.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public void ClearTrack(int trackIndex)
        {
            Queue(trackIndex).Clear();
            var current = GetCurrent(trackIndex);
            if (current != null)
            {
                _current.Remove(trackIndex);
                Raise(current, End, current.OnEnd);
            }
        }

        public void ClearTracks()
        {
            foreach (var track in new List<int>(_current.Keys))
            {
                ClearTrack(track);
            }
        }

        public void Update(float delta)
        {
            foreach (var track in new List<int>(_current.Keys))
            {
                var entry = _current[track];
                // Complete is raised once per entry, even for a looping animation; real Spine
                // raises it at the end of every loop.
                if (!entry.Completed)
                {
                    entry.Completed = true;
                    Raise(entry, Complete, entry.OnComplete);
                }
                if (_current.TryGetValue(track, out var now) && now == entry && (Queue(track).Count > 0 || !entry.Loop))
                {
                    _current.Remove(track);
                    Raise(entry, End, entry.OnEnd);
                    if (Queue(track).Count > 0)
                    {
                        Begin(Queue(track).Dequeue());
                    }
                }
            }
        }

        private TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop };
        }

        private void Begin(TrackEntry entry)
        {
            _current[entry.TrackIndex] = entry;
            Raise(entry, Start, entry.OnStart);
        }

        private Queue<TrackEntry> Queue(int trackIndex)
        {
            if (!_queued.TryGetValue(trackIndex, out var queue))
            {
                queue = _queued[trackIndex] = new Queue<TrackEntry>();
            }
            return queue;
        }

        private static void Raise(TrackEntry entry, TrackEntryDelegate stateEvent, System.Action entryEvent)
        {
            entryEvent();
            stateEvent?.Invoke(entry);
        }
    }

    public class Skeleton
    {
        public void SetToSetupPose()
        {
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>
        /// A plain field in this stub: setting it starts nothing, while in real Spine setting
        /// AnimationName sets that animation on track 0.
        /// </summary>
        public string AnimationName;
        public bool loop;
        public float timeScale = 1f;

        public AnimationState AnimationState { get; } = new AnimationState();
        public Skeleton Skeleton { get; } = new Skeleton();

        private void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        /// <summary>
        /// Neither field is read here, so nothing plays on start unless SetAnimation is called;
        /// real Spine starts this animation on initialization.
        /// </summary>
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;

        public AnimationState AnimationState { get; } = new AnimationState();
        public Skeleton Skeleton { get; } = new Skeleton();

        private void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }
}
