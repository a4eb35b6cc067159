/*
 * Runs its next node at intervals measured by a stopwatch: the watch starts on the first tick,
 * stops while the node is paused, and restarts each time NextNode runs.
 */
using System.Diagnostics;


namespace BehaviourTree
{
	public class WaitNode : Node
	{
		System.Diagnostics.Stopwatch stopwatch;

		public WaitNode(BehaviorTree behaviorTree) : base(behaviorTree)
		{
		}

		Node nextNode;
		public Node NextNode
		{
			get
			{
				return nextNode;
			}

			set
			{
				if (nextNode != value)
				{
					nextNode = value;
					SetParentNode(nextNode, this);
				}
			}
		}

		float waitTime;
		public float WaitTime
		{
			get
			{
				return waitTime;
			}

			set
			{
				waitTime = value;
			}
		}

		protected override void OnStart ()
		{
			base.OnStart ();

			if (stopwatch == null)
				stopwatch = new Stopwatch ();
			stopwatch.Start ();
		}

		/// <summary>
		/// Pause and resume use the stopwatch created in OnStart, so the node must have been ticked
		/// once before its pause state changes.
		/// </summary>
		protected override void OnPasue ()
		{
			base.OnPasue ();

			stopwatch.Stop ();
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			stopwatch.Start ();
		}

		float ElaspedSeconds
		{
			get
			{
				return stopwatch.ElapsedMilliseconds/ 1000f;
			}
		}

		protected override TaskState OnUpdate()
		{
			// The test is strictly greater: with WaitTime 2, 2000 ms still reports Running, while
			// 2500 ms (2.5 s) runs NextNode, which must be set. The restart makes NextNode run
			// again roughly every WaitTime seconds.
			if ( ElaspedSeconds> WaitTime)
			{
				stopwatch.Stop();
				stopwatch.Reset();
				stopwatch.Start();
				return NextNode.Update ();
			}
			else
				return TaskState.Running;
		}
	}

}
