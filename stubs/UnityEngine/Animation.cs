// Stand-in for UnityEngine's Animator and StateMachineBehaviour. There are no animation clips: an Animator keeps
// its parameters (bools, floats, ints, triggers) and the state the host names, and tells the state's behaviours
// when it enters a state.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int hash;
        public float normalizedTime { get; internal set; }
        public float length => 1f;
        public bool IsName(string name) => hash == Animator.StringToHash(name);
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        private readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        private AnimatorStateInfo state;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        public static int StringToHash(string name) => Shader.PropertyToID("Animator/" + name);
        public void SetBool(int id, bool value) => parameters[id] = value;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public void SetFloat(int id, float value) => parameters[id] = value;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public void SetInteger(int id, int value) => parameters[id] = value;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetTrigger(int id) => parameters[id] = "trigger";
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => parameters.Remove(id);
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void Play(string stateName) => Play(StringToHash(stateName));
        public void Play(int stateHash) { state.hash = stateHash; foreach (var b in behaviours) b.OnStateEnter(this, state, 0); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); state.normalizedTime = normalizedTime; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => state;
        public T GetBehaviour<T>() where T : StateMachineBehaviour => behaviours.Find(b => b is T) as T;
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => behaviours.FindAll(b => b is T).ConvertAll(b => (T)b).ToArray();
        /// <summary>Adds a behaviour to the animator's states (what the animator controller asset would hold).</summary>
        public T AddBehaviour<T>() where T : StateMachineBehaviour, new() { var b = new T(); behaviours.Add(b); return b; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
