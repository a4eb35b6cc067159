// Stand-in for statemap, the runtime library of the state-machine compiler that generated the
// *AIContext classes: the current state, the transition being handled, and the two exceptions.
// See README.
using System;

namespace statemap
{
    public abstract class State
    {
        protected State(string name, int id)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public abstract class FSMContext
    {
        [NonSerialized]
        protected State state_;
        [NonSerialized]
        protected string transition_ = "";

        protected FSMContext(State initState)
        {
            state_ = initState;
        }

        public abstract void EnterStartState();

        public void SetState(State state)
        {
            state_ = state;
        }

        public void ClearState()
        {
            state_ = null;
        }

        public string GetTransition()
        {
            return transition_;
        }
    }

    public class StateUndefinedException : Exception
    {
        public StateUndefinedException() : base("no state is set")
        {
        }
    }

    public class TransitionUndefinedException : Exception
    {
        public TransitionUndefinedException(string message) : base(message)
        {
        }
    }
}
