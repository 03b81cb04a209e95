/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Vybuch : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {
        
    }
}
