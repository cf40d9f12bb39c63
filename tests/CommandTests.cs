/*
 * Exercises the command queue, in which a sequence invoker runs commands one at a time. For each
 * command it calls PreExecute and Execute, keeps polling GetExecuteState until it reports
 * completed, then calls AfterExecuted and moves to the next. The Step double writes each hook into
 * a shared log under a lock and exposes a volatile done flag that the test flips to finish a step.
 * The test reads the log while the invoker advances on its own timing. A move command is then
 * checked end to end over a loopback TCP pair, with MessageReader feeding in the replies that
 * settle its state.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using static TestGame;

public class CommandTests
{
    class Step : ICommand
    {
        public readonly List<string> log;
        public readonly string name;
        /// <summary>
        /// Volatile so a write from the test thread is seen by the invoker's polling of
        /// GetExecuteState without taking the lock.
        /// </summary>
        public volatile bool done;

        public Step(List<string> log, string name)
        {
            this.log = log;
            this.name = name;
        }

        public override void PreExecute() { lock (log) log.Add("pre " + name); }
        public override void Execute() { lock (log) log.Add("execute " + name); }
        public override void AfterExecuted() { lock (log) log.Add("after " + name); }
        /// <summary>
        /// Stays running until the test sets done, which is what holds the invoker on this step.
        /// </summary>
        public override ExecuteState GetExecuteState() { return done ? ExecuteState.completed : ExecuteState.running; }
    }

    [Fact]
    public void TheDemoRunsItsDelayCommandsOneAfterAnother()
    {
        Reset();
        string output = Capture(() =>
        {
            new GameObject("Robot").AddComponent<DemoRoboCore>();
            Engine.Frame();
            // Real-time wait long enough for all four of the demo's delay commands to finish; a
            // shorter wait leaves later lines unprinted, so IndexOf yields -1.
            Thread.Sleep(10600);
        });

        // Builds the twelve expected lines, three for each of Hello1 to Hello4, and maps each to
        // its position in the output; the list is sorted only if no command's lines overlapped
        // another's.
        var order = new[] { "Hello1", "Hello2", "Hello3", "Hello4" }
            .SelectMany(name => new[] { "PreExecute " + name, "Execute " + name, "Execute completed " + name })
            .Select(line => output.IndexOf(line)).ToList();
        Assert.DoesNotContain(-1, order);
        Assert.Equal(order.OrderBy(i => i), order);
        Assert.Contains(MessageSender.Instance.commandMap.Values, command => command.GetMessage() == "Hello4");
    }

    [Fact]
    public void TheInvokerWaitsForEachCommandInTurnAndStopEndsTheSequence()
    {
        var log = new List<string>();
        var steps = new[] { new Step(log, "a"), new Step(log, "b"), new Step(log, "c") };
        var invoker = new SequenceCommandInvoker();
        foreach (var step in steps)
        {
            invoker.Append(step);
        }
        invoker.Start();
        // The short wait shows the invoker does not move past a step whose state is still running.
        Thread.Sleep(300);
        Assert.Equal(new[] { "pre a", "execute a" }, log);

        steps[0].done = true;
        // Five entries are after a, then pre b and execute b.
        Assert.True(Eventually(() => log.Count == 5));
        Assert.Equal(new[] { "pre a", "execute a", "after a", "pre b", "execute b" }, log);
        Assert.Same(steps[1], invoker.CurrentCommand);

        // After Stop, finishing b must add nothing: no after b and no c, so the count stays at
        // five.
        invoker.Stop();
        steps[1].done = true;
        Thread.Sleep(300);
        Assert.Equal(5, log.Count);

        var afterNull = new SequenceCommandInvoker();
        // A null entry must be passed over rather than end the run, so d still reaches
        // AfterExecuted.
        afterNull.Append(null);
        afterNull.Append(new Step(log, "d") { done = true });
        afterNull.Start();
        Assert.True(Eventually(() => log.Contains("after d")));
    }

    [Fact]
    public void AMoveCommandSendsItsTargetAndEndsOnTheCompleteReply()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        using var robot = new TcpClient();
        robot.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        using var game = listener.AcceptTcpClient();
        using var received = new StreamReader(game.GetStream());
        // Bounds each ReadLine so a missing message fails the test instead of hanging it.
        game.ReceiveTimeout = 5000;
        MessageSender.Instance.Bind(robot.Client);
        try
        {
            // German formatting would write 3.5 as 3,5, so the expected MOVECODE,3.5,4 shows the
            // target is sent independent of the thread culture.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            var move = new MoveToPositionCommand(3.5f, 4);
            var invoker = new SequenceCommandInvoker();
            invoker.Append(new DelayDebugCommand("Quick1", 0.2f));
            invoker.Append(new DelayDebugCommand("Quick2", 0.2f));
            invoker.Append(move);
            invoker.Start();
            Assert.Equal(new[] { "Quick1", "Quick2", "MOVECODE,3.5,4" }, new[] { received.ReadLine(), received.ReadLine(), received.ReadLine() });
            Assert.True(Eventually(() => move.GetExecuteState() == ExecuteState.running));
            Assert.Contains(MessageSender.Instance.commandMap.Values, command => command == move);

            // An unrelated reply must leave the move running; only MOVE_CODE_COMPLETE ends it.
            MessageReader.Instance.ReadMessage("STATUS,busy");
            Thread.Sleep(200);
            Assert.Equal(ExecuteState.running, move.GetExecuteState());
            MessageReader.Instance.ReadMessage("MOVE_CODE_COMPLETE");
            Assert.Equal(ExecuteState.completed, move.GetExecuteState());
        }
        finally
        {
            // Restored in finally so later tests get the default culture and an unbound sender
            // even when an assertion fails.
            CultureInfo.DefaultThreadCurrentCulture = null;
            MessageSender.Instance.Bind(null);
            listener.Stop();
        }
    }
}
