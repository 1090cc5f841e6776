/*
 * Every half second after being enabled, checks whether the particle system, including its
 * children, is still alive; once it has finished, the object is deactivated or destroyed.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (ParticleSystem))]

public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate; 

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        ParticleSystem ps  = GetComponent<ParticleSystem>();
        while (ps != null)
        {
            yield return new WaitForSeconds(0.5f);

            if (!ps.IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    // Deactivating keeps the object for reuse; OnEnable starts a fresh check the
                    // next time it is enabled.
                    this.gameObject.SetActive(false);
                }
                else
                {
                    GameObject.Destroy(this.gameObject);
                }

                break;
            }
        }
    }
}
