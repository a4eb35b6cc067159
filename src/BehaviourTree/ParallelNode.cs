/*
 * Ticks every child in list order on each call, ignores their results and reports Running, so it
 * never finishes by itself.
 */
namespace BehaviourTree
{
	public class ParallelNode : ParentNode
	{
		public ParallelNode(BehaviorTree behaviorTree) : base(behaviorTree)
		{
		}

		public override TaskState Update()
		{
			lock (locker)
			{
				for (int i = 0, count = childrenNodes.Count; i < count; i++)
				{
					Node node = childrenNodes[i];

					node.Update();
				}

				return TaskState.Running;
			}
		}
	}
}
