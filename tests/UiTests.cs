/*
 * Exercises the UI widgets and the config table through their event handlers and the frame loop.
 * `UIButton` is checked for its click sound, cooldown, grey state and hover and press callbacks.
 * `UIToggleButton` is checked for flipping on a click or a drag past half its slide,
 * `UISelectableButton` for its fade and text tween, and `AutoRotateAngle` for turning in steps.
 * `ConfigBase` must keep the first row of a duplicate key. `Pointer` and `Child` build the event
 * data and the child components the widgets need.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Config;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UiTests
    {
        static PointerEventData Pointer(bool dragging = false)
        {
            return new PointerEventData(EventSystem.current) { dragging = dragging };
        }

        static T Child<T>(Component parent, string name) where T : Component
        {
            var go = new GameObject(name);
            // False keeps the child's local transform as created, rather than preserving its world
            // position.
            go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        [Fact]
        public void ButtonClickPlaysItsSoundAndCoolsDown()
        {
            World.Start();
            var button = new GameObject("button").AddComponent<UIButton>();
            button.CDTimer = 1;

            button.OnPointerClick(Pointer());
            Assert.Single((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)));
            // With `CDTimer` 1, the click makes the button ignore raycasts for about a second:
            // still off at frame 59, back on by frame 61.
            Assert.False(button.image.raycastTarget);
            EngineHost.Frames(59);
            Assert.False(button.image.raycastTarget);
            EngineHost.Frames(2);
            Assert.True(button.image.raycastTarget);

            int clicks = 0;
            button.onClick.AddListener(() => clicks++);
            button.OnSubmit(Pointer());
            // `OnSubmit` does not invoke `onClick` listeners.
            Assert.Equal(0, clicks);
        }

        [Fact]
        public void ButtonStateGreysImagesAndTextsAndReportsPointer()
        {
            World.Start();
            var go = new GameObject("button");
            go.AddComponent<Image>().color = Color.red;
            var text = Child<Text>(go.transform, "label");
            text.color = Color.white;
            var outline = text.gameObject.AddComponent<Outline>();
            outline.effectColor = Color.black;
            var button = go.AddComponent<UIButton>();
            var events = new List<string>();
            button.onHover = b => events.Add("hover " + b);
            button.onPress = b => events.Add("press " + b);

            button.SetBtnState(false);
            Assert.False(button.image.raycastTarget);
            // The disabled state sets the image to mid grey and texts and outlines to the grey
            // constants. Enabling restores the colours they had before.
            Assert.Equal(new Color(0.5f, 0.5f, 0.5f), button.image.color);
            Assert.Equal(GlobalConst.BTN_TEXT_GRAY_COLOR, text.color);
            Assert.Equal(GlobalConst.BTN_TEXT_OUTLINE_GRAY_COLOR, outline.effectColor);
            button.SetBtnState(true);
            Assert.True(button.image.raycastTarget);
            Assert.Equal(Color.white, text.color);
            Assert.Equal(Color.black, outline.effectColor);

            button.OnPointerEnter(Pointer());
            button.OnPointerDown(Pointer());
            button.OnPointerUp(Pointer());
            button.OnPointerExit(Pointer());
            Assert.Equal(new[] { "hover True", "press True", "press False", "hover False" }, events);
        }

        static UIToggleButton Toggle()
        {
            var go = new GameObject("toggle");
            // Kept inactive while its fields are filled, so the component first runs with them
            // set.
            go.SetActive(false);
            var toggle = go.AddComponent<UIToggleButton>();
            toggle.mOn = Child<CanvasGroup>(toggle, "on");
            toggle.mOff = Child<CanvasGroup>(toggle, "off");
            toggle.mSlider = Child<Image>(toggle, "slider").rectTransform;
            toggle.mSlideTo = 100;
            go.SetActive(true);
            return toggle;
        }

        [Fact]
        public void ToggleFlipsOnAClickAndSlides()
        {
            World.Start();
            var toggle = Toggle();
            int clicked = 0;
            toggle.onButtonClicked.AddListener(() => clicked++);
            // The toggle starts off: the off group is fully shown and the on group is hidden.
            Assert.Equal(1, toggle.mOff.alpha);
            Assert.False(toggle.mOn.gameObject.activeSelf);

            toggle.OnPointerEnter(Pointer());
            toggle.OnPointerDown(Pointer());
            toggle.OnPointerUp(Pointer());
            // After the click, the on group fades in and the slider reaches `mSlideTo` (100)
            // within 13 frames.
            EngineHost.Frames(13);

            Assert.True(toggle.IsOn);
            Assert.Equal(1, clicked);
            Assert.Equal(1, toggle.mOn.alpha, 3);
            Assert.False(toggle.mOff.gameObject.activeSelf);
            Assert.Equal(100, toggle.mSlider.anchoredPosition.x, 3);

            toggle.OnPointerDown(Pointer());
            toggle.OnPointerExit(Pointer());
            // Releasing after leaving, or releasing while dragging, does not flip the toggle.
            toggle.OnPointerUp(Pointer());
            toggle.OnPointerEnter(Pointer());
            toggle.OnPointerDown(Pointer());
            toggle.OnPointerUp(Pointer(dragging: true));
            Assert.True(toggle.IsOn);
        }

        [Fact]
        public void ToggleFlipsOnceWhenDraggedPastHalfTheSlide()
        {
            World.Start();
            var toggle = Toggle();
            Input.mousePosition = new Vector3(100, 100, 0);

            toggle.OnPointerEnter(Pointer());
            toggle.OnPointerDown(Pointer());
            // A 40-pixel move is less than half of the 100-pixel slide, so the toggle stays off.
            Input.mousePosition = new Vector3(140, 100, 0);
            EngineHost.Frame();
            Assert.False(toggle.IsOn);
            // While the finger is down, the drag threshold is raised to its maximum. After release
            // it is back to 10.
            Assert.Equal(int.MaxValue, EventSystem.current.pixelDragThreshold);
            // At 60 pixels, past half the slide, the release flips the toggle on once.
            Input.mousePosition = new Vector3(160, 100, 0);
            EngineHost.Frames(2);
            toggle.OnPointerUp(Pointer());

            Assert.True(toggle.IsOn);
            Assert.Equal(10, EventSystem.current.pixelDragThreshold);
        }

        [Fact]
        public void SelectFadesTheSelectedImageAndTweensTheText()
        {
            World.Start();
            var button = new GameObject("select").AddComponent<UISelectableButton>();
            button.mSelected = Child<Image>(button, "selected");
            button.mSelected.gameObject.SetActive(false);
            button.mSelected.color = new Color(1, 1, 1, 0);
            button.mText = Child<Text>(button, "text");
            button.mTextSelectedColor = Color.red;
            button.mTextSelectedScale = Vector3.one * 2;

            button.Select(true);
            // Within 13 frames the selected image is shown and faded to full alpha, and the text
            // takes the selected colour and scale.
            EngineHost.Frames(13);
            Assert.True(button.mSelected.gameObject.activeSelf);
            Assert.Equal(1, button.mSelected.color.a, 3);
            Assert.Equal(Color.red, button.mText.color);
            Assert.Equal(Vector3.one * 2, button.mText.rectTransform.localScale);

            button.Select(false);
            EngineHost.Frames(13);
            // Deselecting hides the image again and returns the text to white at scale 1.
            Assert.False(button.mSelected.gameObject.activeSelf);
            Assert.Equal(Color.white, button.mText.color);
            Assert.Equal(Vector3.one, button.mText.rectTransform.localScale);
        }

        [Fact]
        public void AutoRotateTurnsEachIntervalUntilDestroyed()
        {
            World.Start();
            var rotate = new GameObject("spinner").AddComponent<AutoRotateAngle>();
            EngineHost.Frames(19);
            // 45 degrees after 19 frames and 90 after 37, so the turn comes in 45-degree steps,
            // not smoothly.
            Assert.Equal(45, rotate.transform.localEulerAngles.z, 2);
            EngineHost.Frames(18);
            Assert.Equal(90, rotate.transform.localEulerAngles.z, 2);

            Transform t = rotate.transform;
            Object.Destroy(rotate);
            EngineHost.Frames(40);
            // Once the component is destroyed, 40 more frames leave the angle at 90.
            Assert.Equal(90, t.localEulerAngles.z, 2);
        }

        class Row : ConfigDataBase
        {
            public uint Id;
            public string Name;
            public bool Deserialized;
            public override uint Key() { return Id; }
            public override void DeserializeMember() { Deserialized = true; }
        }

        class Rows : ConfigBase<Row> { }

        [Fact]
        public void ConfigKeepsTheFirstRowOfAKey()
        {
            var rows = new Rows();
            rows.AddData(new Row { Id = 1, Name = "first" });
            // A second row with key 1 is ignored, so "first" stays and the list holds 2 rows.
            rows.AddData(new Row { Id = 1, Name = "second" });
            rows.AddData(new Row { Id = 2, Name = "other" });

            Assert.Equal("first", rows.GetData(1).Name);
            // A missing key returns null and logs a "can't find" message.
            string output = World.Output(() => Assert.Null(rows.GetData(3)));
            Assert.Contains("can't find", output);
            rows.DeserializeDataMember();
            Assert.All(rows.GetDataList(), r => Assert.True(r.Deserialized));
            Assert.Equal(2, rows.GetDataList().Count);
        }
    }
}
