/*
 * Base for composite nodes: keeps an ordered child list guarded by locker and, by default, ticks
 * children in order until one succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace BehaviourTree
{
	/// <summary>
    /// 父节点
    /// </summary>
	public abstract class ParentNode : Node
    {
        public ParentNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {
        }
        /// <summary>
        /// Subclasses lock this same object, and the lock is re-entrant, so an override may lock
        /// and then call the base method.
        /// </summary>
        protected readonly object locker = new object();

        protected List<Node> childrenNodes = new List<Node>();

        /// <summary>
        /// A node already in the list is not added twice, but its parent is still set to this node.
        /// </summary>
        public virtual void AddNode(Node node)
        {
            lock(locker)
            { 
                if (!childrenNodes.Contains (node))
                    childrenNodes.Add (node);
                SetParentNode(node, this);
            }
        }

        public virtual void RemoveNode(Node node)
        {
            lock (locker)
            {
                if (childrenNodes.Contains(node))
                    childrenNodes.Remove(node);
                SetParentNode(node, null);
            }
        }

        public override TaskState Update()
        {
            lock (locker)
            {
                for (int i = 0, count = childrenNodes.Count; i < count; i++)
                {
                    Node currNode = childrenNodes[i];


                    TaskState state = currNode.Update();

                    // Inactive, Failure and Running all move on to the next child; the first
                    // Success makes this node report Running. Only a tick with no success,
                    // including an empty list, reports Failure. Example: children Failure,
                    // Success, Running give Running, and the third is not ticked.
                    if (state == TaskState.Inactive)
                    {
						continue;
                    }
                    else if (state == TaskState.Success)
                    {
						return TaskState.Running;
                    }
                }
            }

            return TaskState.Failure;
        }
    }
}
