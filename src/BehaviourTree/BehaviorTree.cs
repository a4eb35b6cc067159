namespace BehaviourTree
{
    /// <summary>
    /// 行为树: its name, shown in the root's log lines, and the blackboard its nodes share.
    /// </summary>
    public class BehaviorTree
    {
        public BehaviorTree(string name)
        {
            Name = name;
            Blackboard = new Blackboard();
        }

        public string Name { get; private set; }

        public Blackboard Blackboard { get; private set; }
    }
}
