/*
 * Applies three kinds of time penalty. Each show method adds its seconds to the Time counter,
 * activates a pair of objects and hides them again 8 seconds later. Each kind is charged at most
 * once, because its blok flag is set and nothing here clears it.
 */
using UnityEngine;
using UnityEngine.Events;

public class mIST : MonoBehaviour
{
    public Time tt;
    public GameObject pP1;
    public GameObject pP2;
    public GameObject pO1;
    public GameObject pO2;
    public GameObject pC1;
    public GameObject pC2;
    /// <summary>
    /// Seconds passed to Time.addPenalty, e.g. 40 for showClona with the defaults.
    /// </summary>
    public int penalizacePulzy = 20;
    public int penalizaceOhen = 30;
    public int penalizaceClona = 40;
    public bool blokP;
    public bool blokO;
    public bool blokC;

    public void showClona()
    {
        if (blokC)
        {
            return;
        }
        blokC = true;
        pC1.SetActive(true); pC2.SetActive(true);
        tt.addPenalty(penalizaceClona);
        Invoke("hideClona", 8f);
    }

    public void hideClona()
    {
        pC1.SetActive(false); pC2.SetActive(false);
    }

    public void showOhen()
    {
        if (blokO)
        {
            return;
        }
        blokO = true;
        pO1.SetActive(true);pO2.SetActive(true);
        tt.addPenalty(penalizaceOhen);
        Invoke("hideOhen", 8f);
    }

    public void hideOhen()
    {
        pO1.SetActive(false); pO2.SetActive(false);
    }

    public void showPulzy()
    {
        if (blokP)
        {
            return;
        }
        blokP = true;
        pP1.SetActive(true);pP2.SetActive(true);
        tt.addPenalty(penalizacePulzy);
        Invoke("hidePulzy", 8f);
    }

    public void hidePulzy()
    {
        pP1.SetActive(false);
        pP2.SetActive(false);
    }

    /// <summary>
    /// Hides all three pairs at once; pending hide calls still run and the flags stay set.
    /// </summary>
    public void offAll()
    {
        hideClona();
        hideOhen();
        hidePulzy();
    }


    void Start()
    {

    }

    void Update()
    {

    }


}
