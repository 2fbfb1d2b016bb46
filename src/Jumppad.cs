/*
 * Plays a sound and sets the entering controller's vertical force to jumpMagnitude.
 */
using UnityEngine;

public class Jumppad : MonoBehaviour {
    public AudioSource jumppad;
	public float jumpMagnitude = 20f;

	public void ControllerEnter2D(CharacterController2D controller)
	{
        jumppad.Play();
		controller.SetVerticalForce(jumpMagnitude);
	}

}
