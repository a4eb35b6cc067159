namespace BehaviourTree
{
    /// <summary>
    /// 动作节点
    /// </summary>
    public class ActionNode : Node
    {
        public ActionNode(BehaviorTree bt) : base(bt) { }

        /// <summary>
        /// 动作执行
        /// </summary>
        public ActionNodeHandler Action;

        /// <summary>
        /// 默认调用Action执行Task
        /// </summary>
        /// <returns></returns>
        public override TaskState Update()
        {
            // With no Action assigned, the node reports Success at once rather than failing.
            if (Action != null)
            {
                return Action();
            }
            else
            {
                return TaskState.Success;   // just return success if no action
            }
        }
    }
}
