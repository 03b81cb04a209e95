/*
 * Drives a fire's size from fireRange in 0..1. Each external call to updateTopFire grows it,
 * optionally shrinks it, then maps it to a flame lifetime, a flame height and a collider offset.
 * Once it drops below 0.1, the fire reports finished, stops its smoke and switches its whole
 * object off 20 seconds later.
 */
using UnityEngine;
using UnityEngine.Events;
public class TopFire : MonoBehaviour
{
    [Range(0f, 1f)]
    public float fireRange;
    public float firePillarLifetime_Min;
    public float firePillarLifetime_Max = 1.8f;
    public float result1;

    public float parentY_Min = 2.44f;
    public float parentY_Max;
    public float result2;

    public float colliderPosX_Min = 0.5f;
    public float colliderPosX_Max = 10f;
    public float result3;

    public Transform parentFire;
    public Transform colliderParent;
    public ParticleSystem fireTop;
    public ParticleSystem smoke;

    public GameObject parentFireAll;

    public float currentSpeed;
    public float currentSize;

    public bool doDecrease;

    /// <summary>
    /// Adds increaseSpeed per call and caps the value at 1.
    /// </summary>
    public void increase()
    {
        fireRange += increaseSpeed;
        if (fireRange > 1f)
        {
            fireRange = 1f;
        }
    }

    public UnityEvent finish;

    void decrease()
    {
        fireRange -= decreaseSpeed;
        // This check runs before the clamp to 0. blockAll makes later updateTopFire calls return
        // early, so finish fires once. With equal default speeds, increase and decrease cancel out
        // and fireRange stays where it is.
        if (fireRange < 0.1f)
        {
            finish.Invoke();
            blockAll = true;
            var em1 = smoke.emission;
            em1.rateOverTime = 0f;
            Invoke("offAll", 20f);
        }
        if (fireRange < 0f)
        {
            fireRange = 0f;
        }
    }

    void offAll()
    {
        parentFireAll.SetActive(false);
    }

    public bool blockAll;

    public void updateTopFire()
    {
        if (blockAll)
        {
            return;
        }

        increase();
        if (doDecrease)
        {
            decrease();
        }

        //update pozice se jmenem nulla vrchni plamen
        float lifetime = Mathf.Lerp(firePillarLifetime_Min, firePillarLifetime_Max, fireRange);
        float parentY = Mathf.Lerp(parentY_Min, parentY_Max, fireRange);
        float colliderPosX = Mathf.Lerp(colliderPosX_Min, colliderPosX_Max, fireRange);

        // With the defaults and fireRange 0.5, the results are lifetime 0.9, parent height 1.22
        // and collider X 5.25.
        result1 = lifetime;
        result2 = parentY;
        result3 = colliderPosX;

        // Only the flame parent's Y and the collider parent's X change; the other axes keep their
        // current values.
        parentFire.localPosition = new Vector3(parentFire.localPosition.x, parentY, parentFire.localPosition.z);

        //update pozice boxCollideru
        colliderParent.localPosition = new Vector3(colliderPosX, colliderParent.localPosition.y, colliderParent.localPosition.z);

        //upadte lifetime vrchniho plamene part1
        var main1 = fireTop.main;
        main1.startLifetime = lifetime;
    }

    void setStartSpeed()
    {
        var main1 = fireTop.main;
        main1.startSpeed = currentSpeed;
    }
    void setStartSize()
    {
        var main1 = fireTop.main;
        main1.startSize = currentSize;
    }

    public float levelStartSpeed = 5f;
    public float levelStartSize = 1.6f;
    void setLevelStartVals()
    {
        var main1 = fireTop.main;
        main1.startSpeed = levelStartSpeed;
        main1.startSize = levelStartSize;
    }

    /// <summary>
    /// Applies the level start speed and size to the top flame's particle system once.
    /// </summary>
    void Start()
    {
        setLevelStartVals();
    }

    public float increaseCoef = 0.01f;
    public float increaseSpeed = 0.001f;
    public float decreaseSpeed = 0.001f;
    void Update()
    {

       
    }
}
