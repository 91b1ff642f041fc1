using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers shared by the game's scripts.
/// </summary>
public class CommonFunction
{
    /// <summary>
    /// Visits the list from the front until func returns true.
    /// </summary>
    public static void ListLooper_Forward<T>(List<T> list, Func<int, T, bool> func)
    {
        if (list == null || func == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            if (func(i, list[i]))
                break;
        }
    }

    /// <summary>
    /// Greys the image, or gives it back its own colours; alpha is kept.
    /// </summary>
    public static void SetImgGray(Image img, bool isGray)
    {
        if (img == null)
            return;
        float value = isGray ? 0.5f : 1f;
        img.color = new Color(value, value, value, img.color.a);
    }

    public static GameObject InstantiateGameObject(GameObject prefab, Transform parent)
    {
        return (GameObject)UnityEngine.Object.Instantiate(prefab, parent);
    }

    /// <summary>
    /// Sets the layer of the object and all its children.
    /// </summary>
    public static void SetObjLayer(Transform trans, int layer)
    {
        trans.gameObject.layer = layer;
        for (int i = 0; i < trans.childCount; i++)
            SetObjLayer(trans.GetChild(i), layer);
    }

    /// <summary>
    /// Sets the sorting layer and order of every renderer under the object.
    /// </summary>
    public static void SetSortOrderLayer(Transform trans, string layerName, int order)
    {
        foreach (var renderer in trans.GetComponentsInChildren<Renderer>(true))
        {
            renderer.sortingLayerName = layerName;
            renderer.sortingOrder = order;
        }
    }

    public static bool GetActive(Behaviour behaviour)
    {
        return behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
    }
}
