using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Tests
{
    /// <summary>The objects a level or the hub holds, built as the scenes hold them.</summary>
    public abstract class LevelSceneTest : GameTest
    {
        protected static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        /// <summary>The player: Player with its check points and sprite, a body and a collider.</summary>
        protected static GameObject NewPlayer()
        {
            GameObject player = new GameObject("Player") { tag = "Player" };
            Child(player, "GroundCheck");
            Child(player, "CeilingCheck");
            GameObject sprite = Child(player, "Sprite");
            sprite.AddComponent<Animator>();
            sprite.AddComponent<SpriteRenderer>();
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<Player>();
            return player;
        }

        /// <summary>GM on "Global", the AudioManager and "Canvas/UI"; returns "Global".</summary>
        protected static GameObject NewGlobal()
        {
            GameObject global = new GameObject("Global");
            global.AddComponent<GM>();
            new GameObject("AudioManager").AddComponent<AudioManager>();
            Child(new GameObject("Canvas"), "UI");
            return global;
        }

        protected static Text NewText(GameObject parent, string name)
        {
            return Child(parent, name).AddComponent<Text>();
        }

        protected static void SeedRecord(string record)
        {
            PlayerPrefs.SetString("data_save_" + Pub.g_dataIndex, record);
        }

        protected static string RecordField(int index)
        {
            return PlayerPrefs.GetString("data_save_" + Pub.g_dataIndex).Split('|')[index];
        }

        /// <summary>Registers a prefab of that name holding nothing but itself.</summary>
        protected static void PlainPrefab(string path)
        {
            Host.Prefab(path, () => new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
        }

        protected static Transform DialogUnderUI(string name)
        {
            return GameObject.Find("Canvas/UI").transform.Find(name + "(Clone)");
        }
    }
}
