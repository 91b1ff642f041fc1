/*
 * Checks the C#–Lua bridge from both sides: C# calls into Lua module functions, values are
 * converted on the way, Lua builds and controls tweens through DoTweenPathLuaUtil, and a test
 * panel passes typed values to Lua. The Helpers script, which the other test classes load too,
 * reads back the last call a module recorded. Each assertion therefore compares what C# sent with
 * what Lua received. Lua integers come back as long and floats as double.
 */
using System;
using System.Linq;
using DG.Tweening;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LuaTests
    {
        /// <summary>
        /// Last expects the module table to hold a calls list whose entries have a name and an args
        /// table with a count n; unpacking up to n keeps nil arguments. Try returns pcall's second
        /// value, which is the error message when f fails.
        /// </summary>
        internal const string Helpers = @"
            function Last(module)
                local calls = _G[module].calls
                local last = calls[#calls]
                if not last then return nil end
                return last.name, table.unpack(last.args, 1, last.args.n)
            end
            function Boom() error('boom from Lua') end
            function Fields(v, c, e) return v.x, v.y, v.z, c.r, c.a, e end
            function Try(f, ...) local ok, err = pcall(f, ...) return err end";

        static object[] Call(string func, params object[] args)
        {
            return LuaManager.Instance.CallFunction(func, args);
        }

        [Fact]
        public void ScriptCallsReachTheLuaTablesWithTheirArguments()
        {
            World.Start();
            World.RunLua("Helpers.lua", Helpers);
            var buffer = new ByteBuffer(new byte[] { 1, 2 });

            // A non-ASCII string and a ByteBuffer reach Lua unchanged.
            Util.CallMethod("TcpNetwork", "DispatchMsg", "麻将", buffer);
            Assert.Equal(new object[] { "DispatchMsg", "麻将", buffer }, Call("Last", "TcpNetwork"));
            MonoSingleton<TcpNetWorkManager>.Instance.CallMethod("OnRequireError", 3, 2);
            Assert.Equal(new object[] { "OnRequireError", 3L, 2L }, Call("Last", "TcpNetwork"));
            MonoSingleton<GCloudManager>.Instance.CallMethod("OnJoinRoom", 1, "room", 5);
            Assert.Equal(new object[] { "OnJoinRoom", 1L, "room", 5L }, Call("Last", "VoiceManager"));

            // A Lua error reaches C# as a LuaException carrying the Lua message, while a missing
            // function is only logged and gives null.
            var e = Assert.Throws<LuaException>(() => Call("Boom"));
            Assert.Contains("boom from Lua", e.Message);
            string output = World.Output(() => Assert.Null(Util.CallMethod("HttpNetwork", "NoSuchFunction")));
            Assert.Contains("no Lua function HttpNetwork.NoSuchFunction", output);
        }

        [Fact]
        public void BridgeTurnsVectorsColoursAndEnumsIntoLuaValuesAndChecksArgumentCounts()
        {
            World.Start();
            World.RunLua("Helpers.lua", Helpers);

            // Vector3 and Color arrive as tables with x, y, z and r, a fields holding doubles. The
            // LoopType enum arrives as its integer value, 1 for Yoyo.
            object[] r = Call("Fields", new Vector3(1, 2, 3), new Color(0.5f, 0, 0, 0.25f), LoopType.Yoyo);
            Assert.Equal(new object[] { 1.0, 2.0, 3.0, 0.5, 0.25, 1L }, r);

            // Each call gives one argument to a function that needs more, and the messages tell
            // apart an overload count mismatch, a method and a constructor.
            Assert.Equal("no overload for method takes '1' arguments", Call("Try", LuaFunctionOf("DoTweenPathLuaUtil.SetEase"), 1)[0]);
            Assert.Equal("invalid arguments to method: DoTweenPathLuaUtil.DOPath", Call("Try", LuaFunctionOf("DoTweenPathLuaUtil.DOPath"), 1)[0]);
            Assert.Equal("invalid arguments to ctor method: DoTweenPathLuaUtil.New", Call("Try", LuaFunctionOf("DoTweenPathLuaUtil.New"), 1)[0]);
        }

        static LuaFunction LuaFunctionOf(string path)
        {
            // For example, load turns "return DoTweenPathLuaUtil.SetEase" into a chunk, and
            // calling that chunk yields the function value itself.
            return (LuaFunction)((LuaFunction)Call("load", "return " + path)[0]).Call()[0];
        }

        [Fact]
        public void PathTweenFromLuaMovesAlongItsWaypointsAndCallsBack()
        {
            World.Start();
            // The path takes 2 s through two waypoints with ease 1, linear. The waypoint callback
            // receives each index reached, starting with 0.
            World.RunLua("Path.lua", @"
                waypoints = {}
                function Move(t)
                    tween = DoTweenPathLuaUtil.DOPath(t, { { x = 1, y = 0, z = 0 }, { x = 1, y = 1, z = 0 } }, 2, 0, 1)
                    DoTweenPathLuaUtil.SetEase(tween, 1)
                    DoTweenPathLuaUtil.OnWaypointChanged(tween, function(i) table.insert(waypoints, i) end)
                    DoTweenPathLuaUtil.OnComplete(tween, function() done = true end)
                end
                function State() return done, table.concat(waypoints, ',') end
                function Points() return #DoTweenPathLuaUtil.PathLerp({ { x = 0, y = 0, z = 0 }, { x = 1, y = 0, z = 0 }, { x = 2, y = 1, z = 0 } }) end");
            var t = new GameObject("mover").transform;

            Call("Move", t);
            // One second into two, the mover is at the first waypoint and done is still nil.
            EngineHost.Frames(60);
            Assert.Equal(new Vector3(1, 0, 0), t.position);
            Assert.Equal(new object[] { null, "0,1" }, Call("State"));
            EngineHost.Frames(61);

            Assert.Equal(new Vector3(1, 1, 0), t.position);
            Assert.Equal(new object[] { true, "0,1,2" }, Call("State"));
            // PathLerp is expected to turn three control points into 21.
            Assert.Equal(21L, Call("Points")[0]);
        }

        [Fact]
        public void LuaControlsTweensAndTheirSettings()
        {
            World.Start();
            World.RunLua("Control.lua", @"
                function Start(t, image)
                    move = DoTweenPathLuaUtil.DOMove(t, { x = 6, y = 0, z = 0 }, 1)
                    DoTweenPathLuaUtil.SetEaseTweener(move, 1)
                    DoTweenPathLuaUtil.SetDelay(move, 0.5)
                    scale = DoTweenPathLuaUtil.DoScale(t, 3, 3, 3, 1)
                    DoTweenPathLuaUtil.SetEaseTweener(scale, 1)
                    DoTweenPathLuaUtil.SetLoop(scale, 2, 1)
                    DoTweenPathLuaUtil.SetAutoKill(scale, false)
                    color = DoTweenPathLuaUtil.DoColor(image, 0, 0, 0, 1, 1)
                end
                function Pause(t) DoTweenPathLuaUtil.DOPause(t) end
                function Restart(t) DoTweenPathLuaUtil.DORestart(t) end
                function Back(t) DoTweenPathLuaUtil.DOPlayBackwards(t) end
                function Kill() DoTweenPathLuaUtil.Kill(move, false) return DoTweenPathLuaUtil.IsActive(move) end");
            var t = new GameObject("target").transform;
            var image = new GameObject("image").AddComponent<Image>();

            // The move waits 0.5 s and then runs 1 s to x 6, so at 60 frames it has moved for 0.5
            // s and sits at 3. The scale and colour tweens take 1 s and have ended.
            Call("Start", t, image);
            EngineHost.Frames(60);
            Assert.Equal(3, t.position.x, 3);
            Assert.Equal(3, t.localScale.x, 3);
            Assert.Equal(Color.black, image.color);

            Call("Pause", t);
            EngineHost.Frames(30);
            Assert.Equal(3, t.position.x, 3);
            // Restart makes the move wait out its delay again, so x stays 0, while the scale is
            // halfway from 1 back to 3.
            Call("Restart", t);
            EngineHost.Frames(30);
            Assert.Equal(0, t.position.x, 3);
            Assert.Equal(2, t.localScale.x, 3);
            // Playing backwards for a quarter second takes 0.5 off a scale that changes by 2 per
            // second: 2 − 0.5 = 1.5.
            Call("Back", t);
            EngineHost.Frames(15);
            Assert.Equal(1.5f, t.localScale.x, 3);
            // Killing without completing leaves the move inactive and the target where it stands.
            Assert.Equal(new object[] { false }, Call("Kill"));
            EngineHost.Frames(60);
            Assert.Equal(0, t.position.x, 3);
        }

        static void Click(float x, float y, string typed = null)
        {
            // Click takes y measured from the top, while mousePosition counts from the bottom. The
            // button is held for one frame, and any typed text is fed on a second frame.
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
            Input.SetMouseButton(0, true);
            EngineHost.Frame();
            Input.SetMouseButton(0, false);
            if (typed == null)
                return;
            Input.inputString = typed;
            EngineHost.Frame();
        }

        [Fact]
        public void MahjongPanelCallsItsLuaFunctionsWithTheTypedValues()
        {
            World.Start();
            World.RunLua("Helpers.lua", Helpers);
            new GameObject("panel").AddComponent<StartPaiTest>();
            EngineHost.Frame();
            Assert.Equal(new object[] { "StartTest" }, Call("Last", "MjTest"));

            // With nothing typed yet, the parse fails: EngineHost catches one FormatException and
            // Lua gets no new call.
            Click(20, 420);
            Assert.Single(EngineHost.exceptions.OfType<FormatException>());
            Assert.Equal(new object[] { "StartTest" }, Call("Last", "MjTest"));
            Click(20, 220);
            Assert.Equal(new object[] { "SetBanker", 101L, 1L, 1L }, Call("Last", "MjTest"));

            // Each typed value goes in after the click just before it, and the two later clicks
            // pass all three values on to Lua.
            Click(510, 20, "102");
            Click(510, 60, "3");
            Click(510, 100, "7");
            Click(20, 420);
            Assert.Equal(new object[] { "MoPai", 102L, 3L, 7L }, Call("Last", "MjTest"));
            Click(260, 320);
            Assert.Equal(new object[] { "DaPai", 102L, 3L, 7L, 7L }, Call("Last", "MjTest"));
        }
    }
}
