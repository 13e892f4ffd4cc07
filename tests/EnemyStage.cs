using UnityEngine;

namespace Tests
{
    /// <summary>What the levels with bosses and enemies hold around them, built as their scenes hold it.</summary>
    static class EnemyStage
    {
        /// <summary>Global (GM, the speech bubble prefab), AudioManager, Bgm, the main camera, "Canvas" with UI and
        /// Bubbles, CanvasEffect.</summary>
        public static void Build()
        {
            GameObject global = new GameObject("Global");
            global.AddComponent<GM>();
            global.AddComponent<GlobalProfeb>().profebBubble = StandIn.Host.Prefab("Prefabs/UI/Bubble", () =>
            {
                Bubble bubble = new GameObject("Bubble").AddComponent<Bubble>();
                bubble.text = new GameObject("Text").AddComponent<UnityEngine.UI.Text>();
                bubble.bordor = new GameObject("Bordor").AddComponent<UnityEngine.UI.Image>();
                bubble.text.transform.parent = bubble.transform;
                bubble.bordor.transform.parent = bubble.transform;
                return bubble.gameObject;
            });
            new GameObject("AudioManager").AddComponent<AudioManager>();
            new GameObject("Bgm").AddComponent<AudioSource>();
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            new GameObject("UI").transform.parent = canvas.transform;
            new GameObject("Bubbles").transform.parent = canvas.transform;
            new GameObject("CanvasEffect").AddComponent<Canvas>();
        }

        /// <summary>A character as the player, the boss and the hero are built: a body, a collider and the
        /// GroundCheck, CeilingCheck and Sprite (Animator) children.</summary>
        public static GameObject Character(string name, Vector3 position)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider2D>();
            foreach (string part in new[] { "GroundCheck", "CeilingCheck", "Sprite" })
                new GameObject(part).transform.parent = go.transform;
            go.transform.Find("Sprite").gameObject.AddComponent<Animator>();
            go.transform.Find("Sprite").gameObject.AddComponent<SpriteRenderer>();
            go.transform.position = position;
            return go;
        }

        /// <summary>The player, tagged Player, with its Player script.</summary>
        public static Player Player(Vector3 position)
        {
            GameObject go = Character("Player", position);
            go.tag = Pub.STRING_TAG_PLAYER;
            return go.AddComponent<Player>();
        }

        /// <summary>A ground box, tagged Ground, with its top at y 0 from x - width/2 to x + width/2.</summary>
        public static GameObject Ground(float x, float width)
        {
            GameObject go = new GameObject("Ground") { tag = Pub.STRING_TAG_GROUND };
            go.AddComponent<BoxCollider2D>();
            go.transform.position = new Vector3(x, -0.5f, 0f);
            go.transform.localScale = new Vector3(width, 1f, 1f);
            return go;
        }

        /// <summary>Sets a serialized field as the scene holds it (m_WhatIsGround and the like).</summary>
        public static void Serialized(object script, string field, object value)
        {
            script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(script, value);
        }

        /// <summary>The win and defeat dialogs as prefabs (their own scripts are the dialogs' job).</summary>
        public static void Dialogs()
        {
            StandIn.Host.Prefab("Prefabs/UI/WinDialog", () => new GameObject("WinDialog"));
            StandIn.Host.Prefab("Prefabs/UI/DefeatDialog", () => new GameObject("DefeatDialog"));
        }

        /// <summary>The dialog of that name under Canvas/UI, if the game opened one.</summary>
        public static GameObject Dialog(string name)
        {
            return GameObject.Find("Canvas/UI/" + name + "(Clone)");
        }

        /// <summary>A UI element that the scripts tween (RectTransform and Image).</summary>
        public static GameObject UiImage(string name)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.AddComponent<UnityEngine.UI.Image>();
            return go;
        }
    }
}
