/*
 * A sequence that keeps its condition nodes and its child nodes each in ascending Priority order.
 * Each list has its own dirty flag and priority handler, so a priority change re-sorts only the
 * list that node was added to. Sorting is deferred to the matching pass of SequenceNode.Update,
 * which runs under the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace BehaviourTree
{
	/// <summary>
	/// 带优先级的顺序节点
	/// </summary>
	public class PrioritySequenceNode : SequenceNode
    {
        public PrioritySequenceNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {
        }


        bool condNodeNeedToReSort;
        private void CondNodeSort()
        {
            if (condNodeNeedToReSort == false)
                return;

            condNodeNeedToReSort = false;

            // Same ascending order as the children: priorities 2, 0, 1 become 0, 1, 2, so the
            // condition with the smallest value is checked first.
            conditionNodes.Sort((a, b) => a.Priority >= b.Priority? (a.Priority <= b.Priority ? 0 : 1) :-1);
        }

        bool childrenNodeNeedToReSort;
        private void ChildrenNodeSort()
        {
            if (childrenNodeNeedToReSort == false)
                return;

            childrenNodeNeedToReSort = false;

            childrenNodes.Sort ((a, b) => a.Priority >= b.Priority ? (a.Priority <= b.Priority ? 0 : 1) : -1);
        }

        public override void AddCondNode(ConditionNode node)
        {
            lock (locker)
            {
                // The base method locks the same object again, which the re-entrant lock allows,
                // and it also skips duplicates.
                base.AddCondNode(node);

                condNodeNeedToReSort = true;

                // Unsubscribing before subscribing leaves a single handler from this sequence even
                // if the node is added twice.
                node.PriorityChangedEvent -= condNode_PriorityChangedEvent;
                node.PriorityChangedEvent += condNode_PriorityChangedEvent;
            }
        }

        public override void RemoveCondNode(Node node)
        {
            lock (locker)
            {
                base.RemoveCondNode(node);

                // The handler is removed even if the node was not a condition here; removing a
                // handler that is not attached does nothing.
                node.PriorityChangedEvent -= condNode_PriorityChangedEvent;
            }
        }


        /// <summary>
        /// Repeats ParentNode.AddNode instead of calling it, so the dirty flag and the priority
        /// subscription can be added.
        /// </summary>
        public override void AddNode(Node node)
        {
            lock (locker)
            {
                if (!childrenNodes.Contains(node))
                    childrenNodes.Add(node);

                SetParentNode(node, this);


                childrenNodeNeedToReSort = true;

                node.PriorityChangedEvent -= node_PriorityChangedEvent;
                node.PriorityChangedEvent += node_PriorityChangedEvent;
            }
        }

        public override void RemoveNode(Node node)
        {
            lock (locker)
            {
                if (childrenNodes.Contains(node))
                    childrenNodes.Remove(node);
                SetParentNode(node, null);

                node.PriorityChangedEvent -= node_PriorityChangedEvent;
            }
        }

        private void condNode_PriorityChangedEvent(Node obj)
        {
            condNodeNeedToReSort = true;
        }


        private void node_PriorityChangedEvent(Node obj)
        {
            childrenNodeNeedToReSort = true;
        }

        protected override TaskState OnConditionNodesUpdate()
        {
            CondNodeSort();
            return base.OnConditionNodesUpdate();
        }

        protected override TaskState OnChildrenNodesUpdate()
        {
            ChildrenNodeSort();
            return base.OnChildrenNodesUpdate();
        }

    }
}
