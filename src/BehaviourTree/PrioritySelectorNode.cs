/*
 * A selector whose children are tried in ascending Priority order. Adding a child or changing a
 * child's priority only raises a flag, and the list is sorted once, under the lock, on the next
 * Update before the selector logic runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace BehaviourTree
{
	/// <summary>
	/// 优先级 选择节点
	/// </summary>
	public class PrioritySelectorNode : SelectorNode
    {
        public PrioritySelectorNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {
        }

        private bool needToReSort;
        private void Sort()
        {
            if (needToReSort == false)
                return;

            needToReSort = false;

            // Ascending by Priority, so smaller values are tried first: priorities 5, 1, 3 become
            // 1, 3, 5. List.Sort is not stable, so children with equal priority may swap places.
            childrenNodes.Sort((a, b) => a.Priority >= b.Priority? (a.Priority <= b.Priority ? 0 : 1) :-1);
        }

        public override void AddNode(Node node)
        {
            lock (locker)
            {
                if (!childrenNodes.Contains (node))
                    childrenNodes.Add (node);

                SetParentNode(node, this);

                needToReSort = true;
                // Removing the handler before adding it keeps a single subscription when the same
                // node is added again.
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

        private void node_PriorityChangedEvent(Node obj)
        {
            needToReSort = true;
        }

        public override TaskState Update()
        {
            lock (locker)
            {
                Sort();
                return base.Update();
            }
        }
    }
}
