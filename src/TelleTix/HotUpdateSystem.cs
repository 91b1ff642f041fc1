/*
 * Brings downloaded asset bundles up to date with the server. After Init, StartHotUpdate fetches
 * the server's dependency file. BeginDownload then compares each listed bundle with the local
 * ResourceManager dependency data and queues the changed or missing ones. Once the download ends,
 * OnDownEnd stores the server dependency file in the DLC folder and reports Success. A failed
 * fetch, missing dependency data or failed write calls Fail.
 */
using System.Collections.Generic;
using System.IO;
using ABSystem;
using Assets.Common;
using Object = UnityEngine.Object;

namespace TelleTix
{
	public class HotUpdateSystem : SingleSystem<HotUpdateSystem>
	{
		public string Version = "1.1";
		private ABSystem.AssetBundleDataReader URLDepInfoReader;
		private byte[] DepBytes;
		string dlcPath = AssetPathResolver.GetBundleDLCPath();
	    private List<string> filters;
		private DownLoadManager.DownLoadProgress _progress;
		private DownLoadManager.DownLoadSizeProgress _fileNumPro;

		public override bool Init(System.Action vSuccessCall, System.Action vError)
		{
			if (!base.Init(vSuccessCall, vError))
			{
				return false;
			}
			// With DLC or bundle mode off there is nothing to update: Success is reported at once,
			// which also resets the system, and false is returned.
			if (!GlobalConst.USE_DLC || !GlobalConst.AB_MODE)
			{
				Success();
				return false;
			}
			return true;
		}

		public void StartHotUpdate(string[] FileList, DownLoadManager.DownLoadProgress progress, DownLoadManager.DownLoadSizeProgress fileNumPro)
		{
		    if (FileList != null)
                filters = new List<string>(FileList);
            _progress = progress; 
			_fileNumPro = fileNumPro;
            var url = AssetPathResolver.ResServerURL + AssetPathResolver.DependFileName;
            MDebug.Log("HotUpdateSystem DEP URL :" + url);
            MonoSingleton<WWWLoader>.Instance.Load(url, (www) =>
            {
                DepBytes = www.bytes;
                MemoryStream stream = new System.IO.MemoryStream(DepBytes);
                URLDepInfoReader = new ABSystem.AssetBundleDataReader();
                stream.Position = 0;
                URLDepInfoReader.Read(stream);
                stream.Close();
                BeginDownload();
            }, (www) =>
            {
                Fail();
            });
		}
		
		private void BeginDownload()
		{
			if (this.URLDepInfoReader == null || this.URLDepInfoReader.infoMap == null)
          	{
				Fail();
				return;
			}

			AssetBundleDataReader DLCDepInfoReader = Singleton<ResourceManager>.Instance.DepInfoReader;
			var DownloadFileList = new List<string>();

			if (DLCDepInfoReader == null || DLCDepInfoReader.infoMap == null)
			{
				Fail();
				return;
			}

			foreach (var bundinfo in URLDepInfoReader.infoMap)
			{
				if (bundinfo.Value == null)
					continue;

				if (!IsInsideDlcPath(bundinfo.Value.fullName))
				{
					MDebug.LogError("Skip download file outside dlc path : " + bundinfo.Value.fullName);
					continue;
				}

				var info = DLCDepInfoReader.GetAssetBundleInfo(bundinfo.Key);
				// check if isExist
				if (info != null && info.hash == bundinfo.Value.hash)
				{
					var file = dlcPath + bundinfo.Value.fullName;
					if (System.IO.File.Exists(file))
						continue;
				}

				// check res lock
				if (filters != null && filters.Contains(bundinfo.Value.fullName))
				{
					continue;
				}
   
			    MDebug.Log("Download file : " + bundinfo.Value.fullName);
                DownloadFileList.Add(bundinfo.Value.fullName);
			}

            LuaFramework.Util.StartDownLoadServerURLFiles(DownloadFileList.ToArray(), _progress, _fileNumPro, OnDownEnd, () =>
            {
                Fail();
            });
		}
		
		/// <summary>
		/// Resolves both the DLC root and the candidate path and requires the candidate to sit
		/// strictly below the root. Example: with dlcPath '/data/dlc/', the root becomes
		/// '/data/dlc/'; 'ui/a.ab' resolves to '/data/dlc/ui/a.ab' and passes, while '../a.ab'
		/// resolves to '/data/a.ab' and fails. Any path error counts as outside.
		/// </summary>
		private bool IsInsideDlcPath(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				return false;
			try
			{
				string root = Path.GetDirectoryName(Path.GetFullPath(dlcPath + "x"));
				if (root == null)
					return false;
				if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
					root += Path.DirectorySeparatorChar;
				string full = Path.GetFullPath(dlcPath + fileName);
				return full.StartsWith(root, System.StringComparison.Ordinal) && full.Length > root.Length;
			}
			catch (System.Exception)
			{
				return false;
			}
		}

		public void OnDownEnd()
        {
            if (this.DepBytes == null)
            {
                MDebug.LogError("this.DepBytes == null");
                return;
            }

            var path = dlcPath + AssetPathResolver.DependFileName;
            // The dependency file is written only from the download-end callback, after the queued
            // bundles have been fetched.
            if (FileUtil.WriteFile(path, DepBytes))
				Success();
			else
				Fail();
		}

		public override void Uint()
		{
			isInit = false;
			URLDepInfoReader = null;
            DepBytes = null;
            base.Uint();
		}
	}
	
}
