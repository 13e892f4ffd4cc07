/*
 * Serializable data for one move step: type, time, speed, x, y, z and an ease that defaults to
 * Linear.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class MoveAction
{
    public ActionType type;

    public float time;
    public float speed;

    public float x;
    public float y;
    public float z;

    public Ease ease = Ease.Linear;
}
