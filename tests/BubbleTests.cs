/*
 * Checks the speech bubbles of the enemy speaker components in one level layout built by
 * BuildLevel, by counting and reading the Bubble children under Canvas/Bubbles. Says builds every
 * bubble description the same way, so tests differ only in the key and how long the bubble lasts.
 * Each test moves the player, sets IsDead or sends contacts, then steps frames or seconds. It then
 * checks how many bubbles are open, their English text and where they sit.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class BubbleTests : GameTest
    {
        /// <summary>
        /// Filled by BuildLevel and read by every test: the player object, and the Bubbles parent
        /// whose children are the open bubbles.
        /// </summary>
        GameObject player, bubbles;

        // What every level holds for speech: the overlay "Canvas" with its "Bubbles", "Global" with the game's
        // manager and the bubble prefab, the main camera, the sound manager and the player.
        void BuildLevel(System.Action more)
        {
            // The prefab is a Bubble with a Text and an Image border as children. Tests read the
            // text and the border's scale and size.
            GameObject prefab = Host.Prefab("Prefabs/UI/Bubble", () =>
            {
                Bubble bubble = new GameObject("Bubble").AddComponent<Bubble>();
                bubble.text = new GameObject("Text").AddComponent<Text>();
                bubble.text.transform.parent = bubble.transform;
                bubble.bordor = new GameObject("Bordor").AddComponent<Image>();
                bubble.bordor.transform.parent = bubble.transform;
                return bubble.gameObject;
            });
            Host.Build(() =>
            {
                GameObject global = new GameObject("Global");
                global.AddComponent<GM>();
                global.AddComponent<GlobalProfeb>().profebBubble = prefab;
                new GameObject("AudioManager").AddComponent<AudioManager>();
                GameObject canvas = new GameObject("Canvas");
                canvas.AddComponent<Canvas>();
                bubbles = new GameObject("Bubbles");
                bubbles.transform.parent = canvas.transform;
                // The main camera at z -10 is the one Camera.main returns when the test converts
                // the speaker's position to screen space.
                GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
                camera.AddComponent<Camera>();
                camera.transform.position = new Vector3(0f, 0f, -10f);
                player = new GameObject("Player") { tag = "Player" };
                player.AddComponent<Rigidbody2D>();
                player.AddComponent<BoxCollider2D>();
                // GroundCheck, CeilingCheck and a Sprite child with an Animator are added before
                // the Player component.
                new GameObject("GroundCheck").transform.parent = player.transform;
                new GameObject("CeilingCheck").transform.parent = player.transform;
                GameObject sprite = new GameObject("Sprite");
                sprite.AddComponent<Animator>();
                sprite.transform.parent = player.transform;
                player.AddComponent<Player>();
                // The callback runs inside the same build, so each test's speakers exist alongside
                // the rest of the level.
                more();
            });
            // English is set after building and the config is reloaded, so bubble texts can be
            // compared with English strings.
            Pub.g_curLanguage = "english";
            GM.Instance.loadConfig();
        }

        static BubbleInfo Says(BubbleKey key, float lastTime)
        {
            // Every bubble speaks, measures 200 by 50, and lasts lastTime seconds.
            return new BubbleInfo { key = key, speak = true, width = 200, height = 50, lastTime = lastTime };
        }

        // E10: an enemy speaks once when the player walks into its area: one bubble under Canvas/Bubbles with the
        // configured text in the current language, over the speaker, gone after its time.
        [Fact]
        public void EnemySpeaksOnceWhenThePlayerEntersItsArea()
        {
            GameObject enemy = null;
            BuildLevel(() =>
            {
                enemy = new GameObject("Enemy");
                enemy.transform.position = new Vector3(2f, 1f, 0f);
                EnemySpeak speak = enemy.AddComponent<EnemySpeak>();
                // With this rect, the player at x -1 gets no bubble and the player at x 1 gets
                // one.
                speak.rect = new Rect(0f, 0f, 4f, 4f);
                speak.bubble = Says(BubbleKey.BubbleCanNotBack, 3f);
            });

            player.transform.position = new Vector3(-1f, 1f, 0f);
            Host.RunFrames(3);
            Assert.Equal(0, bubbles.transform.childCount);

            player.transform.position = new Vector3(1f, 1f, 0f);
            Host.RunFrames(30);
            Assert.Equal(1, bubbles.transform.childCount);
            Bubble bubble = bubbles.transform.GetChild(0).GetComponent<Bubble>();
            Assert.Equal("There is no going back!", bubble.text.text);
            Vector3 over = Camera.main.WorldToScreenPoint(enemy.transform.position);
            // The bubble is offset by (50, 50) from the enemy's screen point, at z 0.
            Assert.Equal(new Vector3(over.x + 50f, over.y + 50f, 0f), bubble.transform.position);

            // Leaving and returning opens no second bubble. By 2.6 s after the return, the
            // 3-second bubble has closed and none remain.
            player.transform.position = new Vector3(-1f, 1f, 0f);
            Host.Run(1f);
            player.transform.position = new Vector3(1f, 1f, 0f);
            Host.Run(1.6f);
            Assert.Equal(0, bubbles.transform.childCount);
            Assert.Empty(Host.Exceptions);
        }

        // E10: when an enemy kills the player, its Face speaks the kill bubble once and shows only the kill face;
        // a Face that did not kill speaks its ordinary bubble.
        [Fact]
        public void KillerShowsItsKillFaceAndSpeaksOnce()
        {
            GameObject killer = null, killFace = null, face = null;
            BuildLevel(() =>
            {
                killer = new GameObject("Killer") { tag = "Enemy" };
                killer.AddComponent<BoxCollider2D>();
                face = new GameObject("Face");
                face.transform.parent = killer.transform;
                killFace = new GameObject("KillFace");
                killFace.transform.parent = killer.transform;
                killFace.SetActive(false);
                Face f = killer.AddComponent<Face>();
                f.face = face;
                f.killFace = killFace;
                f.bubble = Says(BubbleKey.BubbleOver, 5f);
                f.killBubble = Says(BubbleKey.BubbleScareMe, 5f);
                // The bystander Face has only an ordinary bubble. It still speaks its "Yes." when
                // the player dies.
                new GameObject("Bystander").AddComponent<Face>().bubble = Says(BubbleKey.BubbleOverYes, 5f);
            });
            Host.RunFrames(2);
            // Before the kill, the killer's ordinary face is already off.
            Assert.False(face.activeSelf);

            // The trigger with the enemy-tagged killer kills the player. Three frames later the
            // kill face is on and the ordinary face off. Two bubbles exist, in order: the
            // killer's, then the bystander's.
            Host.Trigger(player, killer);
            Host.RunFrames(3);

            Assert.True(player.GetComponent<Player>().IsDead);
            Assert.True(killFace.activeSelf);
            Assert.False(face.activeSelf);
            Assert.Equal(2, bubbles.transform.childCount);
            Assert.Equal("You scared me!", bubbles.transform.GetChild(0).GetComponent<Bubble>().text.text);
            Assert.Equal("Yes.", bubbles.transform.GetChild(1).GetComponent<Bubble>().text.text);
            Assert.Empty(Host.Exceptions);
        }
        /// <summary>
        /// Counts the open bubbles whose text equals the given string, so a repeated line shows up
        /// as a count above one.
        /// </summary>
        int Spoken(string text)
        {
            int n = 0;
            foreach (Transform t in bubbles.transform)
                if (t.GetComponent<Bubble>().text.text == text) n++;
            return n;
        }

        // E10: a repeating speaker waits for its cooldown and stops once the player is dead; a random speaker
        // starts at once, repeats every interval + 5 s and never says the same thing twice in a row.
        [Fact]
        public void RepeatedSpeechKeepsItsPace()
        {
            BuildLevel(() =>
            {
                EnemySpeakRepeat repeat = new GameObject("Guard").AddComponent<EnemySpeakRepeat>();
                // The rect around the origin covers the player, who is never moved in this test.
                repeat.rect = new Rect(-5f, -5f, 10f, 10f);
                repeat.repeatCd = 2f;
                repeat.bubble = Says(BubbleKey.BubbleStart, 10f);
                SpeakRandomBubble random = new GameObject("Sun").AddComponent<SpeakRandomBubble>();
                random.bubbles = new[] { BubbleKey.BubbleOver, BubbleKey.BubbleOverYes };
                random.interval = 1f;
            });

            // By 1.9 s, the guard and the random speaker ("Yes.") have each spoken once. By 2.1 s
            // the guard has spoken again after its 2 s cooldown. Its bubbles last 10 s, so both
            // are still open when counted.
            Host.Run(1.9f);
            Assert.Equal(1, Spoken("Let's go!"));
            Assert.Equal(1, Spoken("Yes."));
            Host.Run(0.2f);
            Assert.Equal(2, Spoken("Let's go!"));
            // Once IsDead is set, 3 s pass without another bubble from the guard.
            player.GetComponent<Player>().IsDead = true;
            Host.Run(3f);
            Assert.Equal(2, Spoken("Let's go!"));

            // At 6.1 s the random speaker's second line is "Is it over?", and the earlier "Yes."
            // has closed, so it counts 0.
            Host.Run(1f);
            Assert.Equal(1, Spoken("Is it over?"));
            Assert.Equal(0, Spoken("Yes."));
            Assert.Empty(Host.Exceptions);
        }

        // E10: the can't-go-back bubble waits until the exclamation box has come down, then opens flipped to
        // the speaker's left, scaled to the screen, and starts the tip; it is said once.
        [Fact]
        public void CanNotGoBackIsSaidOnceTheBoxIsDown()
        {
            GameObject box = null, man = null, tip = null, area = null;
            BuildLevel(() =>
            {
                man = new GameObject("Man");
                box = new GameObject("ExclamationBox");
                // The box starts at y 9, where a trigger opens nothing. Once it is moved to y 7 it
                // counts as down.
                box.transform.position = new Vector3(0f, 9f, 0f);
                tip = new GameObject("Tip");
                MoveObject move = tip.AddComponent<MoveObject>();
                move.auto = false;
                move.loop = false;
                // The tip moves 2 in x over 1 s and is not started automatically. Its x reaching 2
                // after 1.1 s shows that the speech started it.
                move.arrayMove = new[] { new MoveAction { x = 2f, time = 1f } };
                area = new GameObject("NotBack");
                area.AddComponent<BoxCollider2D>();
                NotBackSpeak speak = area.AddComponent<NotBackSpeak>();
                speak.speakMan = man;
                speak.exlaimationBox = box;
                speak.tip = tip;
            });

            Host.Trigger(area, player);
            Host.Frame();
            Assert.Equal(0, bubbles.transform.childCount);

            box.transform.position = new Vector3(0f, 7f, 0f);
            // Two more triggers still leave a single bubble.
            Host.Trigger(area, player);
            Host.Trigger(area, player);
            Host.Run(1.1f);
            Assert.Equal(1, bubbles.transform.childCount);
            Bubble bubble = bubbles.transform.GetChild(0).GetComponent<Bubble>();
            // A border scale of (-1, 1) is the flip to the speaker's left, and the border's size
            // delta is expected to be 450 by 149.
            Assert.Equal(new Vector3(-1f, 1f, 0f), bubble.bordor.transform.localScale);
            Assert.Equal(new Vector2(450f, 149f), bubble.bordor.GetComponent<RectTransform>().sizeDelta);
            Assert.Equal(2f, tip.transform.position.x, 3);
            Assert.Empty(Host.Exceptions);
        }

        // E10: faces react to the player: a looker turns toward the player and shows its face once the player
        // is near; level 1_1's speaker keeps its Face off until x 93; a cloud whose bound has come down shows
        // its face, stops speaking and hides the bubbles; a finish enemy takes its face when the player dies.
        [Fact]
        public void FacesReactToThePlayer()
        {
            GameObject looker = null, lookFace = null, cloudFace = null, bound = null;
            Face face = null;
            EnemyFinish finish = null;
            // A distinct sprite, so the finish enemy's switch to it can be checked by reference.
            Sprite laugh = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            BuildLevel(() =>
            {
                looker = new GameObject("Looker");
                looker.transform.position = new Vector3(5f, 0f, 0f);
                lookFace = new GameObject("LookFace");
                lookFace.transform.parent = looker.transform;
                new GameObject("Calm").transform.parent = looker.transform;
                EnemyLookAndSpeak look = looker.AddComponent<EnemyLookAndSpeak>();
                look.look = true;
                // With look on, the looker at x 5 faces away (negative x scale) while the player
                // is at 0. Once the player is at x 6, the looker turns (positive x scale), shows
                // its face and hides Calm.
                look.rect = new Rect(2f, -2f, 6f, 4f);
                look.face = lookFace;
                look.bubble = Says(BubbleKey.BubbleScareMe, 10f);

                GameObject speaker = new GameObject("Speaker1_1");
                face = speaker.AddComponent<Face>();
                face.bubble = Says(BubbleKey.BubbleOver, 10f);
                // NoSpeak1_1 keeps the speaker's Face disabled while the player is at x 0, and it
                // is enabled once the player is at x 94.
                speaker.AddComponent<NoSpeak1_1>().player = player;

                GameObject cloud = new GameObject("Cloud");
                cloudFace = new GameObject("Face");
                cloudFace.AddComponent<SpriteRenderer>();
                cloudFace.transform.parent = cloud.transform;
                cloudFace.SetActive(false);
                cloud.AddComponent<EnemySpeak>().bubble = Says(BubbleKey.BubbleStart, 10f);
                bound = new GameObject("Bound");
                // The bound starts at y 20, and lowering it to 11 counts as having come down.
                bound.transform.position = new Vector3(0f, 20f, 0f);
                CloudSpeak cloudSpeak = cloud.AddComponent<CloudSpeak>();
                cloudSpeak.bound = bound;
                cloudSpeak.face = cloudFace;

                finish = new GameObject("Finish").AddComponent<EnemyFinish>();
                finish.gameObject.AddComponent<SpriteRenderer>();
                // The finish renderer has no sprite until the player dies, and then it holds
                // laugh.
                finish.face = laugh;
            });

            Host.RunFrames(2);
            Assert.False(lookFace.activeSelf);
            Assert.True(looker.transform.localScale.x < 0);
            Assert.False(face.enabled);

            player.transform.position = new Vector3(6f, 0f, 0f);
            Host.RunFrames(2);
            Assert.True(looker.transform.localScale.x > 0);
            Assert.True(lookFace.activeSelf);
            Assert.False(looker.transform.Find("Calm").gameObject.activeSelf);

            player.transform.position = new Vector3(94f, 0f, 0f);
            Host.Frame();
            Assert.True(face.enabled);
            Assert.Null(finish.GetComponent<SpriteRenderer>().sprite);

            bound.transform.position = new Vector3(0f, 11f, 0f);
            // The bound is lowered and the player killed in the same step. Two frames later the
            // cloud face is on, the whole Bubbles object is inactive and the finish shows laugh.
            player.GetComponent<Player>().IsDead = true;
            Host.RunFrames(2);
            Assert.True(cloudFace.activeSelf);
            Assert.False(bubbles.activeSelf);
            Assert.Same(laugh, finish.GetComponent<SpriteRenderer>().sprite);
            Assert.Empty(Host.Exceptions);
        }
    }
}
