/*
 * Looks up where an IP address is by calling the Baidu Maps IP-location endpoint from coroutines.
 * Both coroutines poll the request once a frame and give up after more than 5 seconds of
 * Time.time, reporting an empty string. GetCityForIP passes on the raw response body.
 * GetAddressForIP parses the JSON and passes on only the city. The string-returning wrappers start
 * these coroutines and route the result to the shared _onFinished field.
 */
using System.Collections;
using UnityEngine;

public class MyLocation{
    public float latitude = 0 ;
    public float longitude = 0;
    public string location;
}

public class LocationIPManager : MonoSingleton<LocationIPManager>
{
    /// <summary>
    /// {0} is filled with the IP address by GetAddressForIP and GetCityForIP.
    /// </summary>
    public static string GETADDRESSURL = "https://api.map.baidu.com/location/ip?ak=YOUR_BAIDU_MAP_AK&coor=bd09ll&ip={0}";

    public delegate void OnFinished(string locationStr);
    /// <summary>
    /// Both wrappers share this one callback, so it must be assigned before either is called. A
    /// lookup started earlier reports to whatever callback is assigned when it finishes.
    /// </summary>
    public OnFinished _onFinished;

    public string GetAddressForIP(string ipAddress)
    {
        string LocationAddress = string.Empty;
        StartCoroutine(GetAddressForIP(ipAddress, delegate (string str)
        {
            LocationAddress = str;
            // The lookup ends after this method returns: the result goes to _onFinished.
            if (_onFinished != null)
                _onFinished(str);
            return;
        }));
        return LocationAddress;
    }

    public string GetCityForIP(string ipAddress)
    {
        string LocationAddress = string.Empty;
        StartCoroutine(GetCityForIP(ipAddress, delegate (string str)
        {
            LocationAddress = str;
            // The lookup ends after this method returns: the result goes to _onFinished.
            if (_onFinished != null)
                _onFinished(str);
            return;
        }));
        return LocationAddress;
    }

    /// <summary>
    /// 获取对应IP的城市，需要传入回调函数，async异步方式
    /// </summary>
    public IEnumerator GetCityForIP(string ipAddress, OnFinished _onFinished)
    {
        // The IP address fills the {0} slot in GETADDRESSURL.
        WWW www = new WWW(string.Format(GETADDRESSURL, ipAddress));
        float t = Time.time;

        while (!www.isDone)
        {
            // Time.time follows game time, so with timeScale at 0 this timeout never triggers.
            if (Time.time - t > 5)
            {
                Debug.Log("server time out!");
                www.Dispose();
                if (_onFinished != null)
                    _onFinished(string.Empty);
                yield break;
            }
            yield return null;
        }
        // Hands over the whole response body unparsed. Unlike the timeout path, the callback here
        // is called without a null check.
        _onFinished(www.text);
        www.Dispose();
    }

    /// <summary>
    /// 获取对应IP的地址
    /// </summary>
    public IEnumerator GetAddressForIP(string ipAddress, OnFinished _onFinished)
    {
        string url = string.Format(GETADDRESSURL, ipAddress);
        WWW www = new WWW(url);
        float t = Time.time;

        while (!www.isDone)
        {
            if (Time.time - t > 5)
            {
                Debug.Log("server time out!");
                www.Dispose();
                if (_onFinished != null)
                    _onFinished(string.Empty);
                yield break;
            }
            yield return null;
        }

        // The text is read before Dispose, because the request object is no longer used after
        // that.
        string jsonData = www.text;
        www.Dispose();
        // Only content.address_detail.city is read from the parsed result. For a body like
        // {"content":{"address_detail":{"city":"X"}}}, the callback receives "X".
        var result = JsonUtility.FromJson<AddressForQueryIPFromBaidu>(jsonData);
        if (_onFinished != null)
            _onFinished(result.content.address_detail.city);
    }

#region json类型
    /// <summary>
    /// Nested types mirror the response layout: content holds address_detail and point. The
    /// engine's JSON reader fills public fields only, by their exact names.
    /// </summary>
    [System.Serializable]
    public class AddressForQueryIPFromBaidu
    {
        public string address;
        public Content content;
        public string status;
    }

    [System.Serializable]
    public class Content
    {
        public string address;
        public Address_Detail address_detail;
        public Point point;
    }

    [System.Serializable]
    public class Address_Detail
    {
        public string city;
        public string city_Code;
        public string district;
        public string province;
        public string street;
        public string street_Number;
    }


    [System.Serializable]
    public class Point
    {
        public string x;
        public string y;
    }
#endregion
}
