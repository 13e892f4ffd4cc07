using StandIn;
using UnityEngine;

namespace Tests
{
    /// <summary>What every level scene holds for the player's jobs: GM on "Global", the sounds, the camera and the
    /// player with its check points, sprite, body and colliders. Call inside Host.Build.</summary>
    static class LevelScene
    {
        internal static GameObject Build(Vector3 playerAt)
        {
            new GameObject("Global").AddComponent<GM>();
            new GameObject("AudioManager").AddComponent<AudioManager>();
            new GameObject("Camera");
            new GameObject("UI").transform.parent = new GameObject("Canvas").transform;
            Host.Prefab("Prefabs/UI/DefeatDialog", () => new GameObject("DefeatDialog"));
            GameObject player = new GameObject("Player") { tag = "Player" };
            foreach (string part in new[] { "GroundCheck", "CeilingCheck", "Sprite" })
                new GameObject(part).transform.parent = player.transform;
            player.transform.position = playerAt;
            player.transform.Find("Sprite").gameObject.AddComponent<Animator>();
            player.transform.Find("Sprite").gameObject.AddComponent<SpriteRenderer>();
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<PolygonCollider2D>();
            player.AddComponent<Player>();
            return player;
        }

        internal static MoveObject Mover(string name, bool auto, params MoveAction[] steps)
        {
            MoveObject mover = new GameObject(name).AddComponent<MoveObject>();
            mover.auto = auto;
            mover.loop = false;
            mover.arrayMove = steps;
            return mover;
        }

        internal static MoveAction Step(ActionType type, float time, float x = 0f, float y = 0f, float speed = 0f)
        {
            return new MoveAction { type = type, time = time, x = x, y = y, speed = speed };
        }
    }
}
