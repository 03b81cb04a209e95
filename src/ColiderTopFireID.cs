/*
 * Counts hits on a box collider and switches both the collider and a sprite off for three seconds
 * once the count climbs past statusEnd faster than the per-step decay drains it.
 */
using UnityEngine;

public class ColiderTopFireID : MonoBehaviour
{
    public MeshRenderer mr;
    public BoxCollider bc;
    public int status;
    public int statusEnd = 200;
    public bool block;
    public SpriteRenderer kapka;

    public void hitColl()
    {
        if (block)
        {
            return;
        }
        status += 3;
        // Each hit adds 3 and FixedUpdate takes back 1 per step, so with statusEnd 200 it takes 67
        // hits with no decay in between to trip (201 > 200).
        if (status > statusEnd)
        {
            bc.enabled = false;
            kapka.enabled = false;
            block = true;
            Invoke("resetColl", 3f);
        }
    }

    void resetColl()
    {
        bc.enabled = true; kapka.enabled = true;
        block = false;
        status = 0;
    }

    void Start()
    {

    }

    
    void FixedUpdate()
    {
        status--;
        if (status < 0)
        {
            status = 0;
        }
    }
    void Update()
    {
        
    }
}
