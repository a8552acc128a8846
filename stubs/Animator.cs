// Stand-in for Unity's Animator and its state machine behaviours. The controller asset's states
// are named by the host with AddState; there are no transitions: the host plays the state that
// a transition would enter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>
        /// length is writable in this stub; Unity's AnimationClip.length is read-only.
        /// </summary>
        public float length = 1;
        public float frameRate = 16;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }

        /// <summary>
        /// Only the bare state name matches in this stub; Unity's IsName also accepts the
        /// layer-qualified path.
        /// </summary>
        public bool IsName(string name) => stateName == name;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        private class State
        {
            public string name;
            public AnimationClip clip;
            public StateMachineBehaviour[] behaviours;
        }

        public float speed { get; set; } = 1;
        private List<State> states = new List<State>();
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private State current;
        private float normalizedTime;
        private bool entered;

        // The host's part: a state of the controller, with its clip and behaviours; the first is
        // the default state.
        public void AddState(string name, AnimationClip clip, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new State { name = name, clip = clip, behaviours = behaviours });
        }

        // Switching the object on starts again from the default state.
        internal override void Activate()
        {
            current = states.FirstOrDefault();
            normalizedTime = 0;
            entered = false;
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour => states.SelectMany(s => s.behaviours).OfType<T>().FirstOrDefault();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;
        /// <summary>
        /// The trigger stays set until it is overwritten in this stub; Unity clears a trigger when
        /// a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { stateName = current?.name, normalizedTime = normalizedTime };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return current?.clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = current.clip } };
        }

        /// <summary>
        /// In this stub an unknown state throws, and the exit and enter callbacks run inside Play.
        /// Unity logs a warning for an unknown state and switches states on its next update.
        /// </summary>
        public void Play(string stateName)
        {
            State next = states.Find(s => s.name == stateName) ?? throw new ArgumentException($"{name} has no state {stateName}");
            if (entered)
            {
                Array.ForEach(current.behaviours, b => b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0));
            }
            current = next;
            normalizedTime = 0;
            Enter();
        }

        private void Enter()
        {
            entered = true;
            Array.ForEach(current.behaviours, b => b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0));
        }

        // One frame: the default state is entered on the first, then time runs by speed.
        internal void Tick()
        {
            if (current == null)
            {
                return;
            }
            if (!entered)
            {
                Enter();
            }
            if (current.clip != null)
            {
                normalizedTime += Time.deltaTime * speed / current.clip.length;
            }
            Array.ForEach(current.behaviours, b => b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0));
        }

        public override string ToString()
        {
            IEnumerable<string> set = parameters.Where(p => !p.Value.Equals(false) && !p.Value.Equals(0f)).Select(p => $"{p.Key}={p.Value}");
            return $"state {current?.name} {normalizedTime:0.###}, speed {speed}, set: {string.Join(", ", set)}";
        }
    }
}
