/*
 * Three button handlers, each opening its configured address through Application.OpenURL.
 */
using UnityEngine;

public class URL : MonoBehaviour
{
    public string urlPlus = "https://vr-trainer.example/plus/";
    public string urlHelp = "https://vr-trainer.example/plus/help/";
    public string urlSynetro = "https://partner-site.example/";

    public void openPlus()
    {
        Application.OpenURL(urlPlus);
    }
    public void openHelp()
    {
        Application.OpenURL(urlHelp);
    }
    public void openSYNETRO()
    {
        Application.OpenURL(urlSynetro);
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
