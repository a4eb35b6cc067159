namespace BehaviourTree
{
    /// <summary>
    /// 条件节点
    /// </summary>
    public class ConditionNode : Node
    {
        /// <summary>
        /// 条件检查函数
        /// </summary>
        public ConditionCheckHandler CheckFunc;
        /// <summary>
        /// Passed unchanged to CheckFunc on every check.
        /// </summary>
        public object args;

        /// <summary>
        /// 节点条件检查        
        /// </summary>
        public ConditionNode(BehaviorTree behaviorTree, ConditionCheckHandler checkFunc, object args)
            : base(behaviorTree)
        {
            CheckFunc = checkFunc;
            this.args = args;
        }

        /// <summary>
        /// 通过条件检查函数检查条件是否满足
        /// </summary>
        /// <returns></returns>
        public bool Check()
        {
            // CheckFunc must be non-null, because the constructor stores it exactly as given.
            return CheckFunc(args);
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        public override TaskState Update()
        {
            // A node with no tree reports Failure without calling CheckFunc.
            if (this.BehaviorTree == null)  // Condition Node is reuseable, so they have no parent
            {
                return TaskState.Failure;
            }

            return Check() ? TaskState.Success : TaskState.Failure;
        }
    }
}
