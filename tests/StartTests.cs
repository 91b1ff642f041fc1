/*
 * Checks the boot sequence and the `Main` object's services. The captured log of `World.Start`
 * must show the init state, the Lua bundle and `Main.lua`'s `UpdateVersion` in order. State
 * changes must exit before entering and reuse one instance per state type, and timers and the game
 * clock advance from `Main`'s update.
 */
using System.Collections.Generic;
using Assets.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRunsUpdateVersionFromTheBundledMainLua()
        {
            // `World.Output` returns what was logged while the action ran, so the asserts check
            // ordering by index.
            string output = World.Output(() => World.Start());

            int init = output.IndexOf("InitState LuaFramework InitStart");
            Assert.True(init >= 0, output);
            Assert.True(output.IndexOf("LuaManager AddBundle lua/lua.ab") > init, output);
            Assert.True(output.IndexOf("Main.lua UpdateVersion") > output.IndexOf("LuaManager DoFile Main.lua"), output);
            Assert.IsType<InitState>(Main.Instance.CurState);
        }

        class StateA : StateMachine
        {
            /// <summary>
            /// Shared by both state classes and static across tests, so the test clears it first.
            /// </summary>
            public static readonly List<string> Log = new List<string>();
            public override void Enter() { Log.Add("A.Enter"); }
            public override void Exit() { Log.Add("A.Exit"); }
        }

        class StateB : StateMachine
        {
            public override void Enter() { StateA.Log.Add("B.Enter"); }
            public override void Exit() { StateA.Log.Add("B.Exit"); }
        }

        [Fact]
        public void ChangeStateExitsTheOldStateFirstAndReusesOneStatePerType()
        {
            Main main = World.Start();
            StateA.Log.Clear();

            main.ChangeState<StateA>();
            StateMachine first = main.CurState;
            main.ChangeState<StateB>();
            main.ChangeState<StateA>();

            // Returning to `StateA` gives back the same instance, and each change exits the old
            // state before entering the new one.
            Assert.Same(first, main.CurState);
            Assert.Equal(new[] { "A.Enter", "A.Exit", "B.Enter", "B.Exit", "A.Enter" }, StateA.Log);
        }

        [Fact]
        public void TimersRunFromMainUpdate()
        {
            World.Start();
            int once = 0, repeated = 0, removed = 0;
            System.Action remove = () => removed++;
            Scheduler.Instance.AddTimer(0.5f, false, () => once++);
            Scheduler.Instance.AddTimer(0.25f, true, () => repeated++);
            Scheduler.Instance.AddTimer(0.25f, true, remove);

            EngineHost.Frames(20);
            // 20 frames is about 0.33 s: the timer being removed has fired once, at 0.25 s.
            Scheduler.Instance.RemoveTimer(remove);
            EngineHost.Frames(46);

            Assert.Equal(1, once);
            // 66 frames in all, about 1.1 s: the 0.25 s timer fires at 0.25, 0.5, 0.75 and 1.0, so
            // 4 times, and the one-shot fires once at 0.5.
            Assert.Equal(4, repeated);
            Assert.Equal(1, removed);
        }

        [Fact]
        public void GameClockAdvancesOnceASecondOfGameTime()
        {
            Main main = World.Start();
            main.SetTime(100);
            main.StartTimeCounter();

            EngineHost.Frames(59);
            Assert.Equal(100, Main.Time);
            EngineHost.Frames(121);
            // 59 frames is just under a second, so the clock is still 100. 180 frames in all is 3
            // s, so it reads 103.
            Assert.Equal(103, Main.Time);
        }
    }
}
