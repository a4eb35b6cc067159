/*
 * A sequence with two lists. Condition nodes are checked first, and the ordinary children are
 * ticked only when that pass yields Success. Both passes run inside the lock in Update, and the
 * virtual pass methods let subclasses reorder each list before it is walked.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace BehaviourTree
{
	/// <summary>
    /// 行为树中的顺序节点
    /// </summary>
	public class SequenceNode : ParentNode
    {
        protected readonly List<ConditionNode> conditionNodes = new List<ConditionNode>();

        public SequenceNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {
        }

        public virtual void AddCondNode(ConditionNode node)
        {
            lock (locker)
            {
                if (!conditionNodes.Contains(node))
                    conditionNodes.Add(node);
                SetParentNode(node, this);
            }
        }

        /// <summary>
        /// Accepts any Node; one that is not a ConditionNode only has its parent cleared.
        /// </summary>
        public virtual void RemoveCondNode(Node node)
        {
            lock (locker)
            {
                ConditionNode condNode = node as ConditionNode;
                if (condNode != null && conditionNodes.Contains(condNode))
                    conditionNodes.Remove(condNode);
                SetParentNode(node, null);
            }
        }

        protected virtual TaskState OnConditionNodesUpdate()
        {
            for (int iCurrIndex = 0, count = conditionNodes.Count; iCurrIndex < count; iCurrIndex++)
            {
                ConditionNode currNode = conditionNodes[iCurrIndex];

                TaskState state = currNode.Update();

                // The first condition that is not Inactive decides the pass: conditions Inactive,
                // Success, Failure give Success, and the third is never ticked. If every condition
                // is Inactive, or the list is empty, the pass reports Running.
                if (state == TaskState.Inactive)
                {
                    continue;
                }
                else
                    return state;
            }


            return TaskState.Running;
        }

        protected virtual TaskState OnChildrenNodesUpdate()
        {
            for (int iCurrIndex = 0, count = childrenNodes.Count; iCurrIndex < count; iCurrIndex++)
            {
                Node currNode = childrenNodes[iCurrIndex];


                TaskState state = currNode.Update();

                // Children keep being ticked while they report Success, Running or Inactive, and a
                // Failure stops the pass at once. Even when every child succeeds, the pass reports
                // Running. Example: Success, Failure, Running returns Failure without ticking the
                // third child.
                if (state == TaskState.Inactive || state == TaskState.Success || state == TaskState.Running)
                {
                    continue;
                }
                else if (state == TaskState.Failure)

                {
                    return TaskState.Failure;
                }
            }

            return TaskState.Running;
        }

        public override TaskState Update()
        {
            lock (locker)
            {
                TaskState state = OnConditionNodesUpdate();

                // Any condition result other than Success is returned as it is.
                if (state == TaskState.Success)
                    state = OnChildrenNodesUpdate();



                return state;
            }


        }
    }
}
