// Stand-in for the Spine runtime (not its code): the art is missing, so it records and prints the skin and animations set.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skin
    {
        public string Name { get; internal set; }
    }

    public class SkeletonData
    {
        /// <summary>
        /// FindSkin always returns a new skin carrying the requested name, even for a name the
        /// skeleton data doesn't contain; the Spine runtime's FindSkin returns null when no skin
        /// has that name.
        /// </summary>
        public Skin FindSkin(string skinName) { return new Skin { Name = skinName }; }
    }

    public class Animation
    {
        public string Name { get; internal set; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
        internal float delay, time;
        internal TrackEntry next;
    }

    public class Skeleton
    {
        internal Component owner;
        public SkeletonData data { get; } = new SkeletonData();
        public Skin Skin { get; private set; }
        public bool FlipX { get; set; }
        public bool flipX { get { return FlipX; } set { FlipX = value; } }

        public void SetSkin(Skin skin)
        {
            Skin = skin;
            Debug.LogFormat("[Spine] {0} skin={1}", owner.gameObject.name, skin?.Name);
        }
    }

    // Without the art animations have no length: a queued one starts 1 s (plus its delay) after the one before,
    // or delay seconds after it when the delay is positive.
    public class AnimationState
    {
        internal Component owner;
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        /// <summary>
        /// Any animation name is accepted here and in AddAnimation and is only logged; the Spine
        /// runtime throws when the skeleton data has no animation of that name.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return Play(trackIndex, new TrackEntry { Animation = new Animation { Name = animationName }, Loop = loop });
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry { Animation = new Animation { Name = animationName }, Loop = loop, delay = delay };
            var last = GetCurrent(trackIndex);
            if (last == null)
            {
                return Play(trackIndex, entry);
            }
            while (last.next != null)
            {
                last = last.next;
            }
            return last.next = entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return _tracks.TryGetValue(trackIndex, out var entry) ? entry : null;
        }

        internal void Update(float deltaTime)
        {
            foreach (var pair in new List<KeyValuePair<int, TrackEntry>>(_tracks))
            {
                var next = pair.Value.next;
                pair.Value.time += deltaTime;
                if (next != null && pair.Value.time >= (next.delay > 0f ? next.delay : 1f + next.delay))
                {
                    Play(pair.Key, next);
                }
            }
        }

        private TrackEntry Play(int trackIndex, TrackEntry entry)
        {
            _tracks[trackIndex] = entry;
            Debug.LogFormat("[Spine] {0} animation={1} loop={2}", owner.gameObject.name, entry.Animation.Name, entry.Loop);
            return entry;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        private Skeleton _skeleton;
        private AnimationState _state;

        public Skeleton skeleton { get { return _skeleton ?? (_skeleton = new Skeleton { owner = this }); } }
        public AnimationState state { get { return _state ?? (_state = new AnimationState { owner = this }); } }

        // Overwriting loads the skeleton again: a new skeleton and state.
        public void Initialize(bool overwrite)
        {
            if (overwrite)
            {
                _skeleton = null;
                _state = null;
            }
        }

        private void Update()
        {
            _state?.Update(Time.deltaTime);
        }
    }
}
