/*
 * Base of every tree node, holding the owning tree, parent, priority and pause state. The static
 * Update runs the per-tick lifecycle: OnStart while the node is not yet started, then OnUpdate,
 * then OnEnd when the result is Success or Failure. Subclasses override the protected hooks, while
 * composite nodes override the virtual Update and so bypass that lifecycle. Pause and priority
 * raise their hook or event only when the value actually changes.
 */
using System;


namespace BehaviourTree
{
	/// <summary>
	/// 行为树的节点
	/// </summary>
	public abstract class Node
    {
        public Node(BehaviorTree behaviorTree)
        {
            this.behaviorTree = behaviorTree;
        }

        private BehaviorTree behaviorTree;

        private Node parentNode;

        protected bool isStart;

        protected bool isPasued;

        private int priority;
        public event Action<Node> PriorityChangedEvent;

        /// <summary>
        /// Null nodes, nodes without a tree and paused nodes report Inactive without running any
        /// hook. OnStart runs while isStart is false, so an override that skips base.OnStart must
        /// set isStart itself or OnStart repeats every tick.
        /// </summary>
        public static TaskState Update(Node node)
        {
            if (node == null || node.behaviorTree == null || node.isPasued == true)
                return TaskState.Inactive;
            if (node.isStart == false)
            {
                node.OnStart();
            }

            TaskState state = node.OnUpdate();

            // Running and Inactive leave the node mid-task; OnEnd does not clear isStart, so a
            // finished node is not started again.
            if (state == TaskState.Failure || state == TaskState.Success)
            {
                node.OnEnd();
            }

            return state;
        }

        protected static void SetParentNode(Node node, Node parent)
        {
            node.parentNode = parent;
        }

        /// <summary>
        /// 所属的行为树
        /// </summary>
        public BehaviorTree BehaviorTree
        {
            get
            {
                return behaviorTree;
            }
           
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public Node ParanNode
        {
			get
			{
				return parentNode;
			}
		}

		/// <summary>
		/// 优先级
		/// </summary>
		public int Priority
        {
            get
            {
                return priority;
            }
            // Priority-ordered parents listen to PriorityChangedEvent to mark their lists for
            // re-sorting; assigning the same value raises nothing.
            set
            {
                if (priority != value)
                {
                    priority = value;

                    if (PriorityChangedEvent != null)
                    {
                        PriorityChangedEvent(this);
                    }
                }
            }
        }

        /// <summary>
        /// 是否暂停
        /// </summary>
        public bool IsPaused
        {
            get
            {
                return isPasued;
            }
            set
            {
                if (isPasued != value)
                {
                    isPasued = value;
                    if (isPasued)
                        OnPasue();
                    else
                        OnResume();
                }
            }
        }

        protected virtual void OnStart()
        {
            isStart = true;
        }

		protected virtual void OnEnd()
		{
		}


		protected virtual void OnPasue()
		{
		}

		protected virtual void OnResume()
        {
		}

		/// <summary>
		/// Unless overridden, a node never finishes: it reports Running, or Inactive while paused.
		/// </summary>
		protected virtual TaskState OnUpdate()
		{
			if (IsPaused == true)
			{
				return TaskState.Inactive;
			}
			else
			{
				return TaskState.Running;
			}
		}

		/// <summary>
		/// 每帧执行
		/// </summary>
		public virtual TaskState Update()
        {
            return Node.Update(this);
        }

        /// <summary>
        /// The blackboard helpers assume the node was built with a tree; they do not pass through
        /// the null check in Update.
        /// </summary>
        public object GetBBData(string name)
        {
            return behaviorTree.Blackboard.GetData(name);
        }

        public T GetBBData<T>(string name)
        {
            return behaviorTree.Blackboard.GetData<T>(name);
        }

        public void AddBBData(string name, object value)
        {
            behaviorTree.Blackboard.AddData(name, value);
        }
    }
}
