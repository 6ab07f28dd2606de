// Part of the engine stand-in: a plain animator with parameters, named states, IK goals and no animation data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public float length => 1;
        public bool IsName(string name) => state == name || "Base Layer." + state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, string> states = new Dictionary<int, string>();
        readonly Dictionary<int, float> times = new Dictionary<int, float>();
        readonly List<string> layers = new List<string> { "Base Layer" };
        readonly Dictionary<AvatarIKGoal, (Vector3 pos, Quaternion rot, float posWeight, float rotWeight)> ik =
            new Dictionary<AvatarIKGoal, (Vector3, Quaternion, float, float)>();
        public float speed { get; set; } = 1;
        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }

        T Get<T>(string name) => parameters.TryGetValue(name, out object v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetTrigger(string name) { parameters[name] = true; Play(name); }

        // Without controller data a state is known by name alone, so layer -1 enters it on every layer.
        public void Play(string state, int layer = -1, float normalizedTime = 0)
        {
            for (int l = 0; l < layers.Count; l++)
                if (layer < 0 || layer == l) { states[l] = state; times[l] = normalizedTime; }
        }
        public void CrossFade(string state, float transition, int layer = -1) => Play(state, layer);
        public int GetLayerIndex(string name)
        {
            if (!layers.Contains(name)) layers.Add(name);
            return layers.IndexOf(name);
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo
        {
            state = states.TryGetValue(layer, out string s) ? s : "",
            normalizedTime = times.TryGetValue(layer, out float t) ? t : 0
        };

        public void SetIKPosition(AvatarIKGoal g, Vector3 p) { var v = IK(g); v.pos = p; ik[g] = v; }
        public void SetIKRotation(AvatarIKGoal g, Quaternion r) { var v = IK(g); v.rot = r; ik[g] = v; }
        public void SetIKPositionWeight(AvatarIKGoal g, float w) { var v = IK(g); v.posWeight = w; ik[g] = v; }
        public void SetIKRotationWeight(AvatarIKGoal g, float w) { var v = IK(g); v.rotWeight = w; ik[g] = v; }
        (Vector3 pos, Quaternion rot, float posWeight, float rotWeight) IK(AvatarIKGoal g) => ik.TryGetValue(g, out var v) ? v : (Vector3.zero, Quaternion.identity, 0, 0);
        public Vector3 GetIKPosition(AvatarIKGoal g) => IK(g).pos;
        public Quaternion GetIKRotation(AvatarIKGoal g) => IK(g).rot;
        public float GetIKPositionWeight(AvatarIKGoal g) => IK(g).posWeight;
        public float GetIKRotationWeight(AvatarIKGoal g) => IK(g).rotWeight;
        public void SetLookAtPosition(Vector3 p) => lookAtPosition = p;
        public void SetLookAtWeight(float w, float bodyWeight = 0, float headWeight = 1, float eyesWeight = 0) => lookAtWeight = w;

        internal static void Step()
        {
            foreach (Animator a in Host.Live<Animator>())
            {
                if (!a.enabled) continue;
                foreach (int l in a.times.Keys.ToList()) a.times[l] += Time.deltaTime * a.speed;
                // IK goals hold for one pass, as in the engine: OnAnimatorIK sets them anew each frame.
                a.ik.Clear();
                for (int l = 0; l < a.layers.Count; l++)
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (m.enabled && m.started) m.Send("OnAnimatorIK", l);
            }
        }
    }

    public class Animation : Behaviour { }
}
