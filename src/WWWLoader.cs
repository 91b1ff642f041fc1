/*
 * Starts WWW GET requests with a fixed header set and waits for each one in a coroutine on the
 * singleton. On success it calls loaded; on failure it logs the URL and error and calls error. It
 * disposes the WWW after either callback returns.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class WWWLoader : MonoSingleton<WWWLoader> {

    private string _logTag = "netloader";
    /// <summary>
    /// Built once in the constructor and shared by every request.
    /// </summary>
    private Dictionary< string, string > headers;
    public WWWLoader() {
        headers = new Dictionary<string, string>();
        headers.Add("Cache-Control", "no-cache");
        headers.Add("User-Agent", "Mozilla/5.0 (Macintosh; Intel Mac OS X 10_12_3) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/56.0.2924.87 Safari/537.36");
        headers.Add("Postman-Token", "163476fc-5220-d299-7b91-8fbe5fa24cad");
        headers.Add("Accept", "*/*");
        headers.Add("Accept-Encoding", "gzip, deflate, sdch");
        headers.Add("Accept-Language", "en-US,en;q=0.8,ja;q=0.6");
    }

    public void Load(string url, System.Action<WWW> loaded , System.Action<WWW> error)
    {
        // Rejects null or empty URLs and any URL that contains CRLF.
        if (string.IsNullOrEmpty(url) || url.Contains("\r\n")) {
            MDebug.LogError(_logTag, "WWW Loader can not load res , beacuse the parameter is error:" + url);
            return;
        }

        // Null post data makes this a GET.
        WWW www = new WWW(url , null , headers);
        MonoSingleton<WWWLoader>.Instance.StartCoroutine(WaitForLoad(www, loaded , error));
    }

    private IEnumerator WaitForLoad(WWW www, System.Action<WWW> loaded, System.Action<WWW> error)
    {
        yield return www;
        // Success needs the request to be done, progress at 1 and no error text.
        if (www.isDone && www.progress == 1f && string.IsNullOrEmpty(www.error))
        {
            if (loaded != null)
            {
                loaded(www);
            }
        }
        else {
            MDebug.LogError(_logTag, www.url + "-" + www.error);
            if (error != null)
            {
                error(www);
            }
        }
        // Disposed after the callback, so callbacks must take what they need from the WWW before
        // returning.
        www.Dispose();
    }
}
