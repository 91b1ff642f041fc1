/*
 * Builds an in-memory Spine skeleton with four animations and wraps it in `SpineBase` or
 * `SpineOperate`, then advances frames to check what the skeleton's track shows. The tests cover
 * the animation queue (priority order, duplicates, fallback to the last loop, start, end and
 * custom events), speed and pause, release of a wrapper once its skeleton is destroyed, colour,
 * alpha, direction and sort order, child skeletons built from role bundles, and the Lua-facing
 * wrap. `Roles` writes role bundles and attaches a skeleton to each loaded prefab, so children
 * that `SpineOperate` creates from those prefabs can animate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using Assets.Common;
using LuaFramework;
using Spine.Unity;
using SuperSpine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpineTests
    {
        /// <summary>
        /// A skeleton as the runtime would load it: idle (1 s, with a "step" event at 0.5 s),
        /// attack (0.5 s), hit (0.25 s), jump (0.4 s), two slots.
        /// </summary>
        static GameObject Skeleton(GameObject go = null)
        {
            // Durations are in seconds. The asserts treat 60 frames as about one second, so idle
            // lasts about 60 frames and attack about 30.
            var data = new Spine.SkeletonData();
            var idle = new Spine.Animation("idle", 1);
            idle.events.Add(new KeyValuePair<float, string>(0.5f, "step"));
            data.animations.AddRange(new[] { idle, new Spine.Animation("attack", 0.5f), new Spine.Animation("hit", 0.25f), new Spine.Animation("jump", 0.4f) });
            data.slots.AddRange(new[] { "body", "head" });
            // When a loaded role prefab is passed in, the skeleton is added to it instead of to a
            // new "hero" object.
            go = go ?? new GameObject("hero");
            go.AddComponent<SkeletonAnimation>().Initialize(data);
            return go;
        }

        /// <summary>
        /// Reads track 0 only. The tests compare its text to the animation name on screen.
        /// </summary>
        static string Current(GameObject go) { return go.GetComponent<SkeletonAnimation>().state.GetCurrent(0).ToString(); }

        /// <summary>
        /// Role prefabs as the role bundles hold them, given a skeleton once loaded.
        /// </summary>
        static void Roles(params string[] names)
        {
            foreach (var name in names)
            {
                // Each role gets a bundle holding a single empty prefab entry named after the
                // role.
                string path = AssetPathResolver.GetBundleDLCPath() + "role/" + name + ".ab";
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                    zip.CreateEntry(name + ".prefab");
                ResourceManager.Instance.RequestRole(name, null, true);
                // The prefab is fetched back from the bundle that `RequestRole` loaded and given
                // the skeleton, so later copies of it carry animations.
                Skeleton(ResourceManager.Instance.GetBundleInfo("role/" + name + ".ab").bundle.LoadAsset<GameObject>(name));
            }
        }

        [Fact]
        public void QueuePlaysByPriorityFromTheFirstFrameAndFallsBackToTheLastLoop()
        {
            World.Reset();
            Player.Program.BuildScene();
            GameObject go = Skeleton();
            var spine = new SpineBase(go, "hero", Vector3.one, Color.white, false, 0);
            var log = new List<string>();
            spine.StartEvent += n => log.Add("start " + n);
            spine.EndEvent += n => log.Add("end " + n);
            spine.EventsEvent += (n, e) => log.Add(n + " " + e);

            Assert.False(spine.Get_IsPlaying);
            // `PushAnimation` returns false only for a name the skeleton lacks, such as "run". A
            // second "attack" returns true yet does not grow the queue past 2.
            Assert.True(spine.PushAnimation("idle", true, 0, 1));
            Assert.True(spine.PushAnimation("attack", false, 0, 5));
            Assert.True(spine.PushAnimation("attack", false, 0, 5));
            Assert.False(spine.PushAnimation("run", false, 0, 5));
            Assert.Equal(2, spine.GetAnimationCount());
            // Playing starts at the first push: idle is on screen at once, even though attack has
            // the higher priority.
            Assert.True(spine.Get_IsPlaying);

            // Idle lasts 1 s. It is still current at frame 59 and gives way to attack by frame 61.
            EngineHost.Frames(59);
            Assert.Equal("idle", Current(go));
            EngineHost.Frames(2);
            Assert.Equal("attack", Current(go));
            EngineHost.Frames(30);

            // When attack ends, the queue falls back to the last looping animation, idle. The log
            // shows the step event at 0.5 s of idle, before idle ends.
            Assert.Equal("idle", Current(go));
            Assert.Equal(new[] { "start idle", "idle step", "end idle", "start attack", "end attack", "start idle" }, log);

            // `ReplaceAnimation` puts "jump" on screen as the loop. The "hit" pushed after it is
            // still not shown 45 frames later, and nothing plays on track 1.
            spine.ReplaceAnimation("jump", true);
            spine.PushAnimation("hit", false, 0, 5);
            EngineHost.Frames(45);
            Assert.Equal("jump", Current(go));
            Assert.Null(go.GetComponent<SkeletonAnimation>().state.GetCurrent(1));
        }

        static IEnumerable<string> Queue(SpineBase spine)
        {
            // Lists the queue by index. Index 0 is the animation on screen.
            return Enumerable.Range(0, spine.GetAnimationCount()).Select(i => spine.GetAnimationByIndex(i).Name);
        }

        [Fact]
        public void BehindTheAnimationOnScreenThePriorityOrderHoldsAndEqualOnesKeepTheirOrder()
        {
            World.Start();
            var spine = new SpineBase(Skeleton(), "hero", Vector3.one, Color.white, false, 0);
            spine.PushAnimation("attack", false, 0, 9);
            spine.PushAnimation("hit", false, 0, 3);
            spine.PushAnimation("idle", true, 0, 5);
            spine.PushAnimation("jump", false, 0, 3);
            // Attack was pushed first and stays on screen. Behind it, idle (5) comes before hit
            // and jump (both 3), and those two keep their push order.
            Assert.Equal(new[] { "attack", "idle", "hit", "jump" }, Queue(spine));

            spine = new SpineBase(Skeleton(), "hero", Vector3.one, Color.white, false, 0);
            spine.PushAnimation("idle", true, 0, 1);
            spine.PushAnimation("attack", false, 0, 5);
            spine.PushAnimation("jump", false, 0, 3);
            spine.PushAnimation("hit", false, 0, 7);
            // Idle, pushed first, stays at the head. The others are sorted by priority: hit 7,
            // attack 5, jump 3.
            Assert.Equal(new[] { "idle", "hit", "attack", "jump" }, Queue(spine));
        }

        [Fact]
        public void SpeedScalesTheSwapAndPauseStopsTheQueue()
        {
            World.Start();
            GameObject go = Skeleton();
            var spine = new SpineBase(go, "hero", Vector3.one, Color.white, false, 0);
            spine.SetAnimationMultiplicator(2);
            spine.SetAnimationTimeScale(1.5f);
            // The skeleton's `timeScale` is the product of multiplicator and time scale: 2 × 1.5 =
            // 3.
            Assert.Equal(3, go.GetComponent<SkeletonAnimation>().timeScale);
            spine.SetAnimationTimeScale(1);
            spine.PushAnimation("attack", false, 0, 1);
            spine.PushAnimation("hit", false, 0, 1);

            // At speed 2 × 1 the 0.5 s attack takes 0.25 s, about 15 frames, so hit is on screen
            // by frame 16.
            EngineHost.Frames(16);
            Assert.Equal("hit", Current(go));
            spine.SetPauseStatus(true);
            // While paused, hit stays on screen and in the queue for 30 frames.
            EngineHost.Frames(30);
            Assert.Equal("hit", Current(go));
            Assert.Equal(1, spine.GetAnimationCount());
            spine.SetPauseStatus(false);
            // The 0.25 s hit takes about 8 frames at speed 2, so 30 frames empty the queue.
            EngineHost.Frames(30);
            Assert.False(spine.Get_IsPlaying);
            Assert.Equal(0, spine.GetAnimationCount());
        }

        /// <summary>
        /// Kept out of line so that no reference to the wrapper survives in the caller's frame and
        /// the collector can reclaim it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static WeakReference DestroyedWrapper()
        {
            GameObject go = Skeleton();
            var spine = new SpineBase(go, "hero", Vector3.one, Color.white, false, 0);
            spine.PushAnimation("idle", true, 0, 1);
            UnityEngine.Object.Destroy(go);
            return new WeakReference(spine);
        }

        [Fact]
        public void AWrapperIsReleasedOnceItsSkeletonIsDestroyed()
        {
            World.Start();
            WeakReference spine = DestroyedWrapper();
            // The frame lets the pending destroy take effect before the collection runs.
            EngineHost.Frame();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(spine.IsAlive);
        }

        [Fact]
        public void DirectionColourAlphaAndSortApplyToTheSkeleton()
        {
            World.Start();
            GameObject go = Skeleton();
            var spine = new SpineBase(go, "hero", Vector3.one * 2, Color.white, false, 0);
            var slots = go.GetComponent<SkeletonAnimation>().skeleton.Slots;

            spine.SetDirection(true);
            Assert.Equal(180, go.transform.eulerAngles.y, 3);
            spine.RefreshAlpha(1.5f);
            // An alpha above 1 is applied as 1.
            Assert.Equal(1, slots[0].a);
            spine.RefreshAlpha(0.25f);
            spine.SetColor(new Color(1, 0, 0, 1));
            // `SetColor` takes red and green from the colour but keeps the alpha of 0.25 set
            // before it.
            Assert.Equal(new[] { 1f, 0f, 0.25f }, new[] { slots[1].r, slots[1].g, slots[1].a });
            spine.ResetSortValue(7);
            Assert.Equal(7, go.GetComponent<MeshRenderer>().sortingOrder);
            // The scale passed to the constructor is applied to the transform as given.
            Assert.Equal(Vector3.one * 2, go.transform.localScale);
        }

        [Fact]
        public void OperateDrivesChildrenCreatedFromRoleBundles()
        {
            World.Start();
            Roles("hat", "cape");
            GameObject go = Skeleton();
            go.layer = 3;
            // Children come from the role bundles in the dictionary's order, keys 1 then 2.
            var op = SpineOperate.Create(go, "hero", false, 10, new Dictionary<int, string> { { 1, "hat" }, { 2, "cape" } });
            var children = go.transform.Cast<Transform>().ToList();

            Assert.Equal(new[] { "hat", "cape" }, children.Select(c => c.name));
            Assert.All(children, c => Assert.Equal(3, c.gameObject.layer));
            // The parent takes the base sort 10 and each child one more, 11 and 12, so max is 12
            // and min is 10.
            Assert.Equal(12, op.GetMaxSort());
            Assert.Equal(10, op.GetMinSort());
            Assert.True(op.PushAnimation("idle", true, 0, 1));
            op.ResetSortValue(20);
            op.ResetSortLayer("UI");
            Assert.Equal(22, op.GetMaxSort());
            // Resetting to 20 renumbers the same way: parent 20, then children 21 and 22.
            Assert.Equal(new[] { 20, 21, 22 }, go.GetComponentsInChildren<MeshRenderer>().Select(r => r.sortingOrder));
            Assert.All(go.GetComponentsInChildren<MeshRenderer>(), r => Assert.Equal("UI", r.sortingLayerName));
            op.SetDirection(true);
            Assert.All(children, c => Assert.Equal(180, c.eulerAngles.y, 3));

            // Replacing a slot swaps the child in place: two children remain, and `ReplaceSpines`
            // then turns the slot 1 child into a cape too.
            op.ReplaceSingleSpine(2, "cape");
            Assert.Equal(2, go.transform.childCount);
            op.ReplaceSpines(new Dictionary<int, string> { { 1, "cape" } });
            Assert.Equal(new[] { "cape", "cape" }, go.transform.Cast<Transform>().Select(c => c.name));
            Assert.True(op.PushAnimation("attack", false, 0, 5));
            EngineHost.Frames(30);
            // After 30 frames every skeleton, parent and children alike, is 0.5 s into attack, so
            // all were started together.
            Assert.All(go.GetComponentsInChildren<SkeletonAnimation>(), s => Assert.Equal(0.5f, s.state.GetCurrent(0).TrackTime, 3));

            var bare = new SpineBase(new GameObject("blank"), "blank", Vector3.one, Color.white, false, 0);
            bare.ResetSortLayer("UI");
            bare.ResetGameobjectLayer(2);
            // On an object without a skeleton the layer and sort calls run without error, and
            // pushing returns false.
            Assert.False(bare.PushAnimation("idle", true, 0, 1));
        }

        [Fact]
        public void LuaDrivesSpineOperateThroughTheWrap()
        {
            World.Start();
            World.RunLua("Helpers.lua", LuaTests.Helpers);
            // `Try` comes from the helper script. The test relies on it returning the error text
            // of a failing call. `Create` is called without the dictionary, so there are no
            // children and the max sort after `ResetSortValue(7)` is 7.
            World.RunLua("Spine.lua", @"
                function Spine(go)
                    local op = SuperSpine.SpineOperate.Create(go, 'hero', false, 3)
                    op:PushAnimation('idle', true, 0, 1)
                    op:ReplaceAnimation('attack', false)
                    op:SetPauseStatus(true)
                    op:ResetSortValue(7)
                    return op:GetMaxSort(), Try(op.PushAnimation, op, 'idle'), Try(SuperSpine.SpineOperate.New, go)
                end");
            GameObject go = Skeleton();

            object[] r = LuaManager.Instance.CallFunction("Spine", go);
            EngineHost.Frames(60);

            // Lua returns integers as long, hence 7L. The other two values are the wrap's error
            // texts for a call with too few arguments and for the missing constructor.
            Assert.Equal(new object[] { 7L, "no overload for method takes '2' arguments", "invalid arguments to ctor method: SuperSpine.SpineOperate.New" }, r);
            // Attack replaced idle before the pause, so it is still on screen 60 frames later.
            Assert.Equal("attack", Current(go));
            Assert.Equal(7, go.GetComponent<MeshRenderer>().sortingOrder);
        }
    }
}
