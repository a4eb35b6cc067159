/*
 * Each tick flips the Switcher of the assigned interrupt node, pausing or resuming it, and reports
 * Success; with no node assigned it still succeeds.
 */
namespace BehaviourTree
{
	/// <summary>
	/// 切换某个中断节点
	/// </summary>
	public class ToggleNode : Node
	{
		public ToggleNode(BehaviorTree behaviorTree) : base(behaviorTree)
		{
		}


		InterruptNode interruptNode;

		public InterruptNode InterruptNode
		{
			get
			{
				return interruptNode;
			}

			set
			{
				interruptNode = value;
			}
		}

		protected override TaskState OnUpdate()
		{
			if (interruptNode != null)
				interruptNode.Toggle();
			return TaskState.Success;
		}
	}
}
