/*
 * Collects the typed name, the mode number and the frozen time, and posts them as a form to
 * PHPLink in a coroutine. It then logs the reply and reloads the first scene. When doSenData is
 * false nothing is sent and no reload happens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class PHP : MonoBehaviour
{
    public string PHPLink = "";

    public bool doSenData = true;
    public InputField ti;
    public SetUpTyp st;
    public Time t;
    private string jmeno = "";
    private string mod = "";
    private string cas = "";
    public void submit()
    {
        jmeno = ti.text;
        mod = st.xtyp.ToString();
        cas = t.vystupniCas.ToString();
        Debug.Log(jmeno + "/" + mod + "/" + cas);
        sendData();
    }
    public void sendData()
    {
        if (!doSenData){return;}
        StartCoroutine(SendData());
    } 
    public IEnumerator SendData()
    {
        WWWForm form = new WWWForm();
        form.AddField("jmeno", jmeno);
        form.AddField("typ", mod);
        form.AddField("cas", cas);
        WWW download = new WWW(PHPLink, form);
        yield return download;
        Debug.Log(download.error);
        Debug.Log(download.text);
        st.restart();
    }
}
