/*
 * A three-state machine on the statemap FSMContext that drives an AirDefenseArtillery through
 * Idle, BattleIdle and BattleFightTarget. The owner calls the public event methods. Each one
 * records its name in transition_, dispatches to the current state's virtual handler and then
 * clears the name. An event the state does not override falls through to Default, which throws
 * TransitionUndefinedException naming the state and the event. Each transition runs the old
 * state's Exit, installs the new shared state and runs its Entry, and those Entry and Exit methods
 * set the owner's State label and swap its tick handler.
 */
using System;
using statemap;


public sealed class AirDefenseArtilleryAIContext : statemap.FSMContext
{
	/// <summary>
	/// The context starts in Map.Idle, but nothing runs until EnterStartState calls its Entry,
	/// which the owner does right after construction.
	/// </summary>
	public AirDefenseArtilleryAIContext(AirDefenseArtillery owner) : 
			base((statemap.State) AirDefenseArtilleryAIContext.Map.Idle)
	{
        _owner = owner;
	}

    public AirDefenseArtilleryState State
    {
		get
		{
		    // Throws instead of returning null, so handlers can use context.State without a null
		    // check.
		    if (state_ == null)
		    {
		        throw(new statemap.StateUndefinedException());
		    }
		
			return ((AirDefenseArtilleryState) state_);
		}
        set
        {
            SetState(value);
        }
    }

	// This is a specialization of class Map.
	public new abstract class AirDefenseArtilleryState : statemap.State
	{
		#region Construction and Destruction
	
		internal AirDefenseArtilleryState(String name, int id) :
				base(name, id)
		{
		}
	
		#endregion

        protected internal virtual void Entry(AirDefenseArtilleryAIContext context)
        {
        }

        protected internal virtual void Exit(AirDefenseArtilleryAIContext context)
        {
        }


        
		protected internal virtual void onChangeToBattleMode(AirDefenseArtilleryAIContext context)
		{
			Default(context);
		}

		protected internal virtual void onFindUnit(AirDefenseArtilleryAIContext context, FightUnit fightUnit)
		{
			Default(context);
		}

		protected internal virtual void onTargetDestroied(AirDefenseArtilleryAIContext context)
		{
			Default(context);
		}

		/// <summary>
		/// Reached by any event the current state does not override, for example onTargetDestroied
		/// in Idle or onChangeToBattleMode in BattleIdle. GetTransition supplies the name the event
		/// method stored.
		/// </summary>
		protected internal virtual void Default(AirDefenseArtilleryAIContext context)
		{
			throw (new statemap.TransitionUndefinedException(
				"State: " +
				context.State.Name +
				", Transition: " +
				context.GetTransition()));
		}
	}


    /// <summary>
    /// Excluded from serialization; this is the unit whose State label, Target and tick handler the
    /// states change.
    /// </summary>
    [NonSerialized]
    private AirDefenseArtillery _owner;
    public AirDefenseArtillery Owner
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

    public void onChangeToBattleMode()
    {
        // The name is held only for the duration of the dispatch so that Default can put it in its
        // exception.
        transition_ = "onChangeToBattleMode";
		State.onChangeToBattleMode(this);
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
    // onTargetDestroied ------------------------------------------------
    
    public void onTargetDestroied()
    {
        transition_ = "onTargetDestroied";
    	State.onTargetDestroied(this);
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
		/// Each state is one static instance (ids 0, 1, 2) shared by every context, so states keep
		/// no per-unit data; everything per unit lives on the owner reached through the context.
		/// </summary>
		[NonSerialized]
		internal static readonly Map_Default.Map_Idle Idle =
		    new Map_Default.Map_Idle("Map.Idle", 0);
		[NonSerialized]
		internal static readonly Map_Default.Map_BattleIdle BattleIdle =
		    new Map_Default.Map_BattleIdle("Map.BattleIdle", 1);
		[NonSerialized]
		internal static readonly Map_Default.Map_BattleFightTarget BattleFightTarget =
		    new Map_Default.Map_BattleFightTarget("Map.BattleFightTarget", 2);
	
		#endregion

		#region Members
	
		[NonSerialized]
		private static readonly Map_Default Default =
		    new Map_Default("Map.Default", -1);
	
		#endregion
	}

	// This is a specialization of class Map.
	internal class Map_Default : AirDefenseArtilleryState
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
            /// Only sets the label; Idle has no Exit and no tick handler, so the unit stays inert
            /// until switched to battle mode.
            /// </summary>
            protected internal override void Entry(AirDefenseArtilleryAIContext context)
		    {
                AirDefenseArtillery owner = context.Owner;


                //进入 对象空闲 状态

                owner.State = "Idle";

            }

            /// <summary>
            /// This is the only way out of Idle. Calling switchToBattleMode again from a battle
            /// state reaches Default and throws.
            /// </summary>
            protected internal override void onChangeToBattleMode(AirDefenseArtilleryAIContext context)
            {
                // Idle.onChangeToBattleMode
                //改到 战斗空闲模式
                context.State.Exit(context);
                context.State = Map.BattleIdle;                                
                context.State.Entry(context);
                return;
            }
        }
		internal class Map_BattleIdle : Map_Default
		{			
            internal Map_BattleIdle(String name, int id) :
                    base(name, id)
            {
            }

