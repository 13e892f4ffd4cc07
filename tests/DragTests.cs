/*
 * Drives the mouse-drag scripts and checks where a plank ends up and which components and objects
 * the drag leaves behind. Each test places the mouse in screen pixels, sends OnMouseDown to a
 * plank and holds or releases the left button. ScreenAt turns world units into the pixels of the
 * camera that MainCamera builds, so the two helpers must stay in step. Plank gives each dragged
 * object the collider and DragObj it needs.
 */
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DragTests : GameTest
    {
        // The main camera at (0, 0, -10) shows 108 screen pixels a world unit around the screen's middle.
        static Vector3 ScreenAt(float x, float y) { return new Vector3(960f + 108f * x, 540f + 108f * y, 0f); }

        static GameObject Plank(string name, Vector3 at)
        {
            GameObject plank = new GameObject(name);
            plank.transform.position = at;
            // The box collider gives the plank a shape for the mouse to hit.
            plank.AddComponent<BoxCollider2D>();
            plank.AddComponent<DragObj>();
            return plank;
        }

        static void MainCamera()
        {
            GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
            // At z -10 the camera sits in front of objects at z 0, which is the setup that
            // ScreenAt's 108 pixels per unit assumes.
            camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.AddComponent<Camera>();
        }

        // L13: mouse down on an object and a mouse move drag it by the grab point, clamped to its bounds; releasing
        // with `original` snaps it back.
        [Fact]
        public void MouseDragsAnObjectWithinItsBoundsAndReleaseSnapsItBack()
        {
            GameObject plank = null;
            Host.Build(() =>
            {
                MainCamera();
                plank = Plank("Plank", new Vector3(2f, 1f, 0f));
                plank.GetComponent<DragObj>().boundry = true;
                plank.GetComponent<DragObj>().original = true;
            });
            Host.Frame();
            // After one frame, DragObj has loaded its cursor texture.
            Assert.NotNull(plank.GetComponent<DragObj>().cursorTexture);

            // The grab point is 0.5 units right of the plank's centre at (2, 1), and the plank
            // keeps that offset: the mouse at (4, 3) puts the plank at (3.5, 3).
            Host.MouseAt(ScreenAt(2.5f, 1f));
            Host.Send(plank, "OnMouseDown");
            Host.Press(KeyCode.Mouse0);
            Host.MouseAt(ScreenAt(4f, 3f));
            Host.Frame();
            Assert.Equal(new Vector3(3.5f, 3f, 0f), plank.transform.position);

            // Unbounded, the mouse at (6, 20) would put the plank at (5.5, 20); boundry holds y at
            // 13 while x follows freely.
            Host.MouseAt(ScreenAt(6f, 20f));
            Host.Frame();
            Assert.Equal(new Vector3(5.5f, 13f, 0f), plank.transform.position);

            // With original set, releasing the button returns the plank to its start at (2, 1).
            Host.Release(KeyCode.Mouse0);
            Host.Frame();
            Assert.Equal(new Vector3(2f, 1f, 0f), plank.transform.position);
            Assert.Empty(Host.Exceptions);
        }

        // L13: a plank dragged below y 3 drops with a sound, can no longer be dragged, switches the music and shows
        // the face; a plank that tips over can no longer be dragged either.
        [Fact]
        public void DroppedOrTippedPlankEndsTheDrag()
        {
            GameObject plank = null, tipped = null, face = null, bound = null;
            AudioSource bgm = null;
            Host.Build(() =>
            {
                MainCamera();
                new GameObject("AudioManager").AddComponent<AudioManager>();
                bgm = new GameObject("Bgm").AddComponent<AudioSource>();
                plank = Plank("Plank", new Vector3(0f, 5f, 0f));
                face = new GameObject("Face");
                face.SetActive(false);
                bound = new GameObject("Bound");
                bound.transform.parent = plank.transform;
                bound.AddComponent<BoundScript>().face = face;
                tipped = Plank("Tipped", new Vector3(8f, 5f, 0f));
                tipped.AddComponent<ObjectDragDestroy>();
            });
            Host.Frame();

            // The grab is at the plank's centre, so there is no offset. The mouse at y 2 puts the
            // plank below y 3 and ends the drag in the same frame: DragObj is removed, a trip6
            // sound object exists, and Bgm switches to bgm3 and plays.
            Host.MouseAt(ScreenAt(0f, 5f));
            Host.Send(plank, "OnMouseDown");
            Host.Press(KeyCode.Mouse0);
            Host.MouseAt(ScreenAt(0f, 2f));
            Host.Frame();
            Assert.Null(plank.GetComponent<DragObj>());
            Assert.NotEmpty(Host.Objects("Audio: trip6"));
            Assert.Equal("bgm3", bgm.clip.name);
            Assert.True(bgm.isPlaying);
            // The face held by the child BoundScript shows within 0.3 s, and 0.5 s later the plank
            // has fallen to y -1.
            Host.Run(0.3f);
            Assert.True(face.activeSelf);
            Host.Run(0.5f);
            Assert.Equal(-1f, plank.transform.position.y, 3);

            // A 30-degree tilt is enough for ObjectDragDestroy to take DragObj off the tipped
            // plank within one frame.
            tipped.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
            Host.Frame();
            Assert.Null(tipped.GetComponent<DragObj>());
            Assert.Empty(Host.Exceptions);
        }
    }
}
