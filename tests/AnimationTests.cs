/*
 * Drives the UITweenManager helpers and the Tween* components through simulated frames with
 * EngineHost.Frames, then checks positions, scales, colours, text and callbacks at fixed points.
 * Each test calls World.Start first, schedules tweens, advances frames and asserts on the targets.
 * Every timing here fits 60 frames per simulated second, so 30 frames are half a second.
 */
using System.Collections.Generic;
using BRARIRA.Tweens;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class AnimationTests
    {
        /// <summary>
        /// Each call makes a separate GameObject, so tweens running side by side in one test do not
        /// share a transform.
        /// </summary>
        static Transform NewTransform() { return new GameObject("target").transform; }

        [Fact]
        public void TweenManagerScalesMovesAndRotatesOverTime()
        {
            World.Start();
            Transform pop = NewTransform(), move = NewTransform(), spin = NewTransform(), into = NewTransform();
            into.localPosition = new Vector3(5, 0, 0);
            int moved = 0;

            UITweenManager.ShowUIAnimShort(pop, 1.2f, 0.4f);
            UITweenManager.MoveTo(move, new Vector3(0, 10, 0), 0.5f, Ease.Linear, () => moved++);
            UITweenManager.Rotate(spin, 1, 1, true, false);
            // MoveIn puts the target at the given position at once, and by the end of its 0.5 s
            // the target is back at its starting x of 5.
            UITweenManager.MoveIn(into, Vector3.zero, 0.5f);
            Assert.Equal(Vector3.zero, into.localPosition);
            Transform turn = NewTransform();
            UITweenManager.Rotate(turn, new Vector3(0, 0, 270), 1);

            // Twelve frames are 0.2 s of the linear 0.5 s move, so y is 0.2 / 0.5 × 10 = 4.
            EngineHost.Frames(12);
            Assert.Equal(1.2f, pop.localScale.x, 2);
            Assert.Equal(4, move.localPosition.y, 1);
            // At 30 frames in total, the turn to z 270 goes the shorter way, minus 90 degrees.
            // Halfway through its second it is at minus 45, which reads as 315.
            EngineHost.Frames(18);
            Assert.Equal(180, spin.localEulerAngles.z, 0);
            Assert.Equal(315, turn.localEulerAngles.z, 0);
            Assert.Equal(new Vector3(10, 10, 10) / 10, pop.localScale);
            Assert.Equal(1, moved);
            Assert.Equal(5, into.localPosition.x, 3);
        }

        [Fact]
        public void TweenManagerFadesTwinklesTypesAndCallsBack()
        {
            World.Start();
            var fade = new GameObject("fade").AddComponent<Image>();
            var twinkle = new GameObject("twinkle").AddComponent<Image>();
            var text = new GameObject("text").AddComponent<Text>();
            var calls = new List<string>();

            UITweenManager.FadeIn(fade, 0.5f, false, true, true);
            UITweenManager.ImageTwinkle(twinkle, 1f);
            // PrintText reveals 11 characters over 1.1 s, which is 10 per second, so after 0.5 s
            // the text is "hello".
            UITweenManager.PrintText(text, "hello world", 1.1f);
            UITweenManager.DoAlpha(twinkle, 0, 1, 2f, () => calls.Add("alpha"));
            UITweenManager.ShowUIAnimChange(NewTransform(), Vector3.zero, Vector3.one, 0.5f, () => calls.Add("change"));

            // After 30 frames only the 0.5 s ShowUIAnimChange has finished. DoAlpha takes 2 s, so
            // its callback comes in the further 91 frames, after "change".
            EngineHost.Frames(30);
            Assert.Equal(0, fade.color.a, 3);
            Assert.False(fade.enabled);
            Assert.Equal("hello", text.text);
            Assert.Equal(new[] { "change" }, calls);
            EngineHost.Frames(91);
            Assert.Equal("hello world", text.text);
            Assert.Equal(new[] { "change", "alpha" }, calls);
        }

        [Fact]
        public void TweenComponentsPlayOnStartOrOnEnableFromTheirOriginal()
        {
            World.Start();
            var scale = new GameObject("scale").AddComponent<TweenScale>();
            scale.TweenWhen = EPlayWhen.OnStart;
            scale.End = Vector3.one * 2;
            scale.Original = Vector3.one;
            bool done = false;
            scale.OnCompleted = () => done = true;

            var go = new GameObject("alpha");
            go.SetActive(false);
            var alpha = go.AddComponent<TweenGroupAlpha>();
            alpha.TweenWhen = EPlayWhen.OnEnable;
            alpha.IsLoop = true;
            alpha.Duration = 0.5f;

            // 1.5 is halfway between Original 1 and End 2. The OnStart tween begins with the
            // object's first frame.
            EngineHost.Frames(31);
            Assert.Equal(1.5f, scale.transform.localScale.x, 2);
            // Enabling starts the OnEnable tween at once from alpha 0. It reaches 1 after its 0.5
            // s, and because it loops it reads 0.5 a quarter second later.
            go.SetActive(true);
            Assert.Equal(0, go.GetComponent<CanvasGroup>().alpha);
            EngineHost.Frames(30);
            Assert.Equal(1, go.GetComponent<CanvasGroup>().alpha, 2);
            EngineHost.Frames(15);
            Assert.Equal(0.5f, go.GetComponent<CanvasGroup>().alpha, 2);
            EngineHost.Frames(30);
            Assert.True(done);
            Assert.Equal(2, scale.transform.localScale.x, 3);

            // Disabling puts the alpha back to its original. The next enable tweens from the new
            // Original: after a quarter second, half of 0.5 s, the alpha is 0.2 + 0.5 × (1 − 0.2)
            // = 0.6.
            go.SetActive(false);
            EngineHost.Frames(5);
            Assert.Equal(0, go.GetComponent<CanvasGroup>().alpha);
            alpha.Original = 0.2f;
            go.SetActive(true);
            EngineHost.Frames(15);
            Assert.Equal(0.6f, go.GetComponent<CanvasGroup>().alpha, 2);
        }

        [Fact]
        public void OffsetAndColorTweensAndTheDelayQueue()
        {
            World.Start();
            var go = new GameObject("panel", typeof(RectTransform));
            go.SetActive(false);
            var offset = go.AddComponent<TweenPositionOffset>();
            offset.Offset = new Vector3(0, 100, 0);
            var color = go.AddComponent<TweenColor>();
            go.AddComponent<Image>();
            color.End = Color.black;
#pragma warning disable CS0618
            var queue = go.AddComponent<TweenQueenDelayTimer>();
#pragma warning restore CS0618
            queue.TweenType = EPlayWhen.OnStart;
            queue.Tweens = new TweenBase[] { offset, color };
            // Delays pair with Tweens by index, so the offset starts at once and the colour one
            // second later. After 61 frames the image is still white, and 30 frames on it is about
            // halfway to black.
            queue.Delays = new[] { 0f, 1f };
            go.SetActive(true);

            EngineHost.Frames(61);
            Assert.Equal(100, ((RectTransform)go.transform).anchoredPosition.y, 3);
            Assert.Equal(Color.white, go.GetComponent<Image>().color);
            EngineHost.Frames(30);
            Assert.Equal(0.5f, go.GetComponent<Image>().color.r, 2);
        }
    }
}
