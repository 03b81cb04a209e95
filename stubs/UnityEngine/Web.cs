// Stand-in for the Unity engine (not Unity's code): the form POST, the log and the browser link.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new(fieldName, value)); }
    }

    /// <summary>Posts the form, form-urlencoded, when made; it is done before a coroutine yields it.</summary>
    public class WWW
    {
        public string text = "";
        public string error;

        public WWW(string url, WWWForm form)
        {
            try
            {
                using var client = new HttpClient();
                using var answer = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = answer.Content.ReadAsStringAsync().Result;
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>There is no browser here: the address is written to standard output.</summary>
    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }
}
