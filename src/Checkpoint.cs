/*
 * Player entry ends the level at an end checkpoint; elsewhere it sets the respawn point.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
	public checkpointState state;

	public void OnTriggerEnter2D(Collider2D other)
	{
		if (other.GetComponent<Player>() == null)
			return;

		if (state == checkpointState.stateEnd)
			LevelManager.Instance.EndLevel();
		else
			LevelManager.Instance.SetCheckpoint(this);
	}
}
