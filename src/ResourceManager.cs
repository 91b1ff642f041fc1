/*
 * Keeps three caches that fill on demand: loaded bundles by full name, pools of inactive prefab
 * copies by object name, and sprites by asset name. Initialize must run first, because bundle
 * dependencies come from DepInfoReader; before it, or after Uninitialize, bundles load without
 * their dependencies. Every request loads synchronously and calls its callback before it returns.
 * ReleaseStateRes empties the pools and unloads the bundles that are not kept, while Uninitialize
 * also drops the kept bundles and the sprites.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ABSystem;
using Assets.Common;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads assets from bundles named "&lt;kind folder&gt;/&lt;asset lowercased&gt;.ab", dependencies first,
/// from the DLC folder when the bundle is there and else from streaming assets. Kept bundles stay
/// loaded until they are removed by name; the others go with UnloadUnusedBundle.
/// </summary>
public class ResourceManager : Singleton<ResourceManager>
{
    public delegate void LoadProgressHandler(float progress);

    public static Version version = new Version(1, 0);
    /// <summary>
    /// Keyed by the name exactly as passed, not lowercased; only Uninitialize clears it, so entries
    /// outlive ReleaseStateRes.
    /// </summary>
    public Dictionary<string, Sprite> _spriteCache = new Dictionary<string, Sprite>();
    /// <summary>
    /// LoadPreAssets reports (i + 1) / count after each prefab, so 4 names give 0.25, 0.5, 0.75 and
    /// 1.
    /// </summary>
    public LoadProgressHandler onProgress;
    /// <summary>
    /// LoadPreAssets calls this before its own argument; Initialize has a parameter of the same
    /// name that hides this field, so Initialize never calls it.
    /// </summary>
    public Action onComplete;
    public bool aabbb;
    public bool isCurrentLoading { get; private set; }
    /// <summary>
    /// Null before Initialize and after Uninitialize, and then LoadBundle looks up no dependencies.
    /// </summary>
    public AssetBundleDataReader DepInfoReader { get; private set; }

    /// <summary>
    /// Keyed by full bundle name, such as "image/bg.ab", with one entry per loaded bundle.
    /// </summary>
    private readonly Dictionary<string, AssetBundleInfo> _bundles = new Dictionary<string, AssetBundleInfo>();
    /// <summary>
    /// LoadAndInstantiateObject and FreeCachedGameObject fill these lists, and
    /// RequireCachedGameObjectByName takes from them.
    /// </summary>
    private readonly Dictionary<string, List<GameObject>> _cachedObjects = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Reads the dependency file, the DLC folder's when there is one.
    /// </summary>
    public void Initialize(Action onComplete)
    {
        isCurrentLoading = true;
        string path = AssetPathResolver.GetBundleDLCPath() + AssetPathResolver.DependFileName;
        // The DLC copy wins; streaming assets are only the fallback.
        if (!File.Exists(path))
            path = AssetPathResolver.GetStreamPath(true) + AssetPathResolver.DependFileName;
        MDebug.Log("ResourceManager Initialize " + path);
        DepInfoReader = new AssetBundleDataReader();
        // When neither file exists, the reader is still set but reads nothing, and the callback
        // still runs.
        if (File.Exists(path))
        {
            using (var stream = File.OpenRead(path))
                DepInfoReader.Read(stream);
        }
        else
        {
            MDebug.LogError("ResourceManager", "no dependency file " + path);
        }
        // Reset before the callback, so the callback sees false.
        isCurrentLoading = false;
        if (onComplete != null)
            onComplete();
    }

    public void Uninitialize()
    {
        // Unload(true) also destroys the assets taken from every bundle, kept ones included.
        foreach (var info in _bundles.Values)
            info.bundle.Unload(true);
        _bundles.Clear();
        _spriteCache.Clear();
        foreach (var list in _cachedObjects.Values)
            list.ForEach(Object.Destroy);
        _cachedObjects.Clear();
        DepInfoReader = null;
    }

    private AssetBundleInfo LoadBundle(string fullName, bool isNeedKeepRefer)
    {
        AssetBundleInfo info;
        // Dependencies are loaded, and kept with the bundle, on every request.
        AssetBundleData data = DepInfoReader != null ? DepInfoReader.GetAssetBundleInfo(fullName) : null;
        if (data != null)
        {
            // Dependencies get the same keep flag and their results are ignored, so a missing
            // dependency is logged but the requested bundle still loads.
            foreach (var dep in data.dependencies)
                LoadBundle(dep, isNeedKeepRefer);
        }
        // A loaded bundle is reused, so its file is opened only once until the bundle is removed.
        if (!_bundles.TryGetValue(fullName, out info))
        {
            string path = AssetPathResolver.GetBundleDLCPath() + fullName;
            if (!File.Exists(path))
                path = AssetPathResolver.GetStreamPath(true) + fullName;
            AssetBundle bundle = AssetBundle.LoadFromFile(path);
            if (bundle == null)
            {
                MDebug.LogError("ResourceManager", "no bundle " + fullName);
                return null;
            }
            info = new AssetBundleInfo { bundleName = fullName, bundle = bundle, data = data };
            _bundles[fullName] = info;
        }
        // The flag is only ever raised: once any request keeps a bundle, later unkept requests do
        // not release it.
        info.isKeep |= isNeedKeepRefer;
        return info;
    }

    private T LoadAsset<T>(string folder, string assetName, bool isNeedKeepRefer) where T : Object
    {
        // A null or empty name loads nothing, and the callers pass that null on to their
        // callbacks.
        if (string.IsNullOrEmpty(assetName))
            return null;
        // Only the bundle name is lowercased; the asset is found by its file part in its own case,
        // so ("role", "Hero/Knight") opens "role/hero/knight.ab" and loads "Knight".
        AssetBundleInfo info = LoadBundle(folder + "/" + assetName.ToLower() + ".ab", isNeedKeepRefer);
        return info != null ? info.bundle.LoadAsset<T>(Path.GetFileName(assetName)) : null;
    }

    /// <summary>
    /// Hands the asset to onLoaded, or null when it is not there.
    /// </summary>
    private void Request<T>(string folder, string assetName, Action<T> onLoaded, bool isNeedKeepRefer) where T : Object
    {
        T asset = LoadAsset<T>(folder, assetName, isNeedKeepRefer);
        if (onLoaded != null)
            onLoaded(asset);
    }

    /// <summary>
    /// Hands a new copy of the prefab to onLoaded, or null when it is not there.
    /// </summary>
    private void RequestInstance(string folder, string path, Action<GameObject> onLoaded, bool isNeedKeepRefer)
    {
        GameObject prefab = LoadAsset<GameObject>(folder, path, isNeedKeepRefer);
        if (onLoaded != null)
            onLoaded(prefab != null ? Object.Instantiate(prefab) : null);
    }

    public void RequestImage(string assetName, Object assetOwner, Action<Texture> onResourceLoaded, bool isNeedKeepRefer)
    {
        // The Action<Texture> callback is accepted as Action<Texture2D> because Action's parameter
        // is contravariant.
        Request<Texture2D>("image", assetName, onResourceLoaded, isNeedKeepRefer);
    }

    public void RequestSound(string assetName, Object assetOwner, Action<AudioClip> onResourceLoaded, bool isNeedKeepRefer)
    {
        Request("sound", assetName, onResourceLoaded, isNeedKeepRefer);
    }

    public void RequestFont(string assetName, Object assetOwner, Action<Font> onResourceLoaded, bool isNeedKeepRefer)
    {
        Request("font", assetName, onResourceLoaded, isNeedKeepRefer);
    }

    /// <summary>
    /// Sprites are kept in _spriteCache by name.
    /// </summary>
    public void RequestSprite(string assetName, Object assetOwner, Action<Sprite> onResourceLoaded, bool isNeedKeepRefer)
    {
        Sprite sprite;
        // A sprite that Unity has destroyed, for example by an Unload(true) of its bundle,
        // compares equal to null and is loaded again; failed loads are not cached, so they are
        // retried on each call.
        if (!_spriteCache.TryGetValue(assetName, out sprite) || sprite == null)
        {
            sprite = LoadAsset<Sprite>("sprite", assetName, isNeedKeepRefer);
            if (sprite != null)
                _spriteCache[assetName] = sprite;
        }
        if (onResourceLoaded != null)
            onResourceLoaded(sprite);
    }

    public void RequestEffect(string effectPath, Action<GameObject> onEffectLoaded, bool isNeedKeepRefer)
    {
        RequestInstance("effect", effectPath, onEffectLoaded, isNeedKeepRefer);
    }

    public void RequestRole(string rolePath, Action<GameObject> onRoleLoaded, bool isNeedKeepRefer)
    {
        RequestInstance("role", rolePath, onRoleLoaded, isNeedKeepRefer);
    }

    public void RequestScene(string scenePath, Action<GameObject> onSceneLoaded, bool isNeedKeepRefer)
    {
        RequestInstance("scene", scenePath, onSceneLoaded, isNeedKeepRefer);
    }

    public void RequestAloneRes(string resPath, Action<GameObject> onResLoaded, bool isNeedKeepRefer)
    {
        RequestInstance("alone", resPath, onResLoaded, isNeedKeepRefer);
    }

    public void RequestView(string viewPath, Action<GameObject> onViewLoaded, bool isNeedKeepRefer)
    {
        RequestInstance("view", viewPath, onViewLoaded, isNeedKeepRefer);
    }

    /// <summary>
    /// Hands over the Lua bundle itself.
    /// </summary>
    public void RequestLua(string luaName, Action<AssetBundle> onBundleLoaded, bool isNeedKeepRefer)
    {
        // luaName is lowercased without a check, so it must not be null; no asset is loaded from
        // the bundle.
        AssetBundleInfo info = LoadBundle("lua/" + luaName.ToLower() + ".ab", isNeedKeepRefer);
        if (onBundleLoaded != null)
            onBundleLoaded(info != null ? info.bundle : null);
    }

    public Object LoadResource(string name)
    {
        // Gives the prefab itself, not a copy, and loads it without keeping its bundle.
        return LoadAsset<GameObject>("prefab", name, false);
    }

    public void LoadObject(string name, Object owner, Action<Object> onLoaded)
    {
        Request<GameObject>("prefab", name, onLoaded, false);
    }

    public void LoadObjects(string[] names, Action onCompleted)
    {
        // The results are discarded: only the bundles are loaded, without keeping, so
        // UnloadUnusedBundle can drop them again unless another request kept them.
        foreach (var name in names)
            LoadAsset<GameObject>("prefab", name, false);
        if (onCompleted != null)
            onCompleted();
    }

    /// <summary>
    /// Loads and keeps the prefabs, telling onProgress after each and onComplete at the end.
    /// </summary>
    public void LoadPreAssets(string[] names, Action onComplete)
    {
        for (int i = 0; i < names.Length; i++)
        {
            // Progress is reported even when an asset is missing; an empty array reports no
            // progress but still completes.
            LoadAsset<GameObject>("prefab", names[i], true);
            if (onProgress != null)
                onProgress((float)(i + 1) / names.Length);
        }
        if (this.onComplete != null)
            this.onComplete();
        if (onComplete != null)
            onComplete();
    }

    /// <summary>
    /// Makes the given number of inactive copies of each prefab for RequireCachedGameObjectByName,
    /// under a group object per prefab when asked.
    /// </summary>
    public void LoadAndInstantiateObject(Dictionary<string, int> objs, Action onCompleted, bool isNeedCreateGroup)
    {
        // Without Main.Instance, the copies and groups sit at the scene root.
        Transform root = Main.Instance != null ? Main.Instance.CacheWareHouse : null;
        foreach (var pair in objs)
        {
            GameObject prefab = LoadAsset<GameObject>("prefab", pair.Key, true);
            if (prefab == null)
                continue;
            Transform parent = root;
            if (isNeedCreateGroup)
            {
                // A new group is made for each key on every call, even for a count of zero.
                parent = new GameObject(pair.Key).transform;
                parent.SetParent(root, false);
            }
            List<GameObject> list;
            if (!_cachedObjects.TryGetValue(pair.Key, out list))
                _cachedObjects[pair.Key] = list = new List<GameObject>();
            for (int i = 0; i < pair.Value; i++)
            {
                GameObject obj = (GameObject)Object.Instantiate(prefab, parent);
                // Instantiate adds a "(Clone)" suffix; renaming the copy to the key lets
                // FreeCachedGameObject return it to this same list.
                obj.name = pair.Key;
                obj.SetActive(false);
                list.Add(obj);
            }
        }
        if (onCompleted != null)
            onCompleted();
    }

    public GameObject RequireCachedGameObjectByName(string name)
    {
        List<GameObject> list;
        // An empty or unknown pool gives null rather than a new copy, and copies leave last in,
        // first out.
        if (!_cachedObjects.TryGetValue(name, out list) || list.Count == 0)
            return null;
        GameObject obj = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
        obj.SetActive(true);
        return obj;
    }

    public void FreeCachedGameObject(GameObject gameObject)
    {
        List<GameObject> list;
        // The list is chosen by the object's current name, so a renamed object goes to another
        // list; objects that never came from a pool are accepted too.
        if (!_cachedObjects.TryGetValue(gameObject.name, out list))
            _cachedObjects[gameObject.name] = list = new List<GameObject>();
        gameObject.SetActive(false);
        // Freeing the same object twice stores it only once.
        if (!list.Contains(gameObject))
            list.Add(gameObject);
    }

    /// <summary>
    /// Drops the cached copies and the bundles that are not kept when a state is left.
    /// </summary>
    public void ReleaseStateRes(string stateName)
    {
        MDebug.Log("ResourceManager ReleaseStateRes " + stateName);
        // Only copies still in the lists are destroyed; copies already handed out survive, and
        // stateName is only logged.
        foreach (var list in _cachedObjects.Values)
            list.ForEach(Object.Destroy);
        _cachedObjects.Clear();
        UnloadUnusedBundle(true);
    }

    public AssetBundleInfo GetBundleInfo(string bundleName)
    {
        AssetBundleInfo info;
        return _bundles.TryGetValue(bundleName, out info) ? info : null;
    }

    /// <summary>
    /// Unloads every bundle that is not kept; isNowUnload also unloads the assets taken from them.
    /// </summary>
    public void UnloadUnusedBundle(bool isNowUnload)
    {
        // The names are copied first because a Dictionary cannot change while it is being
        // enumerated. With isNowUnload false, assets already taken from a bundle stay alive.
        foreach (var name in _bundles.Where(b => !b.Value.isKeep).Select(b => b.Key).ToList())
        {
            _bundles[name].bundle.Unload(isNowUnload);
            _bundles.Remove(name);
        }
    }

    /// <summary>
    /// A kept bundle is removed only when forced.
    /// </summary>
    public void RemoveBundle(string bundleName, bool isForceRemove)
    {
        AssetBundleInfo info;
        // Unknown names are ignored, and the bundle's dependencies stay loaded.
        if (!_bundles.TryGetValue(bundleName, out info) || (info.isKeep && !isForceRemove))
            return;
        info.bundle.Unload(true);
        _bundles.Remove(bundleName);
    }

    public void RemoveBundles(string[] bundleNames, bool isForceRemove)
    {
        foreach (var name in bundleNames)
            RemoveBundle(name, isForceRemove);
    }
}
