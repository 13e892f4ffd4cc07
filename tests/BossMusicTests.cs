/*
 * Runs BossMusic under a GM with one note prefab and two clips of 3 s and 4 s, and watches the
 * objects named "note" to check the pool. Forty notes are made on the first frame and all are
 * inactive by 0.1 s. Later notes are the same 40 objects switched back on, since the total never
 * grows.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BossMusicTests : GameTest
    {
        // B11: the boss fight's notes come from the object pool: the 40 made at the start are collected and then
        // reused, each new note appearing at the position, scaled by the volume, and collected within 5 s.
        [Fact]
        public void NotesAreReusedFromThePool()
        {
            // The note's "Look" child carries the renderer and the collider; the test checks that
            // the collider is enabled again on reused notes.
            GameObject note = Host.Prefab("Prefabs/Note", () =>
            {
                GameObject n = new GameObject("Note");
                GameObject look = new GameObject("Look");
                look.transform.parent = n.transform;
                look.AddComponent<SpriteRenderer>();
                look.AddComponent<BoxCollider2D>();
                return n;
            });
            Host.Build(() =>
            {
                new GameObject("Global").AddComponent<GM>();
                GameObject position = new GameObject("Position");
                position.transform.position = new Vector3(10f, 2f, 0f);
                BossMusic music = new GameObject("BossMusic").AddComponent<BossMusic>();
                music.gameObject.AddComponent<AudioSource>();
                music.profebNotes = new[] { note };
                music.position = position;
                music.clips = new[] { new AudioClip(3f), new AudioClip(4f) };
            });
            // The volume is set to 0.5 before the first frame, and each note shown afterwards is
            // expected to have that value as its scale on every axis.
            AudioListener.volume = 0.5f;

            Host.Frame(0.02f);
            Assert.Equal(40, Host.Objects("note").Length);
            Host.Run(0.08f, 0.02f);
            Assert.All(Host.Objects("note"), n => Assert.False(n.activeSelf));

            // A 0.03 s frame shows five notes while the count stays at 40, so the five come from
            // the pool. Their x of 10 is the Position object's x.
            Host.Frame(0.03f);
            GameObject[] shown = Host.Objects("note").Where(n => n.activeSelf).ToArray();
            Assert.Equal(5, shown.Length);
            Assert.Equal(40, Host.Objects("note").Length);
            Assert.All(shown, n => Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), n.transform.localScale));
            Assert.All(shown, n => Assert.Equal(10f, n.transform.position.x, 0));

            bool[] collected = new bool[shown.Length];
            // 102 frames of 0.05 s cover 5.1 s. Each shown note only has to go inactive at some
            // point in that span, so a note that is reused again afterwards still counts as
            // collected.
            for (int frame = 0; frame < 102; frame++)
            {
                Host.Frame(0.05f);
                for (int i = 0; i < shown.Length; i++) collected[i] |= !shown[i].activeSelf;
            }
            Assert.All(collected, Assert.True);
            // Reused notes collide again.
            Assert.All(Host.Objects("note").Where(n => n.activeSelf),
                n => Assert.True(n.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled));
            Assert.Empty(Host.Exceptions);
        }
    }
}
