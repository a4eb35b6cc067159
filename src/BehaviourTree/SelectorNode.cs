/*
 * Ticks children in order and stops at the first one that does not report Failure, returning its
 * state; Inactive also stops the scan. An empty list, or a list where every child fails, gives
 * Failure.
 */
namespace BehaviourTree
{
	/// <summary>
	/// 行为树中的选择节点,同一时刻只有一个处于Running状态
	/// </summary>
	public class SelectorNode : ParentNode
    {
        public SelectorNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {
        }

        public override TaskState Update()
        {
            lock (locker)
            {
                for (int iCurrIndex = 0, count = childrenNodes.Count; iCurrIndex < count; iCurrIndex++)
                {
                    Node currNode = childrenNodes[iCurrIndex];

                    TaskState state = currNode.Update();

                    // Example: children Failure, Running, Success return Running, and the third
                    // child is not ticked.
                    if (state == TaskState.Failure)
                    {
                        continue;
                    }
                    else
                        return state;
                }
                return TaskState.Failure;
            }

        }
    }
}
