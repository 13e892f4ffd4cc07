using UnityEngine;

/// <summary>
/// State of a 3D wall step: whether it has been stepped on and whether it can be jumped from.
/// </summary>
public class Wall : MonoBehaviour
{
    public bool isStepped;
    public bool isJump;
}
