/*
 * Simulates one finger through `Input.touches` over a camera and one tile, then checks the
 * (instance id, action) pairs that `ControlObjByTouch` reports through its callback. A tap, an
 * upward drag with a copy of the tile, a touch on empty space and a touch over UI each give their
 * own reports or none. `_finger` carries the last position between `Touch` calls, so phases follow
 * a real finger, and `Scene` resets it for each test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class TouchTests
    {
        static readonly Vector2 Center = new Vector2(640, 360);

        /// <summary>
        /// Null means no finger is down. It is static, so `Scene` clears it at the start of each
        /// test.
        /// </summary>
        static Vector2? _finger;

        /// <summary>
        /// A frame of the finger at the point with the phase a finger gives (Began, then Moved or
        /// Stationary); null lifts it: a frame Ended where it was, then one without a touch.
        /// </summary>
        static void Touch(Vector2? at)
        {
            if (at != null)
                Frame(at.Value, _finger == null ? TouchPhase.Began : at == _finger ? TouchPhase.Stationary : TouchPhase.Moved);
            else
            {
                if (_finger != null)
                    Frame(_finger.Value, TouchPhase.Ended);
                // The frame without any touch follows the Ended frame. Lifting when no finger was
                // down gives only this empty frame.
                Input.touches = new Touch[0];
                EngineHost.Frame();
            }
            _finger = at;
        }

        static void Frame(Vector2 at, TouchPhase phase)
        {
            Input.touches = new[] { new Touch { position = at, phase = phase } };
            EngineHost.Frame();
        }

        /// <summary>
        /// A camera ten units in front of a one-unit tile on layer "Tiles", and the control set up on them.
        /// </summary>
        static GameObject Scene(List<int[]> reports)
        {
            World.Start();
            _finger = null;
            // Registers the layer name with the number the tile uses, so the control can find it
            // by name.
            LayerMask.layers["Tiles"] = 8;
            var cam = new GameObject("TileCamera", typeof(Camera));
            // The camera sits 10 units in front of the tile at the origin. This distance appears
            // in the drag test's expected height.
            cam.transform.position = new Vector3(0, 0, -10);
            var tile = new GameObject("tile", typeof(BoxCollider), typeof(MeshFilter));
            tile.layer = 8;
            tile.GetComponent<MeshFilter>().sharedMesh = new Mesh();
            new GameObject("control").AddComponent<ControlObjByTouch>().Init("TileCamera", "Tiles", 1, 1, 1, (id, action) => reports.Add(new[] { id, action }));
            return tile;
        }

        [Fact]
        public void TouchOnATileReportsMouseDownOnRelease()
        {
            var reports = new List<int[]>();
            GameObject tile = Scene(reports);

            Touch(Center);
            // Nothing is reported while the finger is down. The tap's report (action 1) comes on
            // release.
            Assert.Empty(reports);
            Touch(null);

            Assert.Equal(new[] { new[] { tile.GetInstanceID(), 1 } }, reports);
        }

        [Fact]
        public void TouchMovedUpDragsACopyAndReportsByHeight()
        {
            var reports = new List<int[]>();
            GameObject tile = Scene(reports);

            Touch(Center);
            Touch(Center + new Vector2(0, 30));
            Touch(null);
            // The second touch moves 2 pixels, then 150, and creates a copy named "tile(Clone)".
            Touch(Center);
            Touch(Center + new Vector2(0, 2));
            Touch(Center + new Vector2(0, 150));
            GameObject copy = GameObject.Find("tile(Clone)");
            // 148 pixels (150 minus the 2 of the previous frame) at 10 units over 720 pixels gives
            // a height of about 2.06.
            Assert.Equal(148 * 10f / 720, copy.transform.position.y, 2);
            Touch(null);

            // The short drag reports action 2, the long one action 3, both for the original tile.
            // The copy is deactivated on release.
            Assert.Equal(new[] { new[] { tile.GetInstanceID(), 2 }, new[] { tile.GetInstanceID(), 3 } }, reports);
            Assert.False(copy.activeSelf);
        }

        [Fact]
        public void TouchOnNothingReportsNoneAndTouchOverUiIsIgnored()
        {
            var reports = new List<int[]>();
            Scene(reports);

            Touch(new Vector2(10, 10));
            Touch(null);
            // A touch that hits no tile reports id 0 with action 4.
            Assert.Equal(new[] { new[] { 0, 4 } }, reports);

            // While the pointer is over UI, the whole tap and drag gives no new report.
            EventSystem.current.pointerOverGameObject = true;
            Touch(Center);
            Touch(Center + new Vector2(0, 30));
            Touch(null);
            Assert.Single(reports);
        }
    }
}
