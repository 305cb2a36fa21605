/*
 * Runs GET requests as coroutines on this component. The response text goes to a callback, or on a
 * network error the error is logged and OnNetworkErrorEvent is raised.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class WebRequestHandler : MonoBehaviour
{
    public event EventHandler<string> OnNetworkErrorEvent;

    public void SendWebRequest(string uri, Action<string> callback)
    {
        StartCoroutine(GetRequest(uri, callback));
    }

    public IEnumerator GetRequest(string uri, Action<string> callback)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            yield return webRequest.SendWebRequest();

            // Only network errors are reported. Other outcomes, such as an HTTP error status,
            // still reach the callback with the response text.
            if (webRequest.isNetworkError)
            {
                Debug.LogError(webRequest.error);
                OnNetworkErrorEvent?.Invoke(this, webRequest.error);
            }
            else
            {
                callback(webRequest.downloadHandler.text);
            }
        }
    }
}
