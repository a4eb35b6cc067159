/*
 * A five-state machine on statemap FSMContext that sequences an Aircraft's sorties through Idle,
 * BattleIdle, BattleFlyToTarget, BattleCircleAround and BattleBackToPosition. Each public event
 * stores its name, dispatches to the current state and clears the name; an event the state does
 * not handle reaches Default and throws TransitionUndefinedException. Idle leaves only on
 * onChangeToBattleMode. The battle states form a cycle: onFindUnit moves to FlyToTarget,
 * onArrivedTarget to CircleAround, onBulletUseOut to BackToPosition, and onCompleteFlyBack back to
 * BattleIdle. Each battle state's Entry labels the owner and installs one of its tick methods, and
 * its Exit removes it.
 */
using System;
using statemap;


public sealed class AircraftAIContext : statemap.FSMContext
{
	/// <summary>
	/// Starts in Map.Idle. Idle has no Entry, so EnterStartState leaves the owner's State label
	/// untouched.
	/// </summary>
	public AircraftAIContext(Aircraft owner) : 
			base((statemap.State) AircraftAIContext.Map.Idle)
	{
        _owner = owner;
	}

    public AircraftState State
    {
		get
		{
		    // Throws instead of returning null, so handlers can call context.State without checks.
		    if (state_ == null)
		    {
		        throw(new statemap.StateUndefinedException());
		    }
		
			return ((AircraftState) state_);
		}
        set
        {
            SetState(value);
        }
    }

	// This is a specialization of class Map.
	public new abstract class AircraftState : statemap.State
	{
		#region Construction and Destruction
	
		internal AircraftState(String name, int id) :
				base(name, id)
		{
		}
	
		#endregion

        protected internal virtual void Entry(AircraftAIContext context)
        {
        }

        protected internal virtual void Exit(AircraftAIContext context)
        {
        }


		

		protected internal virtual void onArrivedTarget(AircraftAIContext context)
		{
			Default(context);
		}

		protected internal virtual void onBulletUseOut(AircraftAIContext context)
		{
			Default(context);
		}

		protected internal virtual void onChangeToBattleMode(AircraftAIContext context)
		{
			Default(context);
		}

		protected internal virtual void onCompleteFlyBack(AircraftAIContext context)
		{
			Default(context);
		}

		protected internal virtual void onFindUnit(AircraftAIContext context, FightUnit fightUnit)
		{
			Default(context);
		}

		/// <summary>
		/// For example, onArrivedTarget while in BattleIdle, or onChangeToBattleMode after leaving
		/// Idle, ends here and throws with the state name and the stored transition name.
		/// </summary>
		protected internal virtual void Default(AircraftAIContext context)
		{
			throw (new statemap.TransitionUndefinedException(
				"State: " +
				context.State.Name +
				", Transition: " +
				context.GetTransition()));
		}
	}


