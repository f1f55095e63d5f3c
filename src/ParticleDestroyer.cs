/*
 * Destroys its GameObject on the first frame its ParticleSystem reports stopped, checking each
 * frame.
 */
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{
    private ParticleSystem system;

    void Start()
    {
        system = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (system.isStopped)
            Destroy(gameObject);
    }
}
