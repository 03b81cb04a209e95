/*
 * Counts whole seconds from Start by re-invoking addTime every second and shows the count.
 * Penalties add seconds, and setTime freezes a copy as the result while the counter keeps ticking.
 */
using UnityEngine;
using UnityEngine.UI;

public class Time : MonoBehaviour
{
    public Text tx;
    public int second;
    public Text txVystCas;
    public int vystupniCas;
    public int endTime = 60;
    public SetUpTyp sut;

    void startTime()
    {
        addTime();
    }

    void addTime()
    {
        Invoke("addTime", 1f);
        second++;
        // The scene reloads only in mode 1, on the tick where the count equals endTime.
        if (second == endTime && sut.typ == 1)
        {
            sut.restart();
        }
        tx.text = second.ToString();
    }

    public void addPenalty(int i)
    {
        second += i;
    }

    public void setTime()
    {
        txVystCas.text = second.ToString();
        vystupniCas = second;
        tx.gameObject.SetActive(false);
    }

    void Start()
    {
        tx.text = "";
        startTime();
    }

    void Update()
    {

    }
}
