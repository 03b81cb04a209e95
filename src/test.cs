/*
 * Moves exp along Z from expZStart to expZEnd in FixedUpdate after a delayed start, until enough
 * hits stop it or it reaches the end. Both outcomes fire their event and set expBlok. After 1
 * second they stop the colliders and particles, then hide exp 5.5 seconds later.
 */
using UnityEngine;
using UnityEngine.Events;
public class test : MonoBehaviour
{
    [Range(0, 1)]
    public float expRange;
    public float expZStart = 2.87f;
    public float expZEnd = -7.31f;
    public bool expBlok;

    /// <summary>
    /// Added once per physics step; with 0.01 the run takes about 100 steps, near 2 seconds at
    /// Unity's default 0.02 second step.
    /// </summary>
    public float delta = 0.01f;

    /// <summary>
    /// Seconds after Start before doExp shows exp and sh and hides door; cancelExp stops this if it
    /// runs first.
    /// </summary>
    public float delay = 10f;

    public UnityEvent expStarted;
    public UnityEvent expEliminated;
    public UnityEvent expUnStoped;
    public UnityEvent expHide;

    public GameObject exp;
    public GameObject door;
    public GameObject sh;
    public int hitsLimit = 100;
    public ParticleSystem ps1;
    public ParticleSystem ps2;
    public GameObject col1;
    public GameObject col2;

    public void cancelExp()
    {
        CancelInvoke("doExp");
    }

    public int hits;
    /// <summary>
    /// The strict comparison needs hitsLimit + 1 hits; once the front is stopped or has run out,
    /// further hits change nothing.
    /// </summary>
    public void addHit()
    {
        hits++;
        if (hits > hitsLimit && !expBlok)
        {
            expEliminated.Invoke(); expBlok = true; Invoke("hideParticles", 1f);

        }
    }

    void Start()
    {
        Invoke("doExp", delay);
    }

    void OnEnable()
    {
        expStarted.Invoke();
    }

    void FixedUpdate()
    {
        if (expBlok)
        {
            return;
        }

        expRange += delta;

        // Mathf.Lerp clamps t, so exp stops at expZEnd even on the step where expRange passes 1.
        if (expRange > 1)
        {
            expUnStoped.Invoke(); expBlok = true; Invoke("hideParticles", 1f);

        }

        exp.transform.position = new Vector3(exp.transform.position.x,
            exp.transform.position.y,
            Mathf.Lerp(expZStart, expZEnd, expRange));

    }

    public void hideParticles()
    {
        col1.SetActive(false); col2.SetActive(false);
        var em = ps1.emission;
        var em2 = ps2.emission;
        em.rateOverTime = 0f;
        em2.rateOverTime = 0f;
        Invoke("partOff", 5.5f);
    }

    public void partOff()
    {
        expHide.Invoke();
        exp.SetActive(false);
    }

    void doExp()
    {
        expBlok = false;
        exp.SetActive(true);
        sh.SetActive(true); door.SetActive(false);
    }

    void Update()
    {

    }
}
