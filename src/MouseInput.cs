/*
 * Turns mouse and keyboard input into a water lever, nozzle aiming and movement of a camera rig
 * and a nozzle rig. Releasing the left button toggles water on or off, and the lever eases toward
 * that end each frame. The cursor's screen fraction is written into the NozzleManager every frame.
 * Arrow keys, and the wheel with the right button held, move both rigs inside boxes that Start
 * builds around their starting positions. The wheel alone is handed to the NozzleManager as spread
 * input.
 */
using UnityEngine;
using UnityEngine.Events;
public class MouseInput : MonoBehaviour
{
    public NozzleManager nm;

    /// <summary>
    /// 0 means closed and 1 fully open; Update moves it by pakaKoef1 per frame and updateVal turns
    /// it into the lever angle.
    /// </summary>
    [Range(0f, 1f)]
    public float pakaRange;
    public Transform paka;
    public float paka_Min = -54f;
    public float paka_Max = -136f;
    public float pakaKoef0 = -0.01f;
    public float pakaKoef1 = 0.01f;

    public bool otevirani;

    public UnityEvent openWater;
    public UnityEvent closeWater;
    public UnityEvent saveWater;

    private void updateVal()
    {
        // Only the X Euler angle is driven, e.g. 0.5 with the defaults gives halfway between -54
        // and -136, which is -95 degrees.
        paka.localEulerAngles = new Vector3(Mathf.Lerp(paka_Min, paka_Max, pakaRange), paka.localEulerAngles.y, paka.localEulerAngles.z);
    }

