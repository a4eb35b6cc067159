namespace BehaviourTree
{
    /// <summary>
    /// 条件节点的检查函数, given the node's args
    /// </summary>
    public delegate bool ConditionCheckHandler(object args);
}
