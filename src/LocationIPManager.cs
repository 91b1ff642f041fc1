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
    public OnFinished _onFinished;

    public string GetAddressForIP(string ipAddress)
    {
        string LocationAddress = string.Empty;
        StartCoroutine(GetAddressForIP(ipAddress, delegate (string str)
        {
            LocationAddress = str;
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
            return;
        }));
        return LocationAddress;
    }

    /// <summary>
    /// 获取对应IP的城市，需要传入回调函数，async异步方式
    /// </summary>
    public IEnumerator GetCityForIP(string ipAddress, OnFinished _onFinished)
    {
        WWW www = new WWW(string.Format(GETADDRESSURL, ipAddress));
        float t = Time.time;

        while (!www.isDone)
        {
            // Gives up after 5 seconds of Time.time, which follows timeScale, and reports an empty
            // string.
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
        // The raw response text is passed on here without checking that a callback was given.
        _onFinished(www.text);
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

        string jsonData = www.text;
        // Only the city from the parsed response is handed to the callback.
        var result = JsonUtility.FromJson<AddressForQueryIPFromBaidu>(jsonData);
        if (_onFinished != null)
            _onFinished(result.content.address_Detail.city);
    }

#region json类型
    /// <summary>
    /// Nested types mirror the response layout: content holds address_Detail and point.
    /// </summary>
    [System.Serializable]
    public class AddressForQueryIPFromBaidu
    {
        public string address { get; set; }
        public Content content { get; set; }
        public string status { get; set; }
    }

    [System.Serializable]
    public class Content
    {
        public string address { get; set; }
        public Address_Detail address_Detail { get; set; }
        public Point point { get; set; }
    }

    [System.Serializable]
    public class Address_Detail
    {
        public string city { get; set; }
        public string city_Code { get; set; }
        public string district { get; set; }
        public string province { get; set; }
        public string street { get; set; }
        public string street_Number { get; set; }
    }


    [System.Serializable]
    public class Point
    {
        public string x { get; set; }
        public string y { get; set; }
    }
#endregion
}
