/*
 * Plays the word-rule push puzzle through its scene objects. Level stores a save string and
 * registers prefab factories for the effects and dialogs. It then builds the global objects, the
 * Canvas with its UI and cover, the Example looks and the Blocks root, and finally calls back so
 * the test can place its pieces. Every piece carries all the rule components, disabled. Word tiles
 * arranged as noun, Is, property in three cells of a row or column turn those rules on. Step taps
 * a key and waits for one move to finish, and positions are then read as cells in Blocks' local
 * space.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PushTests : GameTest
    {
        /// <summary>
        /// Every rule component a piece can carry; Piece adds each one of them, disabled, to every
        /// piece.
        /// </summary>
        static readonly Type[] Rules =
        {
            typeof(PushStop), typeof(PushPush), typeof(PushPlayer), typeof(PushNeverTransform), typeof(PushDefeat),
            typeof(PushWin), typeof(PushFloat), typeof(PushSink), typeof(PushMelt), typeof(PushHot), typeof(PushBlast),
            typeof(PushOpen), typeof(PushShut), typeof(PushStrong), typeof(PushWeak), typeof(PushSwim), typeof(PushCollect),
        };

        /// <summary>
        /// blocks is the parent of all pieces and is only set inside Level's build, just before
        /// pieces() runs, so Piece works only from that callback; cover is the sliding cover the
        /// first test measures.
        /// </summary>
        GameObject blocks, cover;

        // The push level as its scene holds it: Global (GM, PushGlobal), the audio manager, the cover, Canvas/UI,
        // the examples the transforms copy, and Blocks, whose pieces are placed by the test.
        void Level(string save, Action pieces)
        {
            // The save is stored under the current data index, with fields split by "|"; every
            // test but the first stores "4" so that moves are not held by the intro.
            PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, save);
            // Each effect is registered under its own path, so a spawned effect shows up as a
            // named clone the tests can count and locate, such as EffectSmash(Clone).
            foreach (string effect in new[] { "EffectSmash", "EffectCrash", "EffectSplash", "EffectMelt", "EffectBoom" })
                Host.Prefab("Prefabs/Effect/" + effect, () => new GameObject(effect));
            Host.Prefab("Prefabs/UI/WinDialog", () => new GameObject("WinDialog"));
            Host.Prefab("Prefabs/UI/DefeatDialog", () => new GameObject("DefeatDialog"));
            Host.Build(() =>
            {
                GameObject global = new GameObject("Global");
                global.AddComponent<GM>();
                new GameObject("AudioManager").AddComponent<AudioManager>();
                GameObject canvas = new GameObject("Canvas");
                new GameObject("UI").transform.parent = canvas.transform;
                cover = new GameObject("ImageBlack");
                cover.transform.parent = canvas.transform;
                // PushGlobal gets the cover through imageBlack, and its slide is what the first
                // test reads.
                global.AddComponent<PushGlobal>().imageBlack = cover;
                GameObject example = new GameObject("Example");
                // Example holds one child per noun with a sprite: the looks a transformed piece is
                // expected to copy.
                foreach (string noun in new[] { "Mess", "Stone" })
                {
                    GameObject look = new GameObject(noun);
                    look.transform.parent = example.transform;
                    look.AddComponent<SpriteRenderer>().sprite = new Sprite();
                }
                blocks = new GameObject("Blocks");
                // pieces runs last, inside Build, once blocks exists.
                pieces();
            });
        }

        /// <summary>
        /// Builds a piece at cell (x,y) under Blocks with a Sprite child carrying the renderer, a
        /// 2D box collider and PushBlock; Alpha and the sprite check rely on that child being at
        /// index 0.
        /// </summary>
        GameObject Piece(string name, float x, float y)
        {
            GameObject piece = new GameObject(name);
            piece.transform.parent = blocks.transform;
            piece.transform.localPosition = new Vector3(x, y, 0f);
            new GameObject("Sprite").transform.parent = piece.transform;
            // GetChild(0) is the Sprite object made just above, because the new piece has no other
            // child.
            piece.transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>();
            piece.AddComponent<BoxCollider2D>();
            piece.AddComponent<PushBlock>();
            // Disabled, so a piece starts with no rule; sentences switch the rules on, or the last
            // test does it by hand.
            foreach (Type rule in Rules) ((Behaviour)piece.AddComponent(rule)).enabled = false;
            return piece;
        }

        // A word tile: named "Text", on the PushText layer, pushable by its scene tag.
        GameObject Word(float x, float y, PushBoxWordA a = PushBoxWordA.None, PushBoxWordB b = PushBoxWordB.None,
            PushBoxWordC c = PushBoxWordC.None)
        {
            GameObject word = Piece("Text", x, y);
            word.layer = LayerMask.NameToLayer("PushText");
            word.tag = "Push";
            PushScript script = word.AddComponent<PushScript>();
            // The type comes from the first argument that is not None, checked in the order a, b,
            // c; with all three None, as in Word(5,5), the type is C with typeC None.
            script.type = a != PushBoxWordA.None ? PushBoxWordType.A : b != PushBoxWordB.None ? PushBoxWordType.B : PushBoxWordType.C;
            script.typeA = a;
            script.typeB = b;
            script.typeC = c;
            word.AddComponent<PushUsing>();
            word.AddComponent<PushWord>();
            return word;
        }

        /// <summary>
        /// Lays out noun, Is and property from left to right; for example, Sentence(2,5,...) fills
        /// cells (2,5), (3,5) and (4,5).
        /// </summary>
        GameObject[] Sentence(float x, float y, PushBoxWordA noun, PushBoxWordC property)
        {
            return new[] { Word(x, y, a: noun), Word(x + 1, y, b: PushBoxWordB.Is), Word(x + 2, y, c: property) };
        }

        /// <summary>
        /// 0.15 s is the time given for one move to settle; the push test asserts IsMoving is false
        /// after it.
        /// </summary>
        static void Step(KeyCode key)
        {
            Host.Tap(key);
            Host.Run(0.15f);
        }

        /// <summary>
        /// Local position inside Blocks, so it compares directly with the cells passed to Piece.
        /// </summary>
        static Vector3 At(GameObject piece) { return piece.transform.localPosition; }

        // P1: the cover slides off, the rules are in force at once; on the first visit (save level "3") the intro
        // keeps the keys locked until it ends 17.3 s later.
        [Fact]
        public void LevelStartSlidesTheCoverAndLocksTheKeysDuringTheFirstIntro()
        {
            GameObject mess = null;
            MoveObject intro = null;
            Level("3|0|0|0|0|0", () =>
            {
                mess = Piece("Mess", 0, 0);
                Sentence(2, 3, PushBoxWordA.Mess, PushBoxWordC.You);
                intro = new GameObject("Title").AddComponent<MoveObject>();
                intro.auto = false;
                intro.loop = false;
                intro.arrayMove = new[] { new MoveAction { time = 2f, x = 5f } };
                new GameObject("Guide").AddComponent<PushGuide>().objs = new[] { intro.gameObject };
            });

            // By 0.7 s the cover's local y has reached 1080, and the "Mess Is You" rule already
            // holds.
            Host.Run(0.7f);
            Assert.Equal(1080f, cover.transform.localPosition.y, 1);
            Assert.True(mess.GetComponent<PushPlayer>().enabled);
            Assert.True(Pub.g_pushNew);
            // While g_pushNew is true, W leaves Mess at the origin.
            Step(KeyCode.W);
            Assert.Equal(Vector3.zero, At(mess));

            // The intro moves x to 5 over 2 s; at 0.7 + 1.5 = 2.2 s it has arrived.
            Host.Run(1.5f);
            Assert.Equal(5f, intro.transform.position.x, 2);
            // 0.7 + 1.5 + 15.2 = 17.4 s, past the 17.3 s intro, so the lock is off and W moves
            // Mess to (0,1,0).
            Host.Run(15.2f);
            Assert.False(Pub.g_pushNew);
            Step(KeyCode.W);
            Assert.Equal(new Vector3(0, 1, 0), At(mess));
            Assert.Empty(Host.Exceptions);
        }

        // P2: You moves up one cell and shoves the Push block ahead of it; input is free again afterwards.
        [Fact]
        public void YouMovesAndPushesTheBlockAhead()
        {
            GameObject mess = null, stone = null;
            Level("4|0|0|0|0|0", () =>
            {
                mess = Piece("Mess", 0, 0);
                stone = Piece("Stone", 0, 1);
                Sentence(2, 5, PushBoxWordA.Mess, PushBoxWordC.You);
                Sentence(2, 7, PushBoxWordA.Stone, PushBoxWordC.Push);
            });
            Host.Frame();

            Step(KeyCode.W);
            Assert.Equal(new Vector3(0, 1, 0), At(mess));
            // The stone goes from (0,1) to (0,2), one cell ahead of the mover.
            Assert.Equal(new Vector3(0, 2, 0), At(stone));
            Assert.False(mess.GetComponent<PushBlock>().IsMoving);
            Assert.False(stone.GetComponent<PushBlock>().IsMoving);

            Step(KeyCode.D);
            Assert.Equal(new Vector3(1, 1, 0), At(mess));
            Assert.Empty(Host.Exceptions);
        }

        // P2: a Stop block in the way keeps You and the pushed block in place.
        [Fact]
        public void StopBlockKeepsBothInPlace()
        {
            GameObject mess = null, stone = null, wall = null;
            Level("4|0|0|0|0|0", () =>
            {
                mess = Piece("Mess", 0, 0);
                stone = Piece("Stone", 0, 1);
                wall = Piece("Wall", 0, 2);
                Sentence(2, 5, PushBoxWordA.Mess, PushBoxWordC.You);
                Sentence(2, 7, PushBoxWordA.Stone, PushBoxWordC.Push);
                Sentence(2, 9, PushBoxWordA.Wall, PushBoxWordC.Stop);
            });
            Host.Frame();

            Step(KeyCode.W);
            // The chain Mess, Stone, Wall is blocked at the wall, so none of the three moves.
            Assert.Equal(Vector3.zero, At(mess));
            Assert.Equal(new Vector3(0, 1, 0), At(stone));
            Assert.Equal(new Vector3(0, 2, 0), At(wall));
            Assert.Empty(Host.Exceptions);
        }

        // P2: a pushed Weak block that is stopped shatters where it stands, and the mover stays.
        [Fact]
        public void BlockedWeakBlockShattersWhereItStands()
        {
            GameObject mess = null, stone = null;
            Level("4|0|0|0|0|0", () =>
            {
                mess = Piece("Mess", 0, 0);
                stone = Piece("Stone", 0, 1);
                Piece("Wall", 0, 2);
                Sentence(2, 5, PushBoxWordA.Mess, PushBoxWordC.You);
                Sentence(2, 7, PushBoxWordA.Stone, PushBoxWordC.Push);
                Sentence(6, 7, PushBoxWordA.Stone, PushBoxWordC.Weak);
                Sentence(2, 9, PushBoxWordA.Wall, PushBoxWordC.Stop);
            });
            Host.Frame();

            Step(KeyCode.W);
            // Unity's bool operator is false for a destroyed object; the smash effect appears at
            // (0,1,0), where the stone stood.
            Assert.False(stone);
            Assert.Equal(Vector3.zero, At(mess));
            Assert.Equal(new Vector3(0, 1, 0), Host.Objects("EffectSmash(Clone)").Single().transform.position);
            // With the stone gone, the next W moves Mess into its old cell (0,1,0).
            Step(KeyCode.W);
            Assert.Equal(new Vector3(0, 1, 0), At(mess));
            Assert.Empty(Host.Exceptions);
        }

        /// <summary>
        /// Reads the alpha of the tile's Sprite child: 1 for a tile in a working sentence, 90/255
        /// otherwise.
        /// </summary>
        static float Alpha(GameObject word) { return word.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a; }

        // P3: "Mess Is You" makes Mess the player and lights its tiles; pushing "Mess" under "Stone Is" turns the
        // stones into Mess, with Mess's look; pushing it on breaks that sentence, whose tiles dim again.
        [Fact]
        public void WordTilesMakeRulesAndTransformStones()
        {
            GameObject mess = null, stone = null, messWord = null;
            GameObject[] you = null, stoneIs = null;
            Level("4|0|0|0|0|0", () =>
            {
                mess = Piece("Mess", 0, 1);
                messWord = Word(1, 1, a: PushBoxWordA.Mess);
                // "Stone" sits at (2,3) above "Is" at (2,2), so a column reading down forms once
                // the Mess tile reaches (2,1).
                stoneIs = new[] { Word(2, 3, a: PushBoxWordA.Stone), Word(2, 2, b: PushBoxWordB.Is) };
                you = Sentence(4, 5, PushBoxWordA.Mess, PushBoxWordC.You);
                stone = Piece("Stone", 8, 0);
            });
            Host.Frame();
            Host.Frame();

            Assert.True(mess.GetComponent<PushPlayer>().enabled);
            Assert.False(stone.GetComponent<PushPlayer>().enabled);
            Assert.All(you, w => Assert.Equal(1f, Alpha(w)));
            Assert.All(stoneIs, w => Assert.Equal(90 / 255f, Alpha(w), 3));

            // D moves Mess from (0,1) to (1,1) and pushes the Mess tile from (1,1) to (2,1),
            // completing Stone Is Mess; the stone at (8,0) takes Mess's name, sprite and rules.
            Step(KeyCode.D);
            Assert.Equal("Mess", stone.name);
            Assert.Same(GameObject.Find("Example/Mess").GetComponent<SpriteRenderer>().sprite,
                stone.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
            Assert.True(stone.GetComponent<PushPlayer>().enabled);
            Assert.All(stoneIs.Concat(new[] { messWord }), w => Assert.Equal(1f, Alpha(w)));

            // A second D pushes the tile on to (3,1) and breaks the column, while the stone, now
            // You as well, steps from (8,0) to (9,0) and keeps its new name.
            Step(KeyCode.D);
            Assert.Equal(new Vector3(3, 1, 0), At(messWord));
            Assert.Equal(new Vector3(9, 0, 0), At(stone));
            Assert.All(stoneIs.Concat(new[] { messWord }), w => Assert.Equal(90 / 255f, Alpha(w), 3));
            Assert.Empty(Host.Exceptions);
        }

        // P4: You reaching Win sets the finish flag and opens one win dialog.
        [Fact]
        public void YouOnWinWins()
        {
            Level("4|0|0|0|0|0", () =>
            {
                Piece("Mess", 0, 0);
                Piece("Door", 0, 1);
                Sentence(2, 5, PushBoxWordA.Mess, PushBoxWordC.You);
                Sentence(2, 7, PushBoxWordA.Door, PushBoxWordC.Win);
            });
            Host.Frame();

            Step(KeyCode.W);
            Assert.True(Pub.g_finish);
            // Exactly one WinDialog clone sits under Canvas/UI.
            Assert.Single(GameObject.Find("Canvas/UI").transform.Cast<Transform>(), t => t.name == "WinDialog(Clone)");
            // 2.5 s later there is still no defeat dialog, so the win is not followed by a loss.
            Host.Run(2.5f);
            Assert.Empty(Host.Objects("DefeatDialog(Clone)"));
            Assert.Empty(Host.Exceptions);
        }

        // P4: pushing "Is" out of "Mess Is You" leaves no player: the defeat dialog opens 2 s later.
        [Fact]
        public void BreakingIsYouLosesAfterTwoSeconds()
        {
            GameObject mess = null;
            Level("4|0|0|0|0|0", () =>
            {
                mess = Piece("Mess", 2, 0);
                // The tiles sit at (1,1), (2,1) and (3,1); moving Mess up from (2,0) pushes "Is"
                // out of (2,1) to (2,2).
                Sentence(1, 1, PushBoxWordA.Mess, PushBoxWordC.You);
            });
            Host.Frame();

            Step(KeyCode.W);
            Assert.False(mess.GetComponent<PushPlayer>().enabled);
            Assert.True(Pub.g_finish);
            // 1.7 s in there is no dialog yet; at 2.0 s there is exactly one, parented under UI.
            Host.Run(1.7f);
            Assert.Empty(Host.Objects("DefeatDialog(Clone)"));
            Host.Run(0.3f);
            Assert.Equal("UI", Host.Objects("DefeatDialog(Clone)").Single().transform.parent.name);
            Assert.Empty(Host.Exceptions);
        }

        // P4: You destroyed by a Defeat block is a defeat as well, once the destroyed player is gone.
        [Fact]
        public void YouDestroyedByDefeatLoses()
        {
            GameObject mess = null;
            Level("4|0|0|0|0|0", () =>
            {
                mess = Piece("Mess", 0, 0);
                Piece("Fire", 0, 1);
                Sentence(2, 5, PushBoxWordA.Mess, PushBoxWordC.You);
                Sentence(2, 7, PushBoxWordA.Fire, PushBoxWordC.Defeat);
            });
            Host.Frame();

            Step(KeyCode.W);
            // Moving up puts Mess on the Defeat fire at (0,1), which destroys it and spawns one
            // crash effect.
            Assert.False(mess);
            Assert.Single(Host.Objects("EffectCrash(Clone)"));
            Host.Run(2f);
            Assert.Single(Host.Objects("DefeatDialog(Clone)"));
            Assert.Empty(Host.Exceptions);
        }

        // P4: after a step, the rules act on the pieces sharing a cell: Sink takes the other, Hot melts Melt,
        // Open and Shut take each other, Strong takes the other, Weak breaks itself.
        [Fact]
        public void DestroyRulesActOnPiecesSharingACell()
        {
            // Each pair shares one cell from x 10 to 18, well away from Mess at (0,0), so the step
            // only sets off the rules and moves none of them.
            GameObject[] pairs = null;
            Level("4|0|0|0|0|0", () =>
            {
                Piece("Mess", 0, 0);
                pairs = new[]
                {
                    Piece("Water", 10, 0), Piece("Stone", 10, 0), Piece("Fire", 12, 0), Piece("Grass", 12, 0),
                    Piece("Door", 14, 0), Piece("Key", 14, 0), Piece("Bomb", 16, 0), Piece("Pipe", 16, 0),
                    Piece("Wall", 18, 0), Piece("Stone", 18, 0),
                };
                Sentence(20, 0, PushBoxWordA.Mess, PushBoxWordC.You);
                Sentence(20, 2, PushBoxWordA.Water, PushBoxWordC.Sink);
                Sentence(20, 4, PushBoxWordA.Fire, PushBoxWordC.Hot);
                Sentence(20, 6, PushBoxWordA.Grass, PushBoxWordC.Melt);
                Sentence(20, 8, PushBoxWordA.Door, PushBoxWordC.Shut);
                Sentence(20, 10, PushBoxWordA.Key, PushBoxWordC.Open);
                Sentence(20, 12, PushBoxWordA.Bomb, PushBoxWordC.Strong);
                Sentence(20, 14, PushBoxWordA.Wall, PushBoxWordC.Weak);
            });
            Host.Frame();

            Step(KeyCode.W);
            // Expected survivors pair by pair: Water stays and Stone sinks, Fire stays and Grass
            // melts, Door and Key are both gone, Bomb stays and Pipe is gone, Wall breaks and
            // Stone stays.
            Assert.Equal(new[] { true, false, true, false, false, false, true, false, false, true },
                pairs.Select(p => (bool)p).ToArray());
            // Mess is untouched and still You, so the level is neither won nor lost.
            Assert.False(Pub.g_finish);
            Assert.Empty(Host.Exceptions);
        }

        // A strong collectible is taken by a player only: a stone on its cell leaves it.
        [Fact]
        public void StrongCollectibleIsLeftByAPieceThatIsNoPlayer()
        {
            GameObject key = null;
            Level("4|0|0|0|0|0", () =>
            {
                Piece("Mess", 0, 0);
                key = Piece("Key", 10, 0);
                Piece("Stone", 10, 0);
                Sentence(20, 0, PushBoxWordA.Mess, PushBoxWordC.You);
                Sentence(20, 2, PushBoxWordA.Key, PushBoxWordC.Collect);
                Sentence(20, 4, PushBoxWordA.Key, PushBoxWordC.Strong);
            });
            Host.Frame();

            Step(KeyCode.W);
            // The key survives and g_key stays false, because the piece on its cell is a stone and
            // not a player.
            Assert.True(key);
            Assert.False(Pub.g_key);
        }

        // Stop and Shut both give the Stop tag: one going off leaves the other's, Push going off leaves Stop's, and
        // the last going off gives the piece back its own tag (a word tile's Push).
        [Fact]
        public void RuleGoingOffKeepsAnotherRulesTagOrRestoresThePiecesOwn()
        {
            GameObject door = null, word = null;
            Level("4|0|0|0|0|0", () => { door = Piece("Door", 0, 0); word = Word(5, 5); });
            Host.Frame();
            // The rules are toggled by hand here, so the tag follows only the rule components.
            door.GetComponent<PushStop>().enabled = true;
            door.GetComponent<PushShut>().enabled = true;
            door.GetComponent<PushPush>().enabled = true;
            // With Stop and Push still on, turning Shut off keeps "Stop".
            door.GetComponent<PushShut>().enabled = false;
            Assert.Equal("Stop", door.tag);
            door.GetComponent<PushPush>().enabled = false;
            Assert.Equal("Stop", door.tag);
            // Shut on and Stop off: Shut alone still gives "Stop".
            door.GetComponent<PushShut>().enabled = true;
            door.GetComponent<PushStop>().enabled = false;
            Assert.Equal("Stop", door.tag);
            door.GetComponent<PushShut>().enabled = false;
            // With all rules off, the tag returns to "Untagged", since Piece sets no tag of its
            // own.
            Assert.Equal("Untagged", door.tag);
            word.GetComponent<PushPush>().enabled = true;
            word.GetComponent<PushPush>().enabled = false;
            // A word tile gets back the "Push" tag that Word set on it.
            Assert.Equal("Push", word.tag);
        }
    }
}
