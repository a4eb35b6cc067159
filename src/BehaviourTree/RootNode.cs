/*
 * Top of a tree: forwards each tick to one designated node and writes to the console, with the
 * tree name, when it starts and whenever a tick finishes.
 */
using System;


namespace BehaviourTree
{
	/// <summary>
	/// 根节点
	/// </summary>
	public class RootNode : Node
    {
        public RootNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {
        }

        private Node directeNode;

        /// <summary>
        /// 指定的节点
        /// </summary>
        public Node DirecteNode
        {
            get
            {
                return directeNode;
            }
            set
            {
                if(directeNode !=value)
                {
                    directeNode = value;
                    // The parent link is set only when a different node is assigned.
                    SetParentNode(directeNode, this);
                }
            }
        }


		protected override TaskState OnUpdate()
		{
            // A root with no node reports Success, so Node.Update calls OnEnd and logs Ended on
            // every tick.
            if (directeNode == null)
                return TaskState.Success;

            return directeNode.Update();
		}


		protected override void OnStart()
		{
			// Set here because base.OnStart is not called; without it, Started would be logged on
			// every tick.
			isStart = true;
			Console.WriteLine(string.Format("BT:{0}, Started", BehaviorTree.Name));
		}

		protected override void OnEnd()
		{
			base.OnEnd();
			Console.WriteLine(string.Format("BT:{0}, Ended", BehaviorTree.Name));
		}
	}
}
