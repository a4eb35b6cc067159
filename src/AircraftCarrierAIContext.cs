/// <summary>
/// State machine that drives a carrier's AI through Idle, Searching, Battle and Sunk. Searching
/// turns the radars on; the first enemy carrier a radar reports becomes Target and starts the
/// battle. Radars report on every tick, so onRadarFindTarget is ignored in every other state.
/// </summary>
public sealed class AircraftCarrierAIContext : statemap.FSMContext
{
    /// <summary>
    /// The owner reference is not serialized with the context; the Owner setter can attach it
    /// again.
    /// </summary>
    [System.NonSerialized]
    private AircraftCarrier _owner;

    /// <summary>
    /// Starts in Idle. AircraftCarrier calls EnterStartState in its constructor.
    /// </summary>
    public AircraftCarrierAIContext(AircraftCarrier owner) : 
            base(AircraftCarrierAIContext.Map.Idle)
    {
        _owner = owner;
    }

    /// <summary>
    /// The getter throws StateUndefinedException while no state is set, e.g. between ClearState and
    /// the new SetState when Searching assigns Target.
    /// </summary>
    public AircraftCarrierState State
        {
            get
            {
                if (state_ == null)
                {
                    throw(new statemap.StateUndefinedException());
                }

                return ((AircraftCarrierState) state_);
            }
            
            set
            {
                SetState(value);
            }
        }

    public AircraftCarrier Owner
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

    /// <summary>
    /// Only Entry runs here, since the start state has nothing to exit; for Idle it sets the
    /// owner's State text to "Idle".
    /// </summary>
    public override void EnterStartState()
    {
        State.Entry(this);
        return;
    }

    public void onChangeToBattleMode()
    {
        // Each event stores its name in transition_ for the Default error message and clears it
        // when the handler returns.
        transition_ = "onChangeToBattleMode";
        State.onChangeToBattleMode(this);
        transition_ = "";

        return;
    }

    public void onRadarFindTarget(FightUnit target)
    {
        transition_ = "onRadarFindTarget";
        State.onRadarFindTarget(this, target);
        transition_ = "";

        return;
    }

    public void onDestroied()
    {
        transition_ = "onDestroied";
        State.onDestroied(this);
        transition_ = "";

        return;
    }

    /// <summary>
    /// An event that a state does not override goes to Default and throws, e.g. onDestroied in Idle
    /// gives "State: Map.Idle, Transition: onDestroied".
    /// </summary>
    public abstract class AircraftCarrierState : statemap.State
    {

        internal AircraftCarrierState(string name, int id) : 
                base(name, id)
        {
        }

        /// <summary>
        /// Entry and Exit do nothing unless a state overrides them.
        /// </summary>
        protected internal virtual void Entry(AircraftCarrierAIContext context) {
        }

        protected internal virtual void Exit(AircraftCarrierAIContext context) {
        }

        protected internal virtual void onChangeToBattleMode(AircraftCarrierAIContext context)
        {
            Default(context);
        }

        protected internal virtual void onRadarFindTarget(AircraftCarrierAIContext context, FightUnit target)
        {
            Default(context);
        }

        protected internal virtual void onDestroied(AircraftCarrierAIContext context)
        {
            Default(context);
        }

        protected internal virtual void Default(AircraftCarrierAIContext context)
        {
            throw(new statemap.TransitionUndefinedException("State: " + context.State.Name + ", Transition: " + context.GetTransition()));
        }

    } // AircraftCarrierAIContext.AircraftCarrierState

    /// <summary>
    /// One shared instance per state. Ids run 0 to 3; Default, with id -1, exists only as a base
    /// and is never entered.
    /// </summary>
    internal abstract class Map
    {

        protected Map()
        {
        }

        /// <summary>
        /// These instances are static and shared by every carrier's context, so per-carrier data
        /// lives on Owner, never on a state.
        /// </summary>
        [System.NonSerialized]
        internal static readonly Map_Default.Map_Idle Idle = new AircraftCarrierAIContext.Map_Default.Map_Idle("Map.Idle", 0);
        [System.NonSerialized]
        internal static readonly Map_Default.Map_Searching Searching = new AircraftCarrierAIContext.Map_Default.Map_Searching("Map.Searching", 1);
        [System.NonSerialized]
        internal static readonly Map_Default.Map_Battle Battle = new AircraftCarrierAIContext.Map_Default.Map_Battle("Map.Battle", 2);
        [System.NonSerialized]
        internal static readonly Map_Default.Map_Sunk Sunk = new AircraftCarrierAIContext.Map_Default.Map_Sunk("Map.Sunk", 3);

        [System.NonSerialized]
        private static readonly Map_Default Default = new AircraftCarrierAIContext.Map_Default("Map.Default", -1);

    } // AircraftCarrierAIContext.Map

