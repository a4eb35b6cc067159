/// <summary>
/// Drives a cannon's AI as a three-state machine on top of statemap.FSMContext, with the states
/// Idle, BattleIdle and BattleFightTarget. Callers raise events through onChangeToBattleMode,
/// onFindUnit and onTargetDestroied. Each of these records the event name in transition_ so that
/// Default can report it, then forwards the event to the current state object. The state objects
/// are static instances shared by every context, so all per-cannon data lives on the Cannon owner.
/// Entry and Exit install or clear the owner's tick handler.
/// </summary>
public sealed class CannonAIContext : statemap.FSMContext
{
    /// <summary>
    /// Marked NonSerialized, so a deserialized context has no owner until Owner is assigned.
    /// </summary>
    [System.NonSerialized]
    private Cannon _owner;

    /// <summary>
    /// The context starts in Map.Idle without running any Entry; EnterStartState runs it.
    /// </summary>
    public CannonAIContext(Cannon owner) : 
            base(CannonAIContext.Map.Idle)
    {
        _owner = owner;
    }

    public CannonState State
        {
            get
            {
                // ClearState empties state_ during the battle transitions, so reading State
                // between ClearState and the next SetState throws StateUndefinedException.
                if (state_ == null)
                {
                    throw(new statemap.StateUndefinedException());
                }

                return ((CannonState) state_);
            }
            
            set
            {
                SetState(value);
            }
        }

    public Cannon Owner
        {
            get
            {
                return _owner;
            }
            
            set
            {
                _owner = value;
            }
        }

    public override void EnterStartState()
    {
        State.Entry(this);
        return;
    }

    public void onChangeToBattleMode()
    {
        // The name is held only while the state handles the event, so Default's exception message
        // can name it; if the handler throws, the reset below does not run.
        transition_ = "onChangeToBattleMode";
        State.onChangeToBattleMode(this);
        transition_ = "";

        return;
    }

    public void onFindUnit(FightUnit fightUnit)
    {
        transition_ = "onFindUnit";
        State.onFindUnit(this, fightUnit);
        transition_ = "";

        return;
    }

    public void onTargetDestroied()
    {
        transition_ = "onTargetDestroied";
        State.onTargetDestroied(this);
        transition_ = "";

        return;
    }

    /// <summary>
    /// Base for every state: any event a state does not override falls through to Default, which
    /// throws, so an event is accepted only in the states that override it.
    /// </summary>
    public abstract class CannonState : statemap.State
    {

        internal CannonState(string name, int id) : 
                base(name, id)
        {
        }

        protected internal virtual void Entry(CannonAIContext context) {
        }

        protected internal virtual void Exit(CannonAIContext context) {
        }

        protected internal virtual void onChangeToBattleMode(CannonAIContext context)
        {
            Default(context);
        }

        protected internal virtual void onFindUnit(CannonAIContext context, FightUnit fightUnit)
        {
            Default(context);
        }

        protected internal virtual void onTargetDestroied(CannonAIContext context)
        {
            Default(context);
        }

        /// <summary>
        /// For example, onTargetDestroied raised while in Idle throws TransitionUndefinedException
        /// naming Map.Idle and onTargetDestroied.
        /// </summary>
        protected internal virtual void Default(CannonAIContext context)
        {
            throw(new statemap.TransitionUndefinedException("State: " + context.State.Name + ", Transition: " + context.GetTransition()));
        }

    } // CannonAIContext.CannonState

    /// <summary>
    /// Holds the single shared instance of each state; the three reachable states use ids 0 to 2,
    /// and Default uses -1.
    /// </summary>
    internal abstract class Map
    {

        protected Map()
        {
        }

