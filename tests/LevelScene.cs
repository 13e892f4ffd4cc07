/*
 * Builds the objects a level scene provides, so the Player and level scripts find them by name,
 * tag or path when they start. Build returns the Player component and writes its ground layer mask
 * directly, while Box, Mover and Step make tagged collider boxes and one-pass movers from a list
 * of steps.
 */
using System.Reflection;
using StandIn;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// What a level scene holds around the player: GM on "Global", the AudioManager, the main camera "Camera" (following the player) and "Canvas/UI", the
    /// defeat and win dialog prefabs, and the player with its check points, sprite, body and both colliders.
    /// Call inside Host.Build.
    /// </summary>
    internal static class LevelScene
    {
        /// <summary>
        /// The default mask 1 is bit 0, which is layer 0 (Default), so plain boxes count as ground.
        /// </summary>
        public static Player Build(Vector3 playerAt, int groundMask = 1)
        {
            Host.Prefab("Prefabs/UI/DefeatDialog", () => new GameObject("DefeatDialog"));
            Host.Prefab("Prefabs/UI/WinDialog", () => new GameObject("WinDialog"));
            new GameObject("Global").AddComponent<GM>();
            new GameObject("AudioManager").AddComponent<AudioManager>();
            GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
            // Z of -10 keeps the camera in front of the 2D objects at z 0 while it starts centred
            // on the player.
            camera.transform.position = new Vector3(playerAt.x, playerAt.y, -10f);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraScript>();
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            new GameObject("UI").transform.parent = canvas.transform;

            GameObject go = new GameObject("Player") { tag = "Player" };
            go.transform.position = playerAt;
            Child(go, "GroundCheck", new Vector3(0f, -0.5f, 0f));
            Child(go, "CeilingCheck", new Vector3(0f, 0.5f, 0f));
            GameObject sprite = Child(go, "Sprite", Vector3.zero);
            sprite.AddComponent<Animator>();
            sprite.AddComponent<SpriteRenderer>();
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<BoxCollider2D>();
            go.AddComponent<PolygonCollider2D>();
            Player player = go.AddComponent<Player>();
            // m_WhatIsGround is a private instance field of Player; if it is renamed, GetField
            // returns null and SetValue throws a NullReferenceException.
            typeof(Player).GetField("m_WhatIsGround", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, (LayerMask)groundMask);
            return player;
        }

        static GameObject Child(GameObject parent, string name, Vector3 local)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            child.transform.localPosition = local;
            return child;
        }

        public static GameObject Box(string name, Vector3 at, string tag = "Untagged", int layer = 0)
        {
            GameObject go = new GameObject(name) { tag = tag, layer = layer };
            go.transform.position = at;
            go.AddComponent<BoxCollider2D>();
            return go;
        }

        public static MoveObject Mover(string name, bool auto, params MoveAction[] steps)
        {
            MoveObject mover = new GameObject(name).AddComponent<MoveObject>();
            mover.auto = auto;
            // Looping is forced off, so the steps run once, while auto is left to the caller.
            mover.loop = false;
            mover.arrayMove = steps;
            return mover;
        }

        /// <summary>
        /// Only packs the arguments into a MoveAction; whatever is not passed stays 0.
        /// </summary>
        public static MoveAction Step(ActionType type, float time, float x = 0f, float y = 0f, float speed = 0f)
        {
            return new MoveAction { type = type, time = time, x = x, y = y, speed = speed };
        }
    }
}
