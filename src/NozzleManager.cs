/*
 * Aims two pairs of transforms from a 0..1 cursor position and tilts each transform in pp by a
 * 0..1 spread that the mouse wheel nudges. Each Update maps pomX and pomY into their angle ranges,
 * applies the angles, clamps the updated spread and then clears the wheel input.
 */
using UnityEngine;

public class NozzleManager : MonoBehaviour
{
    public float LRmin = 70f;
    public float LRmax = 110f;
    public float TDmin = 45f;
    public float TDmax = 100f;
    public float cLRmin = 80f;
    public float cLRmax = 100f;
    public float cTDmin = 65f;
    public float cTDmax = 80f;
    public float LR = 90f;
    public float TD = 90f;
    public float LRy = 90f;
    public float LRz = -90f;
    public float TDx = 90f;
    public float TDy = -90f;
    public float cLRy = 90f;
    public float cLRz = -90f;
    public float cTDx = 90f;
    public float cTDy = -90f;
    public Transform tLR;
    public Transform tTD;
    public Transform cLR;
    public Transform cTD;
    public float LRx;
    public float TDz;
    public float cLRx;
    public float cTDz;
    /// <summary>
    /// cLR takes X and Z from LRx and LRz, so only its Y differs from tLR; cTD likewise differs
    /// from tTD only in X.
    /// </summary>
    private void setLRrot()
    {
        tLR.localEulerAngles = new Vector3(LRx, LRy, LRz);
        cLR.localEulerAngles = new Vector3(LRx, cLRy, LRz);
    }

    private void setTDrot()
    {
        tTD.localEulerAngles = new Vector3(TDx, TDy, TDz);
        cTD.localEulerAngles = new Vector3(cTDx, TDy, TDz);
    }
    public float pomX;
    public float pomY;

    void Start()
    {
    }

    [Range(0f, 1f)]
    public float nozzleRange;
    public float minAngle;
    public float maxAngle = -40f;
    public Transform[] pp;

    public float mouseWheelVal;
    public float koefSpread = 0.05f;
    void Update()
    {
        // A linear map, e.g. pomX 0.5 gives LRy 90 in the 70..110 range and cLRy 90 in the 80..100
        // range.
        LRy = pomX * (LRmax - LRmin) + LRmin;
        TDx = pomY * (TDmax - TDmin) + TDmin;

        cLRy = pomX * (cLRmax - cLRmin) + cLRmin;
        cTDx = pomY * (cTDmax - cTDmin) + cTDmin;

        setLRrot();
        setTDrot();

        // With koefSpread 0.05 each wheel notch moves the spread by 0.05, so 20 notches cover the
        // whole range.
        nozzleRange += koefSpread * mouseWheelVal;
        if (nozzleRange < 0)
        {
            nozzleRange = 0;
        }

        if (nozzleRange > 1)
        {
            nozzleRange = 1;
        }

        for (int i = 0; i < pp.Length; i++)
        {
            setPaprsek(i);
        }

        mouseWheelVal = 0f;
    }

    void setPaprsek(int i)
    {
        // Mathf.Lerp clamps t, so with the defaults spread 0 gives 0 degrees and 1 gives -40.
        float pom = Mathf.Lerp(minAngle, maxAngle, nozzleRange);

        pp[i].localEulerAngles = new Vector3(pom, 0f, 0f);
    }
}
