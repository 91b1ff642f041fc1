/*
 * Checks the installed app version against a version file on the resource server and opens the
 * download URL when the installed one is older. Init fetches the file and parses it into
 * VersionData, then calls Success when no update is needed or _needDown when one is.
 * StartUpdateApk reads the parsed URL, so it needs a completed fetch that has not been reset by
 * Uint.
 */
using System;
using ABSystem;
using Assets.Common;
using Object = UnityEngine.Object;

namespace TelleTix
{
	public class APKUpdateSystem : SingleSystem<APKUpdateSystem>
	{
		private VersionData _serverVersion;
        public DownLoadManager.DownLoadProgress _progress;
		public Action _needDown;

		public override bool Init(Action vSuccessCall, Action vError)
		{
			if(!base.Init(vSuccessCall, vError))
			{
				return false;
			}

			var url = AssetPathResolver.ResServerURL + AssetPathResolver.VersionFile;
			
			MonoSingleton<WWWLoader>.Instance.Load(url, (www) =>
			{
				_serverVersion = new VersionData(www);
				// When an update is needed, neither Success nor Fail is called, so the system
				// stays initialized and a second Init is refused until Uint runs.
				if (_serverVersion != null && GlobalConst.APKVersion >= _serverVersion.apkVersion)
				{
					Success();
				}
				else
				{
					if(_needDown != null)
						_needDown();
				}
			}, (www) =>
			{
				Fail();
			});
 			return true;
		}

		public override void Uint()
		{
			_serverVersion = null;
			_progress = null;
			_needDown = null;
			base.Uint();
		}

		public void StartUpdateApk()
		{
                    DownloadApk();
		}
		private void DownloadApk()
		{
			UnityEngine.Application.OpenURL(_serverVersion.apkURL);
		}

		public void SetDownloadAPPProgress(DownLoadManager.DownLoadProgress progress)
		{
			_progress = progress;
		}
		
		private void DownloadAPKEnd(string url)
		{
			Fail();
			UnityEngine.Application.OpenURL(url);
            UnityEngine.Application.Quit();
        }

	    private void DownloadAPPException(string path)
	    {
	        Fail();
        }
	}

	public class VersionData
	{
		public uint apkVersion;
		public string apkURL;
		public ulong apkSize;

		public VersionData()
		{
		}

		public VersionData(UnityEngine.WWW www)
		{
			this.SearilizeData(www);
		}

		public void SearilizeData(UnityEngine.WWW www)
		{
			string[] splitArray = new string[] { "\n" };
			string[] strArray = www.text.Split(splitArray, StringSplitOptions.RemoveEmptyEntries);
			// Each of the first three non-empty lines holds one value after its last '='; for
			// example, 'version = 12' yields '12' after trimming. Fewer than three lines, or a
			// non-numeric version or size, throws.
			int index = strArray[0].LastIndexOf("=") + 1;
			string apkVersion = strArray[0].Substring(index, strArray[0].Length - index);
			index = strArray[1].LastIndexOf("=") + 1;
			string apkURL = strArray[1].Substring(index, strArray[1].Length - index);
			index = strArray[2].LastIndexOf("=") + 1;
			string apkSize = strArray[2].Substring(index, strArray[2].Length - index);

			apkVersion = apkVersion.Trim();
			apkURL = apkURL.Trim();
			apkSize = apkSize.Trim();

			this.apkVersion = uint.Parse(apkVersion);
			this.apkURL = apkURL;
			this.apkSize = ulong.Parse(apkSize);
		}
	}
}
