/*
 * Sends web requests through a single, lazily created PHP component and keeps the body of the last
 * successful reply. GET and POST start a coroutine that waits for the response; on success it
 * stores the text and sets m_bRecvMsg, so callers poll that flag and GetReqMsg rather than waiting
 * on the call.
 */
using UnityEngine;
using System.Collections.Generic;

public class PHP : MonoBehaviour
{
    private static PHP s_Instance = null;
    private static GameObject container = null;

    private string m_strReqMsg = "";
    public bool m_bRecvMsg = false;

    public static PHP Instance
    {
        get
        {
            // The first access creates a GameObject named PHP to host the coroutines.
            if (s_Instance == null)
            {
                container = new GameObject();
                container.name = "PHP";
                s_Instance = container.AddComponent(typeof(PHP)) as PHP;
            }
            return s_Instance;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void SendPacket(string strURL)
    {
        this.GET(strURL);
    }

    public WWW GET(string url)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
        return www;
    }

    public WWW POST(string url, Dictionary<string, string> post)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        WWW www = new WWW(url, form);

        StartCoroutine(WaitForRequest(www));
        return www;
    }

    public string GetReqMsg()
    {
        return m_strReqMsg;
    }

    private System.Collections.IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            m_bRecvMsg = true;
            m_strReqMsg = www.text;
            Debug.Log("WWW Ok!: " + www.text);
        }
        else
        {
            // On error only a log line is written; the flag and the stored message keep their
            // previous values.
            Debug.Log("WWW Error: " + www.error);
        }
    }
}
