using UnityEngine;

/// <summary>
/// Marks the player, so that hazards and checkpoints know it from anything else.
/// </summary>
public class Player : MonoBehaviour
{
}
