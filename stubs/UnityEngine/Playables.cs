// Part of the engine stand-in: plain playables and the director that advances a timeline and feeds its tracks' mixers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    /// <summary>
    /// The director builds one mixer per track on the first Play or Evaluate and feeds each clip's
    /// playable into the mixer's inputs. Each step it advances time, sets the input weights, calls
    /// the mixer's ProcessFrame with the track's binding and stops at the end.
    /// </summary>
    public struct FrameData { public float deltaTime; }
    public interface IPropertyCollector { }
    public struct PlayableGraph { }

    public class PlayableBehaviour
    {
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    internal class PlayableNode
    {
        public PlayableBehaviour behaviour;
        public readonly List<Playable> inputs = new List<Playable>();
        public readonly List<float> weights = new List<float>();
    }

    public struct Playable
    {
        internal PlayableNode node;
        public int GetInputCount() => node.inputs.Count;
        public Playable GetInput(int i) => node.inputs[i];
        public float GetInputWeight(int i) => node.weights[i];
        public static Playable Null => default;
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        internal PlayableNode node;
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Create(graph, new T(), inputCount);
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            // The engine gives each playable its own copy of the template.
            T copy = (T)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(template, null);
            var node = new PlayableNode { behaviour = copy };
            for (int i = 0; i < inputCount; i++) { node.inputs.Add(default); node.weights.Add(0); }
            return new ScriptPlayable<T> { node = node };
        }
        public T GetBehaviour() => (T)node.behaviour;
        public static implicit operator Playable(ScriptPlayable<T> p) => new Playable { node = p.node };
        public static explicit operator ScriptPlayable<T>(Playable p) => new ScriptPlayable<T> { node = p.node };
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
        public virtual double duration => 0;
    }

    public class PlayableDirector : Behaviour
    {
        readonly Dictionary<TrackAsset, Object> bindings = new Dictionary<TrackAsset, Object>();
        Dictionary<TrackAsset, Playable> mixers;
        public PlayableAsset playableAsset { get; set; }
        public double time { get; set; }
        public double duration => playableAsset?.duration ?? 0;
        bool m_Playing;
        public event Action<PlayableDirector> stopped;

        /// <summary>
        /// The key must be a TrackAsset here, or the cast throws; Unity accepts any object as the
        /// key.
        /// </summary>
        public void SetGenericBinding(Object key, Object value) => bindings[(TrackAsset)key] = value;
        public Object GetGenericBinding(Object key) => bindings.TryGetValue((TrackAsset)key, out Object v) ? v : null;

        public void Play()
        {
            if (mixers == null) Build();
            m_Playing = true;
        }
        public void Stop()
        {
            bool was = mixers != null;
            m_Playing = false; time = 0; mixers = null;
            if (was) stopped?.Invoke(this);
        }
        public void Evaluate()
        {
            if (mixers == null) Build();
            if (!(playableAsset is TimelineAsset timeline)) return;
            foreach (TrackAsset track in timeline.GetOutputTracks())
            {
                if (!mixers.TryGetValue(track, out Playable mixer)) continue;
                var clips = track.GetClips().ToList();
                // Weights are 1 inside a clip's span and 0 outside it, with no blending. Only the
                // mixer's ProcessFrame runs, so clip playables are built but never evaluated,
                // unlike in Unity.
                for (int i = 0; i < clips.Count; i++)
                    mixer.node.weights[i] = time >= clips[i].start && time < clips[i].end ? 1 : 0;
                mixer.node.behaviour?.ProcessFrame(mixer, new FrameData { deltaTime = Time.deltaTime }, GetGenericBinding(track));
            }
        }

        void Build()
        {
            mixers = new Dictionary<TrackAsset, Playable>();
            if (!(playableAsset is TimelineAsset timeline)) return;
            var graph = new PlayableGraph();
            foreach (TrackAsset track in timeline.GetOutputTracks())
            {
                var clips = track.GetClips().ToList();
                Playable mixer = track.CreateTrackMixer(graph, gameObject, clips.Count);
                if (mixer.node == null) continue;
                for (int i = 0; i < clips.Count; i++)
                    mixer.node.inputs[i] = clips[i].asset is PlayableAsset a ? a.CreatePlayable(graph, gameObject) : default;
                mixers[track] = mixer;
            }
        }

        internal static void Step()
        {
            foreach (PlayableDirector d in Host.Live<PlayableDirector>())
            {
                if (!d.enabled || !d.m_Playing) continue;
                d.time = Math.Min(d.time + Time.deltaTime, d.duration);
                d.Evaluate();
                if (d.time >= d.duration) d.Stop();
            }
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    [Flags] public enum ClipCaps { None = 0, Looping = 1, Extrapolation = 2, ClipIn = 4, SpeedMultiplier = 8, Blending = 16, All = 31 }
    public interface ITimelineClipAsset { ClipCaps clipCaps { get; } }

    [AttributeUsage(AttributeTargets.Class)] public class TrackColorAttribute : Attribute { public TrackColorAttribute(float r, float g, float b) { } }
    [AttributeUsage(AttributeTargets.Class)] public class TrackClipTypeAttribute : Attribute { public TrackClipTypeAttribute(Type clipClass) { } }
    [AttributeUsage(AttributeTargets.Class)] public class TrackBindingTypeAttribute : Attribute { public TrackBindingTypeAttribute(Type type) { } }

    public class TimelineClip
    {
        public double start { get; set; }
        public double duration { get; set; }
        public double end => start + duration;
        public Object asset { get; set; }
    }

    public abstract class TrackAsset : PlayableAsset
    {
        readonly List<TimelineClip> clips = new List<TimelineClip>();
        public IEnumerable<TimelineClip> GetClips() => clips;
        public TimelineClip CreateClip<T>() where T : PlayableAsset, new()
        {
            var c = new TimelineClip { asset = new T(), start = clips.Count == 0 ? 0 : clips.Max(x => x.end), duration = 5 };
            clips.Add(c);
            return c;
        }
        /// <summary>
        /// The default gives a null playable, so Build skips any track that does not override this;
        /// Unity's default makes a plain mixer.
        /// </summary>
        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => default;
        public virtual void GatherProperties(PlayableDirector director, IPropertyCollector driver) { }
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => default;
        public override double duration => clips.Count == 0 ? 0 : clips.Max(c => c.end);
    }

    public class TimelineAsset : PlayableAsset
    {
        readonly List<TrackAsset> tracks = new List<TrackAsset>();
        public T CreateTrack<T>() where T : TrackAsset, new() { var t = new T(); tracks.Add(t); return t; }
        public IEnumerable<TrackAsset> GetOutputTracks() => tracks;
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => default;
        public override double duration => tracks.Count == 0 ? 0 : tracks.Max(t => t.duration);
    }
}
