/*
 * Lists a node's run states; Inactive is 0, the default.
 */
namespace BehaviourTree
{
    /// <summary>
    /// 节点的执行状态
    /// </summary>
    public enum TaskState
    {
        Inactive,
        Running,
        Success,
        Failure,
    }
}
