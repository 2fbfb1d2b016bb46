/*
 * Callback contract for objects told when a player respawns at a given checkpoint.
 */
using UnityEngine;

public interface IPlayerRespawnListener
{
	void OnPlayerRespawnInThisCheckpoint(Checkpoint checkpoint, Player player);
}
