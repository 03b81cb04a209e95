/*
 * Counts hits. On the first hit past neededHits (the sixth with the default 5), it fires
 * onFinished, sets the particle start size and deactivates its own object.
 */
using UnityEngine;
using UnityEngine.Events;

public class Tuzkovani : MonoBehaviour
{
    public GameObject next;
    public int neededHits = 5;
    public float size = 2f;
    public int curentHit;
    public bool blok;
    public UnityEvent onFinished;
    public ParticleSystem ps;
    public void addHit()
    {
        curentHit++;
        if (curentHit > neededHits)
        {
            if (blok){return; }blok = true;
            onFinished.Invoke();
            var main = ps.main;
            main.startSize = size;
            gameObject.SetActive(false);
        }
    }

    void Start()
    {

    }


    void Update()
    {

    }
}
