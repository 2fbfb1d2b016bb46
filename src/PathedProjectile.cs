/*
 * Moves toward its destination at _speed units per second, and Initialize must run before the
 * first Update because _destination is read there. On arrival, meaning a squared distance of at
 * most 0.0001 (0.01 units), or on any damage, it spawns the optional effect and destroys itself.
 */
using UnityEngine;

public class PathedProjectile : MonoBehaviour, ITakeDamage
{
	Transform _destination;
	float _speed;
    AudioSource shot;
	public GameObject DestroyEffect;

    public void Initialize(Transform destination, float speed)
	{
		this._destination = destination;
		this._speed = speed;
	}

	void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, _destination.position, Time.deltaTime * _speed);
		var sqrDistance = (_destination.transform.position - transform.position).sqrMagnitude;
		if (sqrDistance > 0.0001f)
			return;

		if (DestroyEffect != null)
			Instantiate(DestroyEffect, transform.position, transform.rotation);

		Destroy(gameObject);
	}

	public void TakeDamage(int damage)
	{
		if (DestroyEffect != null)
			Instantiate(DestroyEffect, transform.position, transform.rotation);

		Destroy(gameObject);
	}
}
