// Stand-in for the Unity engine's Animator, legacy Animation and StateMachineBehaviour (not the engine): the states a scene builder gives the
// controller last their time, send their clip events and lead on to their next state; any other named state lasts one frame; stored
// parameters; the controller's default state, bool-conditioned transitions and state behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly int _hash;
        private readonly float _normalizedTime;
        private readonly float _length;

        internal AnimatorStateInfo(int hash, float normalizedTime, float length)
        {
            _hash = hash;
            _normalizedTime = normalizedTime;
            _length = length;
        }

        public int shortNameHash
        {
            get { return _hash; }
        }

        public float normalizedTime
        {
            get { return _normalizedTime; }
        }

        public float length
        {
            get { return _length; }
        }

        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == _hash;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly Dictionary<int, int> _triggers = new Dictionary<int, int>();
        internal readonly Dictionary<int, AnimatorClip> _states = new Dictionary<int, AnimatorClip>();
        internal readonly List<(int from, int parameter, bool value, int to)> _transitions = new List<(int, int, bool, int)>();
        internal readonly List<(int state, StateMachineBehaviour behaviour)> _behaviours = new List<(int, StateMachineBehaviour)>();
        internal int _defaultState;
    }

    internal sealed class AnimatorClip
    {
        internal float Length;
        internal (float time, string method)[] Events;
        internal int Next;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private readonly List<StateMachineBehaviour> _behaviours = new List<StateMachineBehaviour>();
        private int _state;
        private int _enteredFrame = -1;
        private int _plays;
        private float _elapsed;
        private AnimatorClip _clip;

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();

        public bool isInitialized
        {
            get { return isActiveAndEnabled; }
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        /// <summary>
        /// Layer and normalizedTime are ignored in this stub, so every state starts from its
        /// beginning; Unity starts at the given normalized time on the given layer.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            Exit();
            AnimatorClip clip = null;
            runtimeAnimatorController?._states.TryGetValue(stateNameHash, out clip);
            _clip = clip;
            _state = stateNameHash;
            _enteredFrame = Time.frameCount;
            _elapsed = 0f;
            int play = ++_plays;
            foreach (StateMachineBehaviour b in Behaviours(stateNameHash))
            {
                b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
            }
            int fired = 0;
            StandIn.Engine.OnFrame(() =>
            {
                if (_plays != play || !this)
                {
                    return true;
                }
                if (clip == null)
                {
                    if (Time.frameCount > _enteredFrame + 1)
                    {
                        Exit();
                        return true;
                    }
                    return false;
                }
                if (isActiveAndEnabled)
                {
                    _elapsed += Time.deltaTime * speed;
                }
                while (fired < clip.Events.Length && clip.Events[fired].time <= _elapsed)
                {
                    gameObject.SendMessage(clip.Events[fired++].method, null, SendMessageOptions.DontRequireReceiver);
                    if (_plays != play)
                    {
                        return true;
                    }
                }
                if (_elapsed >= clip.Length)
                {
                    Exit();
                    if (clip.Next != 0 && _plays == play)
                    {
                        Play(clip.Next);
                    }
                    return true;
                }
                return false;
            });
        }

        private void Exit()
        {
            if (_enteredFrame >= 0)
            {
                AnimatorStateInfo info = new AnimatorStateInfo(_state, 1f, GetCurrentAnimatorStateInfo(0).length);
                _state = 0;
                _enteredFrame = -1;
                _clip = null;
                foreach (StateMachineBehaviour b in Behaviours(info.shortNameHash))
                {
                    b.OnStateExit(this, info, 0);
                }
            }
        }

        private StateMachineBehaviour[] Behaviours(int? state)
        {
            IEnumerable<(int state, StateMachineBehaviour behaviour)> onStates = runtimeAnimatorController?._behaviours ?? Enumerable.Empty<(int, StateMachineBehaviour)>();
            return _behaviours.Concat(onStates.Where(p => state == null || p.state == state).Select(p => p.behaviour)).ToArray();
        }

        private void OnEnable()
        {
            if (runtimeAnimatorController != null && runtimeAnimatorController._defaultState != 0)
            {
                Play(runtimeAnimatorController._defaultState);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (_clip != null)
            {
                return new AnimatorStateInfo(_state, _clip.Length > 0f ? _elapsed / _clip.Length : 1f, _clip.Length);
            }
            return new AnimatorStateInfo(_state, _enteredFrame >= 0 && Time.frameCount > _enteredFrame ? 1f : 0f, StandIn.Engine.FrameStep);
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (StateMachineBehaviour b in Behaviours(null))
            {
                if (b is T found)
                {
                    return found;
                }
            }
            // When no behaviour of type T exists, this stub creates one and adds it; Unity returns
            // null.
            T created = ScriptableObject.CreateInstance<T>();
            _behaviours.Add(created);
            return created;
        }

        public void SetTrigger(string name)
        {
            int hash = StringToHash(name);
            _parameters[hash] = true;
            // In this stub the state switches at once, to the mapped state or else to a state
            // named like the trigger, and the trigger stays set until ResetTrigger. In Unity,
            // transitions fire on update and consume the trigger.
            Play(runtimeAnimatorController != null && runtimeAnimatorController._triggers.TryGetValue(hash, out int state) ? state : hash);
        }

        public void ResetTrigger(string name)
        {
            _parameters[StringToHash(name)] = false;
        }

        public void SetBool(string name, bool value)
        {
            int hash = StringToHash(name);
            _parameters[hash] = value;
            // In this stub only the first matching transition runs, and it runs at once rather
            // than on Unity's next update.
            foreach ((int from, int parameter, bool when, int to) in runtimeAnimatorController?._transitions ?? Enumerable.Empty<(int, int, bool, int)>())
            {
                if (parameter == hash && when == value && (from == 0 || from == _state) && to != _state)
                {
                    Play(to);
                    return;
                }
            }
        }

        public void SetInteger(string name, int value)
        {
            _parameters[StringToHash(name)] = value;
        }

        public void SetFloat(string name, float value)
        {
            _parameters[StringToHash(name)] = value;
        }

        public bool GetBool(string name)
        {
            return _parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b;
        }

        public int GetInteger(string name)
        {
            return _parameters.TryGetValue(StringToHash(name), out object v) && v is int i ? i : 0;
        }

        public float GetFloat(string name)
        {
            return _parameters.TryGetValue(StringToHash(name), out object v) && v is float f ? f : 0f;
        }
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }

        public float length
        {
            // Always one frame step in this stub, not the clip's length as in Unity.
            get { return StandIn.Engine.FrameStep; }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
        private int _playedFrame = -1;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name adds a new state in this stub; Unity returns null for a name
                // with no clip.
                if (!_states.TryGetValue(name, out AnimationState state))
                {
                    state = new AnimationState { name = name };
                    _states[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return _playedFrame >= 0 && Time.frameCount <= _playedFrame + 1; }
        }

        public bool Play()
        {
            _playedFrame = Time.frameCount;
            return true;
        }

        public bool Play(string animation)
        {
            // Returns true here even for a name with no clip; Unity returns false when it cannot
            // play.
            _ = this[animation];
            return Play();
        }

        public void Stop()
        {
            _playedFrame = -1;
        }

        public IEnumerator GetEnumerator()
        {
            return _states.Values.GetEnumerator();
        }
    }
}
