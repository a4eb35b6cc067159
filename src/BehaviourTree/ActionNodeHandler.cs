namespace BehaviourTree
{
    /// <summary>
    /// 动作节点执行的动作
    /// </summary>
    public delegate TaskState ActionNodeHandler();
}
