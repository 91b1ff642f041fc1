/*
 * Fetches a list of files one at a time in a coroutine. Each file's URL is ResServerURL plus its
 * relative name, and the file is saved under the same relative name in the DLC folder. The
 * callbacks report after each file, and the first failure stops the run.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Common
{
    /// <summary>
    /// Downloads files from the resource server into the DLC folder, one after another.
    /// </summary>
    public class DownLoadManager : MonoSingleton<DownLoadManager>
    {
        public delegate void DownLoadProgress(float progress, int fileSize);
        public delegate void DownLoadSizeProgress(int loadedCount, int totalCount);

        /// <summary>
        /// onError runs, and the rest is not fetched, when a file cannot be downloaded or written.
        /// </summary>
        public void DownLoadFiles(string[] files, DownLoadProgress progress, DownLoadSizeProgress sizeProgress, Action onEnd, Action onError)
        {
            // Returns at once; the work runs as a coroutine on this component.
            StartCoroutine(DownLoad(files, progress, sizeProgress, onEnd, onError));
        }

        private IEnumerator DownLoad(string[] files, DownLoadProgress progress, DownLoadSizeProgress sizeProgress, Action onEnd, Action onError)
        {
            for (int i = 0; i < files.Length; i++)
            {
                WWW www = new WWW(AssetPathResolver.ResServerURL + files[i]);
                // Suspends the coroutine until this request finishes, so only one file is in
                // flight.
                yield return www;
                // The && skips writing when the request reported an error.
                bool ok = string.IsNullOrEmpty(www.error) && FileUtil.WriteFile(AssetPathResolver.GetBundleDLCPath() + files[i], www.bytes);
                // The size is read before Dispose releases the request.
                int size = www.bytes.Length;
                www.Dispose();
                if (!ok)
                {
                    MDebug.LogError("DownLoadManager", "download failed : " + files[i]);
                    if (onError != null)
                        onError();
                    yield break;
                }
                if (progress != null)
                    progress((float)(i + 1) / files.Length, size);
                if (sizeProgress != null)
                    sizeProgress(i + 1, files.Length);
            }
            // An empty list reaches this point at once, and onEnd runs without any request.
            if (onEnd != null)
                onEnd();
        }
    }
}
