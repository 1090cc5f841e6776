using UnityEngine;

[RequireComponent(typeof (ParticleSystem))]

public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f; //Seconds left until effect stops
    float t;

    void OnEnable()
    {
        // Resetting here rather than in Start gives a reactivated object the full countdown again.
        t = effectDuration;
    }

    void Update ()
    {
        if (t > 0)
        {
            t -= Time.deltaTime;

            // Runs once, because t then stays at or below zero until the next enable.
            if (t <= 0){ // Stop Effect
                GetComponent<ParticleSystem>().Stop(true);
                //Disabled movement script if there is one on object
                CFX_Demo_Translate script = gameObject.GetComponent<CFX_Demo_Translate>();
                if (script != null)
                    script.enabled = false;
            }
        }
    }
}
