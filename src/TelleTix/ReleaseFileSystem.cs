/*
 * Copies the asset bundles packaged with the app into the DLC folder. StarReleaseFileSystem reads
 * the packaged dependency file. A coroutine on Main then copies each listed bundle, one per frame,
 * reporting progress. At the end it writes the dependency bytes to the DLC folder and reports
 * Success. A missing dependency file or a failed write calls Fail.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ABSystem;
using Assets.Common;

namespace TelleTix
{
	public class ReleaseFileSystem : SingleSystem<ReleaseFileSystem>
	{
		public string Version = "1.1";
		private ABSystem.AssetBundleDataReader DepInfoReader;
		private byte[] DepBytes;
		string dataPath = AssetPathResolver.GetBundleDLCPath();
		string resPath = AssetPathResolver.GetStreamPath(true);
	    private List<string> filters;
		private DownLoadManager.DownLoadProgress _progress;

		public override bool Init(System.Action vSuccessCall, System.Action vError)
		{
			if (!base.Init(vSuccessCall, vError))
			{
				return false;
			}
			// With DLC or bundle mode off, Success is reported at once and false is returned.
			if (!GlobalConst.USE_DLC || !GlobalConst.AB_MODE)
			{
				Success();
				return false;
			}
			return true;
		}

		public void StarReleaseFileSystem(DownLoadManager.DownLoadProgress progress)
		{
			_progress = progress;
			// Get Depend FilePath
			var file = resPath + AssetPathResolver.DependFileName;
            MDebug.Log("StarReleaseFileSystem :" + file);
            DepBytes = LuaFramework.Util.ReadAllByte(file);
			// A null read, as for a missing or unreadable file, fails the whole release.
			if (DepBytes != null)
			{
                MDebug.Log("StarReleaseFileSystem ReadAllByte success");
                MemoryStream stream = new System.IO.MemoryStream(DepBytes);
				DepInfoReader = new ABSystem.AssetBundleDataReader();
				stream.Position = 0;
				DepInfoReader.Read(stream);
				stream.Close();
                //Extracting Resources from apk/localPath to update file
				StartExtractResource();
			}
			else
			{
				Fail();
			}
		}

		public void StartExtractResource()
		{
			Main.Instance.StartCoroutine(ExtractResource());
		}

		IEnumerator ExtractResource()
		{
			if (this.DepInfoReader == null || this.DepInfoReader.infoMap == null)
			{
				Fail();
				yield break;
			}
            int maxCount = DepInfoReader.infoMap.Count;
            int index = 0;
			foreach (var bundinfo in DepInfoReader.infoMap)
			{
				if (bundinfo.Value == null)
					continue;
                MDebug.Log("ExtractResource file : " + bundinfo.Value.fullName);
				string file = resPath + bundinfo.Value.fullName;
				string dest = dataPath + bundinfo.Value.fullName;
				LuaFramework.Util.CopyFile(file, dest);
                index++;
                // Progress is the count so far over all map entries; with four entries, none of
                // them null, it reports 0.25, 0.5, 0.75 and 1, with 0 as the second argument.
                if (_progress != null)
                    _progress(((float)index) / maxCount, 0);
				// Yielding after each copy spreads the copies across frames instead of doing them
				// all in one.
				yield return null;
            }
            OnDownEnd();
            yield return new UnityEngine.WaitForSeconds(0.1f);
        }

        public void OnDownEnd()
        {
            if (this.DepBytes == null)
            {
                MDebug.LogError("this.DepBytes == null");
                return;
            }

            var path = dataPath + AssetPathResolver.DependFileName;
            // The dependency file is written only after the copy loop has finished.
            if (FileUtil.WriteFile(path, DepBytes))
                Success();
            else
                Fail();
        }


		public override void Uint()
		{
			isInit = false;
			DepInfoReader = null;
            DepBytes = null;
		    base.Uint();
		}
	}
	
}
