// Stand-in for UnityEngine's Animator, its controller and StateMachineBehaviour. There are no clips, blending or
// timing: a controller (built by the host as the editor would have saved it) holds named states, each with the
// behaviours it carries and what it sets as it is entered (as its clip would, at once: an object's active flag or a
// property of one of its components, such as a local position or a canvas group's alpha), and the transitions between
// them. An Animator keeps its parameters (bools, floats, triggers), enters its controller's first state when it is
// enabled and, each time a parameter changes, takes the first transition whose conditions hold (a trigger set, which
// the transition uses up; a bool; a float past 0), calling its own copies of the behaviours' OnStateExit and
// OnStateEnter (what they throw is logged and play goes on).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int hash;
        public bool IsName(string name) => hash == Animator.StringToHash(name);
    }

    /// <summary>An animator controller: its states, the first where an animator starts, and the transitions between them.</summary>
    public class RuntimeAnimatorController : Object
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        /// <summary>
        /// Tried in order: from a state (null: from any state) to a state, when each condition holds, space-separated:
        /// a trigger set or a bool on ("name"), a bool off ("!name"), a float past 0 ("name&gt;0", "name&lt;0").
        /// </summary>
        public readonly List<(string from, string to, string conditions)> transitions = new List<(string, string, string)>();
    }

    public class AnimatorState
    {
        public string name;
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        /// <summary>
        /// Set as the state is entered: by the path of an object under the animator's ("" for its own), its active flag
        /// ("active") or a property of the first of its components that has it ("localPosition", "alpha"...).
        /// </summary>
        public readonly List<(string path, string property, object value)> values = new List<(string, string, object)>();
    }

    public class Animator : Behaviour
    {
        private static readonly object Trigger = new object();
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        private readonly Dictionary<StateMachineBehaviour, StateMachineBehaviour> ownBehaviours = new Dictionary<StateMachineBehaviour, StateMachineBehaviour>();
        [NonSerialized] private AnimatorState state;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public static int StringToHash(string name) => Shader.PropertyToID("Animator/" + name);
        public void SetBool(int id, bool value) => Set(id, value);
        public void SetFloat(int id, float value) => Set(id, value);
        public void SetTrigger(int id) => Set(id, Trigger);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => Info(state);

        private static AnimatorStateInfo Info(AnimatorState s) => new AnimatorStateInfo { hash = s == null ? 0 : StringToHash(s.name) };

        private void Set(int id, object value)
        {
            parameters[id] = value;
            Follow();
        }

        /// <summary>As the engine starts an animator, and again once it is enabled again: its controller's first state.</summary>
        private void OnEnable()
        {
            state = null;
            if (runtimeAnimatorController != null && runtimeAnimatorController.states.Count > 0) Enter(runtimeAnimatorController.states[0]);
            Follow();
        }

        /// <summary>Takes the first transition that holds, if one does, using up its triggers.</summary>
        private void Follow()
        {
            if (state == null || !isActiveAndEnabled) return;
            var (_, to, conditions) = runtimeAnimatorController.transitions.FirstOrDefault(t => (t.from == null || t.from == state.name) && Holds(t.conditions));
            if (to == null) return;
            foreach (int id in conditions.Split(' ').Select(StringToHash))
                if (parameters.TryGetValue(id, out object value) && value == Trigger) parameters.Remove(id);
            Enter(runtimeAnimatorController.states.Find(s => s.name == to));
        }

        private bool Holds(string conditions) => conditions.Split(' ').All(c =>
            c.EndsWith(">0") ? Value(c.Substring(0, c.Length - 2)) is float f && f > 0f
            : c.EndsWith("<0") ? Value(c.Substring(0, c.Length - 2)) is float g && g < 0f
            : c.StartsWith("!") ? !(Value(c.Substring(1)) is true)
            : Value(c) is true || Value(c) == Trigger);

        private object Value(string name) => parameters.TryGetValue(StringToHash(name), out object value) ? value : null;

        private void Enter(AnimatorState next)
        {
            if (state != null)
                foreach (StateMachineBehaviour b in state.behaviours) Call(() => Own(b).OnStateExit(this, Info(state), 0));
            state = next;
            foreach (var (path, property, value) in next.values)
            {
                GameObject target = path.Length == 0 ? gameObject : transform.Find(path).gameObject;
                if (property == "active") target.SetActive((bool)value);
                else
                {
                    object owner = target.GetComponents<Component>().First(c => c.GetType().GetProperty(property) != null);
                    owner.GetType().GetProperty(property).SetValue(owner, value);
                }
            }
            foreach (StateMachineBehaviour b in next.behaviours) Call(() => Own(b).OnStateEnter(this, Info(next), 0));
        }

        /// <summary>This animator's copy of a behaviour of its controller, as the engine makes one for each animator.</summary>
        private StateMachineBehaviour Own(StateMachineBehaviour b)
        {
            if (!ownBehaviours.TryGetValue(b, out StateMachineBehaviour own)) ownBehaviours[b] = own = Instantiate(b);
            return own;
        }

        private static void Call(Action message)
        {
            try { message(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