    /// <summary>
    /// Runs 8 seconds after opening unless closing cancels it first.
    /// </summary>
    private void saveW()
    {
        saveWater.Invoke();
    }
    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            otevirani = !otevirani;
            if (otevirani)
            {
                openWater.Invoke(); Invoke("saveW", 8f);
            }
            else
            {
                closeWater.Invoke(); CancelInvoke("saveW");
            }
        }

        if (this.otevirani)
        {
            // The step is per frame, not scaled by time, so with 0.01 the lever needs 100 frames
            // for a full swing; on the frame the value is clamped updateVal is skipped, and the
            // angle keeps the last value set inside the range.
            pakaRange += pakaKoef1;
            if (pakaRange > 1)
            {
                pakaRange = 1f;
            }
            else
            {
                updateVal();
            }
        }
        else
        {
            pakaRange -= pakaKoef1;
            if (pakaRange < 0)
            {
                pakaRange = 0;
            }
            else
            {
                updateVal();
            }
        }

        //vypocet pozice kurzoru
        float sw = Screen.width;
        float sh = Screen.height;
        Vector3 vecPos = Input.mousePosition;
        float mouseX = vecPos.x;
        float mouseY = vecPos.y;

        // Dividing by the screen size gives 0..1 across the window, e.g. x 960 on a 1920-wide
        // screen gives 0.5; the clamps below hold that range when the cursor leaves the window.
        float pomX = mouseX / sw;
        float pomY = mouseY / sh;

        //omezeni rozsahu
        if (pomX < 0)
        {
            pomX = 0;
        }
        if (pomX > 1)
        {
            pomX = 1;
        }

        if (pomY < 0)
        {
            pomY = 0;
        }
        if (pomY > 1)
        {
            pomY = 1;
        }

        // NozzleManager turns these fractions into nozzle angles in its own Update.
        nm.pomX = pomX;
        nm.pomY = pomY;

        //ovladani hubic
        bool press = false;
        // Both rig positions are read once and changed as copies by the arrow keys; they are
        // written back together only if some arrow set press.
        Vector3 pomCam = parentCam.transform.position;
        Vector3 pomNozz = parentNozz.transform.position;

        // Each arrow shifts both rigs by the same step and clamps each one to its own box. The
        // boxes share half-widths, so the rigs move in step, and opposite arrows held together
        // cancel out.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            press = true;
            float pomPosX1 = pomCam.x;
            pomPosX1 -= delatX;
            if (pomPosX1 < CminX)
            {
                pomPosX1 = CminX;
            }
            if (pomPosX1 > CmaxX)
            {
                pomPosX1 = CmaxX;
            }
            pomCam.x = pomPosX1;

            float pomPosX2 = pomNozz.x;
            pomPosX2 -= delatX;
            if (pomPosX2 < NminX)
            {
                pomPosX2 = NminX;
            }
            if (pomPosX2 > NmaxX)
            {
                pomPosX2 = NmaxX;
            }
            pomNozz.x = pomPosX2;

        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            press = true;
            float pomPosX1 = pomCam.x;
            pomPosX1 += (delatX);
            if (pomPosX1 < CminX)
            {
                pomPosX1 = CminX;
            }
            if (pomPosX1 > CmaxX)
            {
                pomPosX1 = CmaxX;
            }
            pomCam.x = pomPosX1;
            float pomPosX2 = pomNozz.x;
            pomPosX2 += (delatX);
            if (pomPosX2 < NminX)
            {
                pomPosX2 = NminX;
            }
            if (pomPosX2 > NmaxX)
            {
                pomPosX2 = NmaxX;
            }
            pomNozz.x = pomPosX2;
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            press = true;
            float pomPosZ1 = pomCam.z;
            pomPosZ1 += (delatZ);
            if (pomPosZ1 < CminZ)
            {
                pomPosZ1 = CminZ;
            }
            if (pomPosZ1 > CmaxZ)
            {
                pomPosZ1 = CmaxZ;
            }
            pomCam.z = pomPosZ1;
            float pomPosZ2 = pomNozz.z;
            pomPosZ2 += (delatZ);
            if (pomPosZ2 < NminZ)
            {
                pomPosZ2 = NminZ;
            }
            if (pomPosZ2 > NmaxZ)
            {
                pomPosZ2 = NmaxZ;
            }
            pomNozz.z = pomPosZ2;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            press = true;
            float pomPosZ1 = pomCam.z;
            pomPosZ1 -= (delatZ);
            if (pomPosZ1 < CminZ)
            {
                pomPosZ1 = CminZ;
            }
            if (pomPosZ1 > CmaxZ)
            {
                pomPosZ1 = CmaxZ;
            }
            pomCam.z = pomPosZ1;
            float pomPosZ2 = pomNozz.z;
            pomPosZ2 -= (delatZ);
            if (pomPosZ2 < NminZ)
            {
                pomPosZ2 = NminZ;
            }
            if (pomPosZ2 > NmaxZ)
            {
                pomPosZ2 = NmaxZ;
            }
            pomNozz.z = pomPosZ2;
        }

        if (press)
        {
            parentCam.transform.position = pomCam;
            parentNozz.transform.position = pomNozz;
            press = false;
        }

        //vyska pozice
        float wheel = Input.mouseScrollDelta.y;
        // The scroll delta is clamped to -1..1, so a large scroll counts as one notch per frame.
        if (wheel < -1)
        {
            wheel = -1;
        }
        if (wheel > 1)
        {
            wheel = 1;
        }

        // With the right button held, each notch raises or lowers both rigs by delatY, each
        // clamped to its own Y range; otherwise the notch goes to the NozzleManager.
        if (wheel != 0 && Input.GetMouseButton(1))
        {
            Vector3 vecPom = parentCam.transform.position;
            Vector3 vecPomNozz = parentNozz.transform.position;

            float pomPom = vecPom.y;
            pomPom += (delatY * wheel);
            if (pomPom < CminY)
            {
                pomPom = CminY;
            }
            if (pomPom > CmaxY)
            {
                pomPom = CmaxY;
            }
            vecPom.y = pomPom;

            pomPom = vecPomNozz.y;
            pomPom += (delatY * wheel);
            if (pomPom < NminY)
            {
                pomPom = NminY;
            }
            if (pomPom > NmaxY)
            {
                pomPom = NmaxY;
            }
            vecPomNozz.y = pomPom;

            parentCam.transform.position = vecPom;
            parentNozz.transform.position = vecPomNozz;
        }
        else
        {
            if (wheel != 0)
            {
                // NozzleManager adds koefSpread times this to its spread and then resets it to
                // zero, so each notch is applied once.
                nm.mouseWheelVal = wheel;
                Debug.Log("RISE");
            }
        }
    }

    public Transform parentCam;
    public Transform parentNozz;
    /// <summary>
    /// Half-widths of the movement boxes; Start turns them into the C and N limits.
    /// </summary>
    public float maxDeltaX = 1f;
    public float maxDeltaZ = 1f;
    public float maxDeltaY = 1f;

    /// <summary>
    /// Values set here are overwritten in Start.
    /// </summary>
    public float CminX = 0f;
    public float CmaxX = 0f;

    public float CminY = 0f;
    public float CmaxY = 0f;

    public float CminZ = 0f;
    public float CmaxZ = 0f;

    public float NminX = 0f;
    public float NmaxX = 0f;

    public float NminY = 0f;
    public float NmaxY = 0f;

    public float NminZ = 0f;
    public float NmaxZ = 0f;

    public float delatX = 0.1f;
    public float delatY = 0.1f;
    public float delatZ = 0.1f;

    public Vector3 initPosCam;
    public Vector3 initPosNozz;

    /// <summary>
    /// Builds each box as start position plus or minus maxDelta, e.g. a camera rig starting at x 3
    /// with maxDeltaX 1 may move between 2 and 4.
    /// </summary>
    void Start()
    {
        Vector3 initCam = initPosCam = parentCam.position;
        Vector3 initNozz = initPosNozz = parentNozz.position;
        CminX = initCam.x - maxDeltaX;
        CminY = initCam.y - maxDeltaY;
        CminZ = initCam.z - maxDeltaZ;
        CmaxX = initCam.x + maxDeltaX;
        CmaxY = initCam.y + maxDeltaY;
        CmaxZ = initCam.z + maxDeltaZ;

        NminX = initNozz.x - maxDeltaX;
        NminY = initNozz.y - maxDeltaY;
        NminZ = initNozz.z - maxDeltaZ;
        NmaxX = initNozz.x + maxDeltaX;
        NmaxY = initNozz.y + maxDeltaY;
        NmaxZ = initNozz.z + maxDeltaZ;
    }
}