        [System.NonSerialized]
        internal static readonly Map_Default.Map_Idle Idle = new CannonAIContext.Map_Default.Map_Idle("Map.Idle", 0);
        [System.NonSerialized]
        internal static readonly Map_Default.Map_BattleIdle BattleIdle = new CannonAIContext.Map_Default.Map_BattleIdle("Map.BattleIdle", 1);
        [System.NonSerialized]
        internal static readonly Map_Default.Map_BattleFightTarget BattleFightTarget = new CannonAIContext.Map_Default.Map_BattleFightTarget("Map.BattleFightTarget", 2);

        [System.NonSerialized]
        private static readonly Map_Default Default = new CannonAIContext.Map_Default("Map.Default", -1);

    } // CannonAIContext.Map

    /// <summary>
    /// Shared parent of the concrete states; it overrides nothing, so unhandled events still reach
    /// CannonState.Default.
    /// </summary>
    internal class Map_Default : CannonState
    {

        internal Map_Default(string name, int id) : 
                base(name, id)
        {
        }

        internal class Map_Idle : Map_Default
        {

            internal Map_Idle(string name, int id) : 
                    base(name, id)
            {
            }

            /// <summary>
            /// Idle accepts only this event; it runs Idle's empty Exit, then enters BattleIdle,
            /// whose Entry starts the battle-idle tick.
            /// </summary>
            protected internal override void onChangeToBattleMode(CannonAIContext context)
            {
                context.State.Exit(context);
                context.State = CannonAIContext.Map.BattleIdle;
                context.State.Entry(context);

                return;
            }

        } // CannonAIContext.Map_Default.Map_Idle

        internal class Map_BattleIdle : Map_Default
        {

            internal Map_BattleIdle(string name, int id) : 
                    base(name, id)
            {
            }

            /// <summary>
            /// Installs tickBattleIdle as the owner's tick callback, and Exit sets it back to null,
            /// so this handler runs only while BattleIdle is current.
            /// </summary>
            protected internal override void Entry(CannonAIContext context)
            {
                Cannon ctxt = context.Owner;
                ctxt.setTickHandler(ctxt.tickBattleIdle);

                return;
            }

            protected internal override void Exit(CannonAIContext context)
            {
                Cannon ctxt = context.Owner;
                ctxt.setTickHandler(null);

                return;
            }

            /// <summary>
            /// Exit runs while BattleIdle is still current, then the state is cleared while Target
            /// is assigned; the finally makes sure BattleFightTarget is entered even if the Target
            /// setter throws.
            /// </summary>
            protected internal override void onFindUnit(CannonAIContext context, FightUnit fightUnit)
            {
                Cannon ctxt = context.Owner;
                context.State.Exit(context);
                context.ClearState();
                try
                {
                    ctxt.Target = fightUnit;
                }
                finally
                {
                    context.State = CannonAIContext.Map.BattleFightTarget;
                    context.State.Entry(context);
                }

                return;
            }

        } // CannonAIContext.Map_Default.Map_BattleIdle

        internal class Map_BattleFightTarget : Map_Default
        {

            internal Map_BattleFightTarget(string name, int id) : 
                    base(name, id)
            {
            }

            protected internal override void Entry(CannonAIContext context)
            {
                Cannon ctxt = context.Owner;
                ctxt.setTickHandler(ctxt.tickBattleFightTarget);

                return;
            }

            protected internal override void Exit(CannonAIContext context)
            {
                Cannon ctxt = context.Owner;
                ctxt.setTickHandler(null);

                return;
            }

            /// <summary>
            /// Drops the target and returns to BattleIdle in the same Exit, clear, assign,
            /// finally-enter order as onFindUnit, so the fight tick is removed before the idle tick
            /// is installed.
            /// </summary>
            protected internal override void onTargetDestroied(CannonAIContext context)
            {
                Cannon ctxt = context.Owner;
                context.State.Exit(context);
                context.ClearState();
                try
                {
                    ctxt.Target = null;
                }
                finally
                {
                    context.State = CannonAIContext.Map.BattleIdle;
                    context.State.Entry(context);
                }

                return;
            }

        } // CannonAIContext.Map_Default.Map_BattleFightTarget

    } // CannonAIContext.Map_Default

}
