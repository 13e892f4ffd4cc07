using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class VideoTests : GameTest
    {
        static GameObject NewImage(string name, Transform parent = null, bool withChild = false)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.AddComponent<Image>();
            if (withChild) NewImage(name + "Child", go.transform);
            return go;
        }

        static float Alpha(GameObject go)
        {
            return go.GetComponent<Image>().color.a;
        }

        static GameObject NewPlayer(Vector3 at)
        {
            GameObject player = new GameObject("Player") { tag = "Player" };
            foreach (string part in new[] { "Sprite", "GroundCheck", "CeilingCheck" })
                new GameObject(part).transform.parent = player.transform;
            player.transform.Find("Sprite").gameObject.AddComponent<Animator>();
            player.transform.Find("Sprite").gameObject.AddComponent<SpriteRenderer>();
            player.transform.position = at;
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<Rigidbody2D>();
            // Player is added last because its Awake runs inside AddComponent, so anything it
            // looks up there must already exist.
            player.AddComponent<Player>();
            return player;
        }

        // The bumped clips' manager, sound and the ground they shake.
        static ShakeCamera NewShake()
        {
            new GameObject("Global").AddComponent<GM>();
            new GameObject("AudioManager").AddComponent<AudioManager>();
            ShakeCamera shake = new GameObject("Ground").AddComponent<ShakeCamera>();
            // The shaker starts disabled so that a bump visibly switching it on can be asserted.
            shake.enabled = false;
            return shake;
        }

        // P7: a gallery button opens its clip, which hides the cursor; Escape in the clip goes back to the gallery,
        // where the cursor shows again.
        [Fact]
        public void GalleryButtonOpensTheClipAndEscapeComesBack()
        {
            // The cursor starts visible, so a later false can only come from the clip.
            Cursor.visible = true;
            Button tank = null;
            Host.Scene("videoSelect", () =>
            {
                VideoScript select = new GameObject("Global").AddComponent<VideoScript>();
                select.isSelect = true;
                select.isUIVideo = false;
                tank = new GameObject("Tank").AddComponent<Button>();
                tank.onClick.AddListener(select.OnClickTank);
            });
            Host.Scene("vedioTank", () =>
            {
                new GameObject("Global").AddComponent<VideoScript>().isUIVideo = false;
                new GameObject("Cursor").AddComponent<videoCursor>();
            });
            UnityEngine.SceneManagement.SceneManager.LoadScene("videoSelect");
            // The scene load takes effect on the next frame; the second frame lets the loaded
            // scene's scripts run before the cursor is checked.
            Host.Frame();
            Host.Frame();
            Assert.True(Cursor.visible);

            Host.Click(tank);
            Host.Frame();
            Assert.Equal("vedioTank", Host.ActiveScene);
            // One frame switches to the clip scene, and the next lets its cursor script hide the
            // cursor.
            Host.Frame();
            Assert.False(Cursor.visible);

            Host.Tap(KeyCode.Escape);
            Assert.Equal("videoSelect", Host.ActiveScene);
            Host.Frame();
            Assert.True(Cursor.visible);
            Assert.Empty(Host.Exceptions);
        }

        // P8: the mess title card: the panels and lines show and slide in, the face turns to the crying one as the
        // music plays, and by 12.1 s every part has slid out and is gone.
        [Fact]
        public void MessTitleCardSlidesInChangesFaceAndIsGoneByTheEnd()
        {
            VideoScript card = null;
            GameObject mess = null, cry = null, left = null, lineRight = null;
            GameObject[] parts = null;
            Host.Build(() =>
            {
                card = new GameObject("Global").AddComponent<VideoScript>();
                card.mess = mess = NewImage("Mess");
                card.text_mess = NewImage("TextMess");
                card.left_mess = left = NewImage("LeftMess", null, true);
                card.middle_mess = NewImage("MiddleMess", null, true);
                card.right_mess = NewImage("RightMess", null, true);
                card.lineLeft = NewImage("LineLeft");
                card.lineRight = lineRight = NewImage("LineRight");
                card.messCry = cry = NewImage("MessCry");
                // The crying face gets a real sprite so the Same check below compares a non-null
                // reference; two null sprites would pass without any face change.
                cry.GetComponent<Image>().sprite = Sprite.Create(null, new Rect(), Vector2.zero);
                card.audio = new GameObject("Audio").AddComponent<AudioSource>();
                card.audio.clip = new AudioClip(20f);
                parts = new[] { card.mess, card.text_mess, card.left_mess, card.middle_mess, card.right_mess, card.lineLeft, card.lineRight };
            });

            Host.Frame();
            // The fade applies to the part's own Image only: the parent reads 0.5 while its child
            // (checked next) stays at 1.
            Assert.Equal(0.5f, Alpha(left));
            Assert.Equal(1f, Alpha(left.transform.GetChild(0).gameObject));
            Assert.True(card.audio.isPlaying);

            Host.Run(1.35f);
            Assert.Equal(1f, Alpha(lineRight));
            Assert.Same(cry.GetComponent<Image>().sprite, mess.GetComponent<Image>().sprite);
            // 1900 + 450 = 2350, with 5 units of slack for the frame step.
            Assert.InRange(mess.transform.localPosition.x, 1900f + 450f, 1900f + 450f + 5f);
            Assert.Equal(1650f, left.transform.localPosition.x, 0);

            // The run adds up to 1.35 + 10.8 = 12.15 s, just past the 12.1 s by which every part
            // must be gone.
            Host.Run(10.8f);
            // Destroyed parts must be checked with Unity's overloaded ==, which treats a destroyed
            // object as null; Assert.Null would still see the managed reference.
            Assert.All(parts, p => Assert.True(p == null));
            Assert.NotNull(cry);
            Assert.Empty(Host.Exceptions);
        }

        // P9: the convert clip: a block bumped from below turns the world 3D (camera, material, the 3D look shown,
        // the labels slide), shakes and pushes the hitter back down; bumped from above it turns back; a dead player
        // changes nothing.
        [Fact]
        public void ConvertClipSwitchesBetween2DAnd3D()
        {
            GameObject block = null, looks = null, text3d = null, player = null;
            Camera cam = null;
            ShakeCamera shake = null;
            // Two distinct materials let Assert.Same tell which one was applied.
            Material m2 = new Material(), m3 = new Material();
            Host.Build(() =>
            {
                shake = NewShake();
                cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
                looks = new GameObject("Looks");
                new GameObject("2D").transform.parent = looks.transform;
                new GameObject("3D").transform.parent = looks.transform;
                text3d = new GameObject("Text3D");
                block = new GameObject("Block");
                new GameObject("Look").transform.parent = block.transform;
                block.transform.GetChild(0).gameObject.AddComponent<MeshRenderer>();
                block.AddComponent<BoxCollider2D>();
                ConvertVideo convert = block.AddComponent<ConvertVideo>();
                convert.power = 500f;
                convert.m2 = m2;
                convert.m3 = m3;
                convert.convertObjects = looks;
                convert.shakeObject = shake.gameObject;
                convert.text2d = new GameObject("Text2D");
                convert.text3d = text3d;
                // The player is placed under the block at y = -1, so the first bump comes from
                // below.
                player = NewPlayer(new Vector3(0f, -1f, 0f));
            });
            Host.Frame();

            Host.Collide(block, player, Vector2.up);
            Assert.True(Pub.g_3d);
            Assert.True(shake.enabled);
            Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < 0f);
            // Camera, material and looks change on the frame after the hit, not during the
            // collision itself.
            Host.Frame();
            Assert.False(cam.orthographic);
            Assert.Same(m3, block.transform.GetChild(0).GetComponent<MeshRenderer>().material);
            Assert.False(looks.transform.GetChild(0).gameObject.activeSelf);
            Assert.True(looks.transform.GetChild(1).gameObject.activeSelf);
            Host.Run(0.6f);
            Assert.Equal(-1272f, text3d.transform.localPosition.x, 3);

            // Velocity is cleared so that an upward velocity after the next bump can only come
            // from that bump.
            player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Host.Collide(block, player, Vector2.down);
            Assert.False(Pub.g_3d);
            Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0f);
            Host.Run(0.3f);
            Assert.True(cam.orthographic);
            Assert.True(looks.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(0f, text3d.transform.localPosition.x, 3);

            // A dead player must leave the world 2D even when bumping from below.
            player.GetComponent<Player>().IsDead = true;
            Host.Collide(block, player, Vector2.up);
            Assert.False(Pub.g_3d);
            Assert.Empty(Host.Exceptions);
        }

        // P9: the gravity clip: a bump flips gravity and the player, turns the label over and shakes; the named
        // object drops to the Default layer for 0.05 s.
        [Fact]
        public void GravityClipFlipsGravity()
        {
            GameObject pad = null, text = null, player = null, special = null;
            ShakeCamera shake = null;
            Host.Build(() =>
            {
                shake = NewShake();
                text = new GameObject("Label");
                // The object starts on PlayerBoss, so both the drop to Default (0) and the return
                // afterwards can be observed.
                special = new GameObject("Special") { layer = LayerMask.NameToLayer("PlayerBoss") };
                pad = new GameObject("Shift");
                new GameObject("Look").transform.parent = pad.transform;
                pad.transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>();
                pad.AddComponent<BoxCollider2D>();
                ShiftVideo shift = pad.AddComponent<ShiftVideo>();
                shift.shakeObject = shake.gameObject;
                shift.text = text;
                shift.specGameObjectString = "Special";
                player = NewPlayer(new Vector3(0f, -1f, 0f));
            });
            Host.Frame();

            Host.Collide(pad, player, Vector2.up);
            Assert.False(Pub.g_gravityDown);
            // A positive y means gravity now points up.
            Assert.Equal(9.81f, Physics2D.gravity.y);
            Assert.True(shake.enabled);
            Assert.Equal(0, special.layer);
            Assert.True(player.transform.Find("Sprite").GetComponent<SpriteRenderer>().flipX);
            // 0.4 s is well past the 0.05 s spent on the Default layer.
            Host.Run(0.4f);
            Assert.Equal(LayerMask.NameToLayer("PlayerBoss"), special.layer);
            Assert.Equal(180f, text.transform.eulerAngles.z, 1);
            Assert.Empty(Host.Exceptions);
        }

        // P9: the house clip: as the actor nears the player a hand shows in slow motion for 0.15 scaled seconds;
        // the timeline's Action then lifts the actor and slides actor and house 30 units, and the scenery runs on.
        [Fact]
        public void HouseClipSlowsTimeThenMovesTheHouse()
        {
            GameObject player = null, actor = null, house = null, hand = null, endless = null;
            MoveHouseVedioScript clip = null;
            Host.Build(() =>
            {
                new GameObject("AudioManager").AddComponent<AudioManager>();
                new GameObject("Global").AddComponent<GM>();
                player = new GameObject("Player");
                player.transform.position = new Vector3(10f, 0f, 0f);
                GameObject inside = new GameObject("Inside");
                // The inside collider is made large (40 x 40) so the player's position stays
                // within it.
                inside.AddComponent<BoxCollider2D>().size = new Vector2(40f, 40f);
                player.AddComponent<Player>();
                player.AddComponent<PlayerPositionScript>().insideCollider = inside;
                new GameObject("Sprite").transform.parent = player.transform;
                player.transform.Find("Sprite").gameObject.AddComponent<Animator>();
                actor = new GameObject("Actor");
                house = new GameObject("House");
                hand = new GameObject("Hand");
                hand.AddComponent<SpriteRenderer>();
                hand.SetActive(false);
                endless = new GameObject("Endless");
                MoveObject scenery = endless.AddComponent<MoveObject>();
                // Auto start is off, so any move of the scenery before 0 comes from the clip. The
                // single move of x = -10 makes x < 0 the sign that it ran.
                scenery.auto = false;
                scenery.arrayMove = new[] { new MoveAction { type = ActionType.Move, x = -10f, time = 1f } };
                clip = new GameObject("Director").AddComponent<MoveHouseVedioScript>();
                clip.actor = actor;
                clip.house = house;
                clip.hand = hand;
                clip.endless = endless;
            });
            Host.Frame();
            Assert.False(hand.activeSelf);

            // The actor is moved to 1 unit from the player at x = 10, which is close enough to
            // bring up the hand.
            actor.transform.position = new Vector3(9f, 0f, 0f);
            Host.Frame();
            Assert.True(hand.activeSelf);
            Assert.Equal(9, hand.GetComponent<SpriteRenderer>().sortingOrder);
            // At a time scale of 0.1, the 1.4 s run below is only 0.14 scaled seconds, still under
            // 0.15. The 0.2 s after that brings it to 0.16, so slow motion must be over by then.
            Assert.Equal(0.1f, Time.timeScale);
            Host.Run(1.4f);
            Assert.Equal(0.1f, Time.timeScale);
            Host.Run(0.2f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(hand.activeSelf);

            clip.Action();
            Assert.True(clip.isMoved);
            Assert.False(player.GetComponent<PlayerPositionScript>().enabled);
            Host.Run(0.55f);
            Assert.Equal(1.7f, actor.transform.position.y, 2);
            Assert.True(endless.transform.position.x < 0f);
            Host.Run(6.1f);
            // After 0.55 + 6.1 = 6.65 s the 30-unit slide is done: the actor goes from 9 to 39 and
            // the house from 0 to 30.
            Assert.Equal(9f + 30f, actor.transform.position.x, 2);
            Assert.Equal(30f, house.transform.position.x, 2);
            Assert.Empty(Host.Exceptions);
        }
    }
}