    /// <summary>
    /// Map_Default overrides only onRadarFindTarget, so every other event still throws in a state
    /// that does not handle it.
    /// </summary>
    internal class Map_Default : AircraftCarrierState
    {

        internal Map_Default(string name, int id) : 
                base(name, id)
        {
        }

        /// <summary>
        /// Default transition: a radar report outside Searching stays in the current state and
        /// runs no action.
        /// </summary>
        protected internal override void onRadarFindTarget(AircraftCarrierAIContext context, FightUnit target)
        {
            return;
        }

        internal class Map_Idle : Map_Default
        {

            internal Map_Idle(string name, int id) : 
                    base(name, id)
            {
            }

            protected internal override void Entry(AircraftCarrierAIContext context)
            {
                AircraftCarrier ctxt = context.Owner;
                ctxt.State = "Idle";

                return;
            }

            protected internal override void onChangeToBattleMode(AircraftCarrierAIContext context)
            {
                // The old state's Exit runs before the swap and the new state's Entry after it, so
                // Entry already sees Searching as the current state.
                context.State.Exit(context);
                context.State = AircraftCarrierAIContext.Map.Searching;
                context.State.Entry(context);

                return;
            }

        } // AircraftCarrierAIContext.Map_Default.Map_Idle

        internal class Map_Searching : Map_Default
        {

            internal Map_Searching(string name, int id) : 
                    base(name, id)
            {
            }

            protected internal override void Entry(AircraftCarrierAIContext context)
            {
                AircraftCarrier ctxt = context.Owner;
                ctxt.State = "Searching";
                // Turning the radars on is what later brings onRadarFindTarget reports back.
                ctxt.turnOnRadar();

                return;
            }

            /// <summary>
            /// The first report wins: the found carrier becomes Target and the battle starts.
            /// </summary>
            protected internal override void onRadarFindTarget(AircraftCarrierAIContext context, FightUnit target)
            {
                AircraftCarrier ctxt = context.Owner;
                context.State.Exit(context);
                // With the state cleared while Target is assigned, any event raised from the
                // setter meets the State getter's exception; the finally still moves to Battle if
                // the setter throws.
                context.ClearState();
                try
                {
                    ctxt.Target = target;
                }
                finally
                {
                    // Once in Battle, further radar reports fall to Map_Default and are ignored.
                    context.State = AircraftCarrierAIContext.Map.Battle;
                    context.State.Entry(context);
                }

                return;
            }

        } // AircraftCarrierAIContext.Map_Default.Map_Searching

        internal class Map_Battle : Map_Default
        {

            internal Map_Battle(string name, int id) : 
                    base(name, id)
            {
            }

            /// <summary>
            /// Switches the crew to battle mode, turns the carrier to its Target and ticks
            /// tickBattle, which moves it closer and sends onDestroied once all crew are down.
            /// </summary>
            protected internal override void Entry(AircraftCarrierAIContext context)
            {
                AircraftCarrier ctxt = context.Owner;
                ctxt.State = "Battle";
                ctxt.changeAllFightUnitToBattleMode();
                // The direction points from this carrier to its target, e.g. a carrier at (-30, 0,
                // 0) facing one at (30, 0, 0) gets (60, 0, 0).
                ctxt.Direction = ctxt.Target.Position - ctxt.Position;
                ctxt.setTickHandler(ctxt.tickBattle);

                return;
            }

            protected internal override void Exit(AircraftCarrierAIContext context)
            {
                AircraftCarrier ctxt = context.Owner;
                // Leaving Battle undoes Entry's tick handler, so tickBattle no longer runs once
                // the carrier has left the battle.
                ctxt.setTickHandler(null);
                ctxt.setMove(false);

                return;
            }

            protected internal override void onDestroied(AircraftCarrierAIContext context)
            {
                // Battle's Exit runs before Sunk's Entry, so tickBattle is detached before sink is
                // called.
                context.State.Exit(context);
                context.State = AircraftCarrierAIContext.Map.Sunk;
                context.State.Entry(context);

                return;
            }

        } // AircraftCarrierAIContext.Map_Default.Map_Battle

        internal class Map_Sunk : Map_Default
        {

            internal Map_Sunk(string name, int id) : 
                    base(name, id)
            {
            }

            /// <summary>
            /// Sunk handles no event: a radar report is ignored and onChangeToBattleMode or
            /// onDestroied throws through Default.
            /// </summary>
            protected internal override void Entry(AircraftCarrierAIContext context)
            {
                AircraftCarrier ctxt = context.Owner;
                ctxt.State = "Sunk";
                ctxt.sink();

                return;
            }

        } // AircraftCarrierAIContext.Map_Default.Map_Sunk

    } // AircraftCarrierAIContext.Map_Default

}
