/*
 * Two behaviour tree nodes: an action node that stores true under the blackboard key
 * "isRefreshMoveDirection" through AddBBData and then reports Running, and a sequence node whose
 * condition-node step is overridden.
 */
using System;
using BehaviourTree;

namespace BehaviourTree.ExtensionNodes
{
	/// <summary>
	/// 刷新巡逻移动方向
	/// </summary>
	public class ExtRefreshPatrolMoveDirectionActionNode: ActionNode {
		public ExtRefreshPatrolMoveDirectionActionNode(BehaviorTree behaviorTree): base(behaviorTree)
		{
			Action = ()=> {
				AddBBData("isRefreshMoveDirection", true);
				return TaskState.Running;
			};
		}
	}

	/// <summary>
	/// 等待完成的顺序节点
	/// </summary>
	public class WaitCompleteActionNode: SequenceNode {
		public WaitCompleteActionNode(BehaviorTree behaviorTree) : base(behaviorTree) {

		}

		protected override TaskState OnConditionNodesUpdate()
		{
			// Reports Success without evaluating any condition node.
			return TaskState.Success;
		}

		public override TaskState Update()
		{
			return base.Update();
		}
	}
}
