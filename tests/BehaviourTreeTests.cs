/*
 * Builds small behaviour trees from action, condition, selector, sequence, interrupt, toggle and
 * wait nodes. It checks the TaskState each Update returns, the order children ran in, and
 * blackboard contents. The action helper makes an ActionNode that logs its name and returns a
 * fixed state, so a test can read both the result and which children were visited. Wait nodes
 * count real time, so the tests drive them with Thread.Sleep and sleep well past each wait time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BehaviourTree;
using BehaviourTree.ExtensionNodes;
using Xunit;

public class BehaviourTreeTests
{
    /// <summary>
    /// Priority defaults to 0. The priority nodes run lower values first, as
    /// PriorityNodesReorderAfterAPriorityChange shows.
    /// </summary>
    static ActionNode action(BehaviorTree bt, TaskState state, List<string> log, string name, int priority = 0)
    {
        return new ActionNode(bt) { Priority = priority, Action = () => { log.Add(name); return state; } };
    }

    [Fact]
    public void GuardTreeAttacksPausesItsPatrolThenWaitsAndEnds()
    {
        BehaviorTree bt = new BehaviorTree("Guard");
        RootNode root = new RootNode(bt);
        PrioritySelectorNode selector = new PrioritySelectorNode(bt);
        root.DirecteNode = selector;
        SequenceNode attack = new SequenceNode(bt) { Priority = 1 };
        // The condition gets "enemy" as its argument and passes while that blackboard value is
        // non-null. Storing null later closes the attack branch.
        attack.AddCondNode(new ConditionNode(bt, key => bt.Blackboard.GetData((string)key) != null, "enemy"));
        // Counts attacks on the blackboard. GetData<int> reads a missing key as 0, so the first
        // hit stores 1.
        attack.AddNode(new ActionNode(bt) { Action = () => { bt.Blackboard.AddData("hits", 1 + bt.Blackboard.GetData<int>("hits")); return TaskState.Success; } });
        InterruptNode patrol = new InterruptNode(bt) { Priority = 2, NextNode = new ExtRefreshPatrolMoveDirectionActionNode(bt) };
        // The toggle targets the patrol interrupt, so running the attack branch pauses the patrol.
        attack.AddNode(new ToggleNode(bt) { InterruptNode = patrol });
        // Priority 3 puts the wait after attack (1) and patrol (2) until it is lowered.
        WaitNode wait = new WaitNode(bt) { Priority = 3, WaitTime = 0.05f, NextNode = new ActionNode(bt) };
        selector.AddNode(attack);
        selector.AddNode(patrol);
        selector.AddNode(wait);

        TextWriter stdout = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        List<TaskState> states = new List<TaskState>();
        try
        {
            states.Add(root.Update());              // no enemy: the patrol runs
            bt.Blackboard.AddData("enemy", "orc");
            states.Add(root.Update());              // one hit, and the toggle pauses the patrol
            bt.Blackboard.AddData("enemy", null);
            states.Add(root.Update());              // the paused patrol holds the tree
            // Priority 0 puts the wait ahead of attack and patrol, so the priority selector tries
            // it first.
            wait.Priority = 0;
            states.Add(root.Update());              // the wait goes first now
            // 120 ms is well past the 0.05 s wait.
            Thread.Sleep(120);
            states.Add(root.Update());              // its action succeeds, and so does the tree
        }
        finally
        {
            Console.SetOut(stdout);
        }

        Assert.Equal(new[] { TaskState.Running, TaskState.Running, TaskState.Inactive, TaskState.Running, TaskState.Success }, states);
        // The counter shows the attack ran once, the refresh node behind the patrol set its flag,
        // and the patrol is still paused at the end.
        Assert.Equal((1, true, true), (bt.Blackboard.GetData<int>("hits"), bt.Blackboard.GetData<bool>("isRefreshMoveDirection"), patrol.IsPaused));
        // Start and end are each printed once; the trailing empty piece comes from the final
        // newline.
        Assert.Equal(new[] { "BT:Guard, Started", "BT:Guard, Ended", "" }, output.ToString().Split(Environment.NewLine));
    }

    [Fact]
    public void SelectorTakesTheFirstChildNotFailingAndSequenceRunsChildrenUntilOneFails()
    {
        BehaviorTree bt = new BehaviorTree("t");
        List<string> log = new List<string>();
        SelectorNode selector = new SelectorNode(bt);
        // A selector whose only child fails fails too.
        selector.AddNode(action(bt, TaskState.Failure, log, "fail"));
        Assert.Equal(TaskState.Failure, selector.Update());
        selector.AddNode(action(bt, TaskState.Running, log, "run"));
        selector.AddNode(action(bt, TaskState.Success, log, "succeed"));
        // With more children the selector stops at the first that does not fail, Running here, so
        // "succeed" never runs. "fail" appears twice because both Updates ran it.
        Assert.Equal(TaskState.Running, selector.Update());
        Assert.Equal(new[] { "fail", "fail", "run" }, log);

        log.Clear();
        SequenceNode sequence = new SequenceNode(bt);
        sequence.AddNode(action(bt, TaskState.Success, log, "a"));
        Assert.Equal(TaskState.Running, sequence.Update());      // no condition: children wait
        bool open = false;
        // A closed condition fails the sequence before any child runs, so the log stays empty.
        sequence.AddCondNode(new ConditionNode(bt, args => open, null));
        Assert.Equal(TaskState.Failure, sequence.Update());
        Assert.Empty(log);
        open = true;
        sequence.AddNode(action(bt, TaskState.Failure, log, "b"));
        sequence.AddNode(action(bt, TaskState.Success, log, "c"));
        // Children run in order and stop at the first failure: a, then b, and c never runs.
        Assert.Equal(TaskState.Failure, sequence.Update());
        Assert.Equal(new[] { "a", "b" }, log);
    }

    [Fact]
    public void PriorityNodesReorderAfterAPriorityChange()
    {
        BehaviorTree bt = new BehaviorTree("t");
        List<string> log = new List<string>();
        PrioritySelectorNode selector = new PrioritySelectorNode(bt);
        ActionNode later = action(bt, TaskState.Success, log, "later", 2);
        selector.AddNode(later);
        selector.AddNode(action(bt, TaskState.Success, log, "first", 1));
        // "first" (priority 1) runs ahead of "later" (2). Each Update stops at its first success,
        // so the log gets one name per Update.
        selector.Update();
        later.Priority = 0;
        // After "later" drops to 0, the selector runs it first.
        selector.Update();
        Assert.Equal(new[] { "first", "later" }, log);

        PrioritySequenceNode sequence = new PrioritySequenceNode(bt);
        sequence.AddCondNode(new ConditionNode(bt, args => false, null) { Priority = 1 });
        ConditionNode open = new ConditionNode(bt, args => true, null) { Priority = 2 };
        sequence.AddCondNode(open);
        Assert.Equal(TaskState.Failure, sequence.Update());
        open.Priority = 0;
        // Only the order of the two conditions changed between these Updates, yet the result goes
        // from Failure to Running, so the condition order decides the outcome.
        Assert.Equal(TaskState.Running, sequence.Update());
    }

    [Fact]
    public void PausedWaitStopsItsClockAndRestartsItAfterFiring()
    {
        BehaviorTree bt = new BehaviorTree("t");
        List<string> log = new List<string>();
        WaitNode wait = new WaitNode(bt) { WaitTime = 0.15f, NextNode = action(bt, TaskState.Success, log, "done") };
        Assert.Equal(TaskState.Running, wait.Update());
        // While paused, Update returns Inactive and the 250 ms slept does not count toward the
        // 0.15 s wait.
        wait.IsPaused = true;
        Thread.Sleep(250);
        Assert.Equal(TaskState.Inactive, wait.Update());
        wait.IsPaused = false;
        // Resumed, it is still Running. After 200 ms more the 0.15 s has passed, so the next
        // Update fires the action once and returns Success.
        Assert.Equal(TaskState.Running, wait.Update());
        Thread.Sleep(200);
        Assert.Equal(TaskState.Success, wait.Update());
        Assert.Equal(TaskState.Running, wait.Update());          // the clock starts again
        Assert.Equal(new[] { "done" }, log);
    }

    [Fact]
    public void BlackboardAddAgainReplacesAndAMissingKeyReadsAsDefault()
    {
        BehaviorTree bt = new BehaviorTree("t");
        ExtRefreshPatrolMoveDirectionActionNode refresh = new ExtRefreshPatrolMoveDirectionActionNode(bt);
        // Before any write the flag reads as null, or as 0 through the typed getter.
        Assert.Null(refresh.GetBBData("isRefreshMoveDirection"));
        Assert.Equal(0, refresh.GetBBData<int>("isRefreshMoveDirection"));
        refresh.Update();
        bt.Blackboard.AddData("isRefreshMoveDirection", false);
        // Each Update sets the flag to true. This second run overwrites the false just stored,
        // showing that adding an existing key replaces its value.
        refresh.Update();
        Assert.True(refresh.GetBBData<bool>("isRefreshMoveDirection"));
        // A typed read whose type does not match the stored bool gives null here rather than
        // throwing.
        Assert.Null(refresh.GetBBData<string>("isRefreshMoveDirection"));
    }
}
