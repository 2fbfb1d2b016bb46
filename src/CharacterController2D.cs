using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
	Vector2 _velocity;

	public Vector2 Velocity { get { return _velocity; } }

	public void SetVerticalForce(float y)
	{
		_velocity.y = y;
	}

	/// <summary>
	/// Hands itself to the trigger's object, so a jumppad can launch it.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D other)
	{
		other.SendMessage("ControllerEnter2D", this, SendMessageOptions.DontRequireReceiver);
	}
}
