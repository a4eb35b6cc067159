/*
 * Forwards each tick to NextNode, and its Switcher doubles as its pause state: while switched on,
 * Node.Update returns Inactive without reaching OnUpdate.
 */
namespace BehaviourTree
{
	public class InterruptNode : Node
	{
		public InterruptNode (BehaviorTree behaviorTree) : base (behaviorTree)
		{
		}

		bool switcher;
		public bool Switcher
		{
			get
			{
				return switcher;
			}
			set
			{
				if (switcher != value)
				{
					switcher = value;

					IsPaused = switcher;
				}
			}
		}

		Node nextNode;

		public Node NextNode
		{
			get {
				return nextNode;
			}

			set {
				nextNode = value;
			}
		}

		public void Toggle()
		{
			Switcher = !Switcher;
		}

		protected override TaskState OnUpdate ()
		{
			// With no next node the tick counts as Success, so Node.Update calls OnEnd.
			if (nextNode != null)
				return nextNode.Update ();
			return TaskState.Success;
		}
	}
}
