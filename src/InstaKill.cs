using UnityEngine;

public class InstaKill : MonoBehaviour 
{
	/// <summary>
	/// Sent each frame while another object stays within a trigger collider
	/// attached to this object (2D physics only).
	/// </summary>
	/// <param name="other">The other Collider2D involved in this collision.</param>
	public void OnTriggerStay2D(Collider2D other)
	{
		var player = other.GetComponent<Player>();
		if (player == null)
			return;
			LevelManager.Instance.KillPlayer();
	}
}