    /// <summary>
    /// Not serialized. Every state reaches the Aircraft through this property because the state
    /// objects themselves are shared.
    /// </summary>
    [NonSerialized]
    private Aircraft _owner;
    public Aircraft Owner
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
    }

    public void onArrivedTarget()
    {
        // transition_ holds the event name only during the dispatch, for the Default error
        // message.
        transition_ = "onArrivedTarget";
		State.onArrivedTarget(this);
        transition_ = string.Empty;
        return;
    }    
    // onBulletUseOut ------------------------------------------------
    
    public void onBulletUseOut()
    {
        transition_ = "onBulletUseOut";
    	State.onBulletUseOut(this);
        transition_ = string.Empty;
        return;
    }    
    // onChangeToBattleMode ------------------------------------------------
    
    public void onChangeToBattleMode()
    {
        transition_ = "onChangeToBattleMode";
    	State.onChangeToBattleMode(this);
        transition_ = string.Empty;
        return;
    }    
    // onCompleteFlyBack ------------------------------------------------
    
    public void onCompleteFlyBack()
    {
        transition_ = "onCompleteFlyBack";
    	State.onCompleteFlyBack(this);
        transition_ = string.Empty;
        return;
    }    
    // onFindUnit ------------------------------------------------
    
    public void onFindUnit(FightUnit fightUnit)
    {
        transition_ = "onFindUnit";
    	State.onFindUnit(this,fightUnit);
        transition_ = string.Empty;
        return;
    }    

	// This is a specialization of class Map.
	internal abstract class Map
	{
		#region Construction and Destruction
	
		protected Map()
		{
		}
	
		#endregion

		#region Instances
	
		/// <summary>
		/// One static instance per state, ids 0 to 4, shared by every AircraftAIContext;
		/// per-aircraft data must stay on the owner.
		/// </summary>
		[NonSerialized]
		internal static readonly Map_Default.Map_Idle Idle =
		    new Map_Default.Map_Idle("Map.Idle", 0);
		[NonSerialized]
		internal static readonly Map_Default.Map_BattleIdle BattleIdle =
		    new Map_Default.Map_BattleIdle("Map.BattleIdle", 1);
		[NonSerialized]
		internal static readonly Map_Default.Map_BattleFlyToTarget BattleFlyToTarget =
		    new Map_Default.Map_BattleFlyToTarget("Map.BattleFlyToTarget", 2);
		[NonSerialized]
		internal static readonly Map_Default.Map_BattleCircleAround BattleCircleAround =
		    new Map_Default.Map_BattleCircleAround("Map.BattleCircleAround", 3);
		[NonSerialized]
		internal static readonly Map_Default.Map_BattleBackToPosition BattleBackToPosition =
		    new Map_Default.Map_BattleBackToPosition("Map.BattleBackToPosition", 4);
	
		#endregion

		#region Members
	
		[NonSerialized]
		private static readonly Map_Default Default =
		    new Map_Default("Map.Default", -1);
	
		#endregion
	}

	// This is a specialization of class Map.
	internal class Map_Default : AircraftState
	{
		#region Construction and Destruction
	
		internal Map_Default(String name, int id) :
				base(name, id)
		{
		}
	
		#endregion



		// Idle ------------------------------------------------
        internal class Map_Idle : Map_Default
        {
            internal Map_Idle(String name, int id) :
                    base(name, id)
            {
            }

            /// <summary>
            /// Idle has no Exit override, so this Exit does nothing and BattleIdle's Entry installs
            /// the first tick handler.
            /// </summary>
            protected internal override void onChangeToBattleMode(AircraftAIContext context)
            {
                // Idle.onChangeToBattleMode
                context.State.Exit(context);
                context.State = Map.BattleIdle;                                
                context.State.Entry(context);
                return;
            }
        }
        // BattleIdle ------------------------------------------------
        internal class Map_BattleIdle : Map_Default
        {
            internal Map_BattleIdle(String name, int id) :
                    base(name, id)
            {
            }

            /// <summary>
            /// tickBattleIdle raises onFindUnit only when the factory returns a unit, so this state
            /// can last any number of ticks.
            /// </summary>
            protected internal override void Entry(AircraftAIContext context)
            {
                Aircraft owner = context.Owner;

                //战斗 --- 进入空闲状态
                owner.State = "BattleIdle";
                owner.setTickHandler(owner.tickBattleIdle);
            }

            /// <summary>
            /// Every Exit clears the tick handler before the next Entry sets its own; reversing the
            /// order would wipe the new handler.
            /// </summary>
            protected internal override void Exit(AircraftAIContext context)
            {
                Aircraft owner = context.Owner;
                owner.setTickHandler(null);
            }


            protected internal override void onFindUnit(AircraftAIContext context, FightUnit fightUnit)
            {
                Aircraft owner = context.Owner;

                // BattleIdle.onFindUnit

                context.State.Exit(context);
                // Exit runs on the old state, then ClearState. The finally block ensures the
                // context still ends in BattleFlyToTarget and runs its Entry if assigning Target
                // throws.
                context.ClearState();
                try
                {
                    owner.Target = fightUnit;
                }
                finally
                {
                    context.State = Map.BattleFlyToTarget;
                    context.State.Entry(context);
                }
                return;
            }
        }
        // BattleFlyToTarget ------------------------------------------------
        internal class Map_BattleFlyToTarget : Map_Default
        {
            internal Map_BattleFlyToTarget(String name, int id) :
                    base(name, id)
            {
            }

            /// <summary>
            /// Entry starts the tween toward Target, so Target must already be set, as the
            /// preceding onFindUnit does.
            /// </summary>
            protected internal override void Entry(AircraftAIContext context)
            {
                Aircraft owner = context.Owner;

                //轨迹飞向目标
                owner.State = "BattleFlyToTarget";
                owner.setTickHandler(owner.tickBattleFlyToTarget);

                owner.flyToTarget();
            }

            protected internal override void Exit(AircraftAIContext context)
            {
                Aircraft owner = context.Owner;
                owner.setTickHandler(null);
            }
            /// <summary>
            /// Raised after tickBattleFlyToTarget's distance check succeeds and the tween has been
            /// stopped.
            /// </summary>
            protected internal override void onArrivedTarget(AircraftAIContext context)
            {
                context.State.Exit(context);
                context.State = Map.BattleCircleAround;
                context.State.Entry(context);
                return;
            }
        }
        // BattleCircleAround ------------------------------------------------
        internal class Map_BattleCircleAround : Map_Default
        {
            internal Map_BattleCircleAround(String name, int id) :
                    base(name, id)
            {
            }

            /// <summary>
            /// tickBattleCircleAround counts shots and raises onBulletUseOut when the magazine is
            /// empty.
            /// </summary>
            protected internal override void Entry(AircraftAIContext context)
            {
                Aircraft owner = context.Owner;

                //周围绕飞- 攻击敌人
                owner.State = "BattleCircleAround";
                owner.setTickHandler(owner.tickBattleCircleAround);
            }

            protected internal override void Exit(AircraftAIContext context)
            {
                Aircraft owner = context.Owner;
                owner.setTickHandler(null);
            }

            protected internal override void onBulletUseOut(AircraftAIContext context)
            {
                context.State.Exit(context);
                context.State = Map.BattleBackToPosition;
                context.State.Entry(context);
                return;
            }
        }
        // BattleBackToPosition ------------------------------------------------
        internal class Map_BattleBackToPosition : Map_Default
        {
            internal Map_BattleBackToPosition(String name, int id) :
                    base(name, id)
            {
            }

            /// <summary>
            /// Entry launches the return tween, whose completion callback raises onCompleteFlyBack,
            /// the only event this state handles.
            /// </summary>
            protected internal override void Entry(AircraftAIContext context)
            {
                Aircraft owner = context.Owner;

                //返回 到母舰上
                owner.State = "BattleBackToPosition";
                owner.setTickHandler(owner.tickBackToPosition);
                owner.flyBack();
            }

            protected internal override void Exit(AircraftAIContext context)
            {
                Aircraft owner = context.Owner;
                owner.setTickHandler(null);
            }

            /// <summary>
            /// Returns to BattleIdle, whose Entry installs the search tick again; the owner has
            /// already refilled its bullets.
            /// </summary>
            protected internal override void onCompleteFlyBack(AircraftAIContext context)
            {
                context.State.Exit(context);
                context.State = Map.BattleIdle;
                context.State.Entry(context);
                return;
            }
        }

	}
}
