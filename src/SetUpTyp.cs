/*
 * Starts one of three modes. Each starter sets typ and xtyp, hides the three buttons, the over
 * object and every qr object, then fires that mode's event. Time reads typ to decide on the
 * auto-restart, and PHP sends xtyp.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SetUpTyp : MonoBehaviour
{
    public string t1 = "Pozorovací režim";
    public string t2 = "Tréninkový režim";
    public string t3 = "Zásahový režim";
   
    /// <summary>
    /// typ runs 1..3 while xtyp runs 0..2 for the same three modes.
    /// </summary>
    public int typ = 1;
    public int xtyp = 1;
    public UnityEvent pozorovaci;
    public UnityEvent treninkovy;
    public UnityEvent zasahovy;
    public GameObject bt1;
    public GameObject bt2;
    public GameObject bt3;
    public GameObject over;
    public GameObject[] qr;
    public GameObject[] kap;

    void offKap()
    {
        for (int i = 0; i < kap.Length; i++)
        {
            kap[i].SetActive(false);
        }
    }

    public void restart()
    {
        // Reloads the scene at build index 0.
        SceneManager.LoadScene(0);
    }

    void buttOff()
    {
        bt1.SetActive(false);bt2.SetActive(false);bt3.SetActive(false);
        over.SetActive(false);
        for (int i = 0; i < qr.Length; i++)
        {
            qr[i].SetActive(false);
        }
    }

    public void startPozorovaci()
    {
        typ = 1;xtyp = 0;
        buttOff();
        pozorovaci.Invoke();
        offKap();
    }
    /// <summary>
    /// Of the three starters, this one alone leaves the kap objects active.
    /// </summary>
    public void startTrenink()
    {
        typ = 2; xtyp = 1;
        buttOff();
        treninkovy.Invoke();
    }
    public void startZasah()
    {
        typ = 3; xtyp = 2;
        buttOff();
        zasahovy.Invoke();
        offKap();
    }
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