			/// <summary>
			/// Installing tickBattleIdle makes the owner search for a target on every fixed step
			/// while this state lasts.
			/// </summary>
			protected internal override void Entry(AirDefenseArtilleryAIContext context)
            {
                AirDefenseArtillery owner = context.Owner;

                //战斗 --- 进入空闲状态
                owner.State = "BattleIdle";
                owner.setTickHandler(owner.tickBattleIdle);

            }

            /// <summary>
            /// Exit clears the handler before the next Entry installs its own. If Entry ran first,
            /// its new handler would be wiped here.
            /// </summary>
            protected internal override void Exit(AirDefenseArtilleryAIContext context)
            {
                AirDefenseArtillery owner = context.Owner;
                owner.setTickHandler(null);

            }


            /// <summary>
            /// fightUnit may be null when the search found nothing. It is stored anyway, and the
            /// fight state's first tick turns it back into onTargetDestroied.
            /// </summary>
            protected internal override void onFindUnit(AirDefenseArtilleryAIContext context, FightUnit fightUnit)
			{
                AirDefenseArtillery owner = context.Owner;
                // BattleIdle.onFindUnit

                context.State.Exit(context);
                // Exit runs on the old state before it is cleared. The finally block ensures the
                // context ends in BattleFightTarget with its Entry run, even if assigning Target
                // throws.
                context.ClearState();
                try
                {
                    owner.Target = fightUnit;
                }
                finally
                {
                    context.State = Map.BattleFightTarget;
                    context.State.Entry(context);
                }
				return;
			}
		}

		internal class Map_BattleFightTarget : Map_Default
		{
            internal Map_BattleFightTarget(String name, int id) :
                    base(name, id)
            {
            }

			/// <summary>
			/// Installs tickBattleFightTarget, which checks the target first and then counts down
			/// the shot interval.
			/// </summary>
			protected internal override void Entry(AirDefenseArtilleryAIContext context)
			{
				AirDefenseArtillery owner = context.Owner;

				//进入攻击状态
				owner.State = "BattleFightTarget";
                owner.setTickHandler(owner.tickBattleFightTarget);
			}

		    protected internal override void Exit(AirDefenseArtilleryAIContext context)
            {
                AirDefenseArtillery owner = context.Owner;
                owner.setTickHandler(null);
            }

        	/// <summary>
        	/// Mirrors BattleIdle.onFindUnit. Target is cleared so the idle search starts from
        	/// nothing, and the finally block always lands in BattleIdle.
        	/// </summary>
        	protected internal override void onTargetDestroied(AirDefenseArtilleryAIContext context)
			{
				AirDefenseArtillery owner = context.Owner;
                // BattleFightTarget.onTargetDestroied
                context.State.Exit(context);
                context.ClearState();
                try
                {
                    owner.Target = null;
                }
                finally
                {
                    context.State = Map.BattleIdle;
                    context.State.Entry(context);
                }
                return;
			}

        
        }

	}
}
