/*
 * Makes up to three lights flicker: one second after Start, each light gets a random intensity
 * from 0 to 15 and reschedules itself 0.1 to 0.3 seconds later.
 */
using UnityEngine;

public class Lights : MonoBehaviour
{
    public bool on = true;
    public Light La;
    public Light Lb;
    public Light Lc;

    void Start()
    {
        // With on false no chain starts, and the lights keep their scene intensities.
        if (!on)
        {
            return;
        }
        Invoke("la", 1f);
        Invoke("lb", 1f);
        Invoke("lc", 1f);
    }

    void la()
    {
        La.intensity = Random.Range(0f, 15f);
        Invoke("la", Random.Range(0.1f, 0.3f));
    }
    void lb()
    {
        Lb.intensity = Random.Range(0f, 15f);
        Invoke("lb", Random.Range(0.1f, 0.3f));
    }
    void lc()
    {
        Lc.intensity = Random.Range(0f, 15f);
        Invoke("lc", Random.Range(0.1f, 0.3f));
    }

    void Update()
    {

    }
}
