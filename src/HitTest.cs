/*
 * Casts two forward rays each physics step and reacts to the tagged object each ray hits, but only
 * while hit checks are on. TopFire hits set topFire's decrease flag before each of its two
 * updates, MainFire hits build a steam counter that decays by one per step, and Explosion and
 * Pencil hits pass a hit on. Once the counter passes hitPointsForSteam, steam starts, further
 * starts are blocked, and a delayed call four seconds later resets it all.
 */
using UnityEngine;
using UnityEngine.Events;

public class HitTest : MonoBehaviour
{
    public Transform direction1;
    public Transform direction2;
    public bool doCheckHit;
    public bool suda;
    public TopFire topFire;

    public ParticleSystem steamPS;

    public int hitPointsForSteam = 120;
    /// <summary>
    /// Each ray on the main fire adds 3 and each step subtracts 1, so one ray held on it nets +2
    /// per step: with the default 120, the counter reaches 122 and starts steam after 61 steps.
    /// </summary>
    public int mainFireSteam;

    /// <summary>
    /// Keeps steam from restarting until steamUnblck clears it.
    /// </summary>
    public bool steamBlock;

    public UnityEvent onSteamON;
    public UnityEvent onSteamOFF;

    public int hitPointsForExp = 120;
    public test vybuch;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void setHitOff()
    {
        doCheckHit = false;
    }

    public void setHitOn()
    {
        doCheckHit = true;
    }

    void FixedUpdate()
    {
        // Each ray's result is applied by its own updateTopFire call, since the second ray
        // overwrites the flag.
        if (checkHit1() == 1)
        {
            topFire.doDecrease = true;
        }
        else
        {
            topFire.doDecrease = false;
        }

        topFire.updateTopFire();

        if (checkHit2() == 1)
        {
            topFire.doDecrease = true;
        }
        else
        {
            topFire.doDecrease = false;
        }
        topFire.updateTopFire();

        mainFireSteam--;


        // Without hits the decrement would drive the counter below zero.
        if (mainFireSteam < 0)
        {
            mainFireSteam = 0;
        }

        if (mainFireSteam > hitPointsForSteam)
        {
            if (!steamBlock)
            {
                var em = steamPS.emission;
                em.rateOverTime = 10;
                steamBlock = true;
                // Invoked by name, so this string must match the method name.
                Invoke("steamUnblck", 4f);
                onSteamON.Invoke();
            }
        }

    }

    void steamUnblck()
    {
        mainFireSteam = 0;
        steamBlock = false;
        var em = steamPS.emission;
        em.rateOverTime = 0;
        onSteamOFF.Invoke();
    }

    int checkHit1()
    {
        RaycastHit hit;
        if (Physics.Raycast(direction1.position, direction1.TransformDirection(Vector3.forward), out hit, Mathf.Infinity))
        {
            int rV = 0;

            // The ray is still cast, but hits have no effect and the decrease flag stays off.
            if (!doCheckHit)
            {
                return 0;
            }

            // A transform has one tag, so at most one branch runs; FixedUpdate only distinguishes
            // result 1.
            if (hit.transform.tag == "TopFire")
            {
                rV = 1;
                hit.transform.GetComponent<ColiderTopFireID>().hitColl();
            }

            if (hit.transform.tag == "MainFire")
            {
                rV = 2;
                mainFireSteam += 3;
            }

            if (hit.transform.tag == "Explosion")
            {
                rV = 3;
                vybuch.addHit();
            }

            if (hit.transform.tag == "Pencil")
            {
                rV = 4;
                hit.transform.GetComponent<Tuzkovani>().addHit();
            }

            return rV;
        }

        return 0;

    }
    /// <summary>
    /// Same as checkHit1, cast from direction2.
    /// </summary>
    int checkHit2()
    {
        RaycastHit hit;
        if (Physics.Raycast(direction2.position, direction2.TransformDirection(Vector3.forward), out hit, Mathf.Infinity))
        {
            int rV = 0;

            if (!doCheckHit)
            {
                return 0;
            }

            if (hit.transform.tag == "TopFire")
            {
                rV = 1;
                hit.transform.GetComponent<ColiderTopFireID>().hitColl();
            }

            if (hit.transform.tag == "MainFire")
            {
                rV = 2;
                mainFireSteam += 3;
            }

            if (hit.transform.tag == "Explosion")
            {
                rV = 3;
                vybuch.addHit();
            }

            if (hit.transform.tag == "Pencil")
            {
                rV = 4;
                hit.transform.GetComponent<Tuzkovani>().addHit();
            }

            return rV;
        }

        return 0;

    }

    
    // Update is called once per frame
    void Update()
    {
        
    }
}
