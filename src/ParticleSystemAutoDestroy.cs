using UnityEngine;
/// <summary>
/// Removes its own GameObject once the attached particle system has no live particles left.
/// </summary>
public class ParticleSystemAutoDestroy : MonoBehaviour
{
    private ParticleSystem ps;
    // Start is called before the first frame update
    public void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    public void Update()
    {
        // The null check skips objects without a ParticleSystem.
        if (ps && !ps.IsAlive())
            Destroy(gameObject);
    }
}
