/*
 * Destroys its particle-effect object once the system stops playing, checking once per real-time
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
    ParticleSystem thisParticleSystem;
    void Awake()
    {
        thisParticleSystem = gameObject.GetComponent<ParticleSystem>();
        StartCoroutine(IsPlaing());
    }
    IEnumerator IsPlaing()
    {
        while (thisParticleSystem.isPlaying)
        {
            yield return new WaitForSecondsRealtime(1f);
        }
        Destroy(gameObject);

    }
}
