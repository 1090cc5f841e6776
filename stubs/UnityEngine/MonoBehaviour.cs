// Stand-in for the Unity engine: script components, the messages the engine sends them, and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName, 0).Invoke(this, null));
        public void StopCoroutine(Coroutine routine) => routine.done = true;

        internal void Send(string message, object argument = null)
        {
            var method = Engine.Find(GetType(), message, argument == null ? 0 : 1);
            if (method != null) Engine.Guard(() => method.Invoke(this, argument == null ? null : new[] { argument }));
        }

        internal override void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
                Engine.starting.Add(this);
            }
            if (enabled) Send("OnEnable");
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneFor(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object wait;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Engine.coroutines.Add(this);
            Resume();
        }

        internal void Resume()
        {
            done = true;
            Engine.Guard(() => done = !routine.MoveNext());
            wait = done ? null : routine.Current;
            until = wait is WaitForSeconds scaled ? Engine.time + scaled.seconds
                : wait is WaitForSecondsRealtime real ? Engine.unscaledTime + real.seconds : 0;
        }

        /// <summary>Whether the routine goes on now: after a fixed step, or after the frame's updates.</summary>
        internal bool Due(bool fixedStep)
        {
            if (!owner || !owner.gameObject.activeInHierarchy) done = true;
            if (done || fixedStep != (wait is WaitForFixedUpdate)) return false;
            // Any other yielded value, a nested Coroutine included, lets the routine go on after
            // the next frame's updates. Unity instead waits for a yielded Coroutine to finish.
            return wait is WaitForSeconds ? Engine.time >= until : wait is WaitForSecondsRealtime ? Engine.unscaledTime >= until : true;
        }
    }

    public class YieldInstruction { }

    /// <summary>Waits in scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Waits in unscaled time, so it runs on while the game is paused.</summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
