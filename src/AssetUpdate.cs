using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using LitJson;

namespace mivitia.VeldeTor
{
	public class AssetUpdate : MonoBehaviour
	{
		/// <summary>
		/// Create points this at the newest component, so other code can reach it and call
		/// StartBackgroundDownload after the foreground pass.
		/// </summary>
		public static AssetUpdate inst = null;

		/// <summary>
		/// PlayerPrefs launch state: 0 (unset) until a first-launch pass completes, 1 after that,
		/// and 2 once a normal update completes after a 1. While the value is 0 or 1 and
		/// Cf.needUseFirst is set, GetFirstConfig takes the first-launch path.
		/// </summary>
		public const string PLAYERPREF_FIRST = "FISRT_OPEN";

		/// <summary>
		/// Shared handle for the one-at-a-time config reads. CloseWWW disposes it before each new
		/// request and after each result has been read.
		/// </summary>
		private WWW mWWW = null;

		/// <summary>
		/// The config that becomes current when the pass ends: the bundled config in first-launch
		/// mode, otherwise the server config if it was fetched, else the local one. It is handed to
		/// RgAsset and can be serialized to cf.txt.
		/// </summary>
		public AssetConfig assetConfig;

		MDele.MCallback mCompleteCallback;

		RgAsset mRgAsset;

		UMain mUMain = null;
		UAsset mUAsset = null;

		/// <summary>
		/// Set in first-launch mode. It changes the progress texts, stops cf.txt from being written
		/// and selects the PlayerPrefs transition.
		/// </summary>
		bool mIsFirst = false;
		/// <summary>
		/// Set only by StartBackgroundDownload, so completion ends the background pass instead of
		/// invoking the callback again.
		/// </summary>
		bool mIsBg = false;
		bool mIsDLC = false;

		/// <summary>
		/// One queued transfer: the config item, whether its source is the server URL (otherwise
		/// StreamingAssets), and whether it waits for the background pass.
		/// </summary>
		public class Info
		{
			public AssetConfig.Item item;
			public bool fromSever = false;
			public bool bgLoad = true;
			public static Info Create(AssetConfig.Item _item)
			{
				// bgLoad is true only when the item's d field is 2, which overrides the field
				// default of true. fromSever starts false and callers set it.
				return new Info{item=_item,bgLoad=(_item.d==2)};
			}
		}

		/// <summary>
		/// Items waiting for a free slot; ProcessDownloading takes them from the front. During the
		/// background pass this field refers to the same list object as mBgDownloadList.
		/// </summary>
		List<Info> mDownloadList = new List<Info>();

		/// <summary>
		/// Items that have started but not yet succeeded. An item stays here while it retries,
		/// which keeps ProcessDownloading from declaring completion.
		/// </summary>
		List<Info> mDownloadingList = new List<Info>();

		/// <summary>
		/// 要清缓存的
		/// </summary>
		List<Info> mCacheClearList = new List<Info>();

		/// <summary>
		/// Parsed from the bundled first.txt; it stays null when the read fails.
		/// </summary>
		AssetConfig mFirstAssetConfig;

		/// <summary>
		/// Bundled items keyed by path p; when paths repeat, the first item seen is kept.
		/// Downloading uses this to copy from StreamingAssets instead of the server when the MD5
		/// values match.
		/// </summary>
		Dictionary<string,AssetConfig.Item> mFirstItemDic = new Dictionary<string, AssetConfig.Item>();

		/// <summary>
		/// Five concurrent slots; a non-null entry marks its slot as busy. Slot 0 also drives the
		/// sub-progress bar in Update and the sub-description text.
		/// </summary>
		WWW[] mWWWDownloadArr = new WWW[5];

		List<Info> mBgDownloadList = new List<Info>();

		/// <summary>
		/// Size of the current pass, used as the progress denominator. The foreground pass excludes
		/// the background items.
		/// </summary>
		private int mDownTotalCnt = 0;

		private int mLoadedTotalBytes;

		/// <summary>
		/// Only the request in slot 0 reports sub-progress, scaled from 0–1 to 0–100; the other
		/// slots are not shown.
		/// </summary>
		void Update()
		{
			if (mWWWDownloadArr.Length >0)
			{
				WWW tWWW = mWWWDownloadArr[0];
				if (tWWW != null && !tWWW.isDone && mUAsset != null)
				{
					mUAsset.UpdateSubProgress(tWWW.progress * 100);
				}
			}
		}

		/// <summary>
		/// Any earlier AssetUpdate on the object is destroyed (Unity defers this to the end of the
		/// frame) before a new one is added. Then the static inst is repointed and Init starts the
		/// chain; the callback runs when the foreground pass completes.
		/// </summary>
		public static AssetUpdate Create(RgAsset _rgAsset, MDele.MCallback _callback)
		{
			AssetUpdate tUpdate = _rgAsset.GetComponent<AssetUpdate>();
			if (tUpdate != null)
			{
				GameObject.Destroy(tUpdate);
			}
			tUpdate = _rgAsset.gameObject.AddComponent<AssetUpdate>();
			inst = tUpdate;
			tUpdate.mCompleteCallback = _callback;
			tUpdate.mRgAsset = _rgAsset;
			tUpdate.Init();
			return tUpdate;
		}

		void Init()
		{
			mUMain = UI.instance.uMain;
			mUAsset = mUMain.uAsset;

			mDownloadList.Clear();
			mCacheClearList.Clear();
			mFirstItemDic.Clear();

			this.mLoadedTotalBytes = 0;

			// Everything after this runs as coroutines; Init returns before any config has been
			// read.
			StartCoroutine(GetFirstConfig());	
		}

		IEnumerator GetFirstConfig()
		{
			CloseWWW();
			string tTimeStr = string.Empty;
			// tTimeStr is empty, so no cache-busting query is added to the StreamingAssets URL.
			mWWW = new WWW(Cf.dirStreamingAssetsDirPath + "first.txt" + tTimeStr);
			yield return mWWW;
			if (!string.IsNullOrEmpty(mWWW.error))
			{
				UtilG.LogWarning("读取初始包[StreamingAssets中first.txt]配置文件异常, error = " + mWWW.error);
			}
			else
			{
				UtilG.Log("读取初始包[StreamingAssets中first.txt]配置文件.");
				mFirstAssetConfig = JsonMapper.ToObject<AssetConfig>(mWWW.text);
			}
			CloseWWW();
			// If first.txt was missing or unreadable, the dictionary stays empty: first-launch
			// mode would queue nothing, and Downloading never substitutes bundled copies.
			if (mFirstAssetConfig != null)
			{
				foreach(List<AssetConfig.Item> tList in mFirstAssetConfig.dic.Values)
				{
					foreach(AssetConfig.Item tItem in tList)
					{
						if (!mFirstItemDic.ContainsKey(tItem.p))
						{
							mFirstItemDic.Add(tItem.p,tItem);
						}
					}
				}
			}

			if (Cf.needUseFirst)
			{
				if (PlayerPrefs.GetInt(PLAYERPREF_FIRST,0) == 0 || PlayerPrefs.GetInt(PLAYERPREF_FIRST,0)==1)
				{
					mIsFirst = true;
					// The static resource base is switched to StreamingAssets for this run. The
					// normal path below resets it to the constant server base.
					Cf.URL_RES_BASE = Cf.dirStreamingAssetsDirPath;
					InitFirst();
					yield break;
				}
			}
			Cf.URL_RES_BASE = Cf.URL_RES_BASE_CONST;
			mIsFirst = false;
			StartCoroutine(InitAssetUpdate());
		}

		void InitFirst()
		{
			mUAsset.UpdateProgressDesc("首次打开游戏, 正在配置资源...");

			UtilG.Log("InitFirst 首次打开应用");

			// Queues each bundled item whose version is not cached under its StreamingAssets path.
			// fromSever stays false, so Downloading reads these items from StreamingAssets.
			foreach(AssetConfig.Item tItem in mFirstItemDic.Values)
			{
				string tFromPath = Cf.dirStreamingAssetsDirPath + string.Empty + tItem.p;
				
				bool tIsCached = Caching.IsVersionCached(tFromPath,tItem.v);
				if(!tIsCached)
				{
					Info tInfo = Info.Create(tItem);
					tInfo.fromSever = false;
					mDownloadList.Add(tInfo);
				}
			}

			assetConfig = mFirstAssetConfig;

			ToDownload();
		}


		IEnumerator InitAssetUpdate()
		{
			//需要从服务器上下载配置文件没有?
			bool tNeedDownLoadCf = false;

			//本地配置文件路径
			string tClientConfigPath = Cf.clientAssetDirPath + "cf.txt";
			
			UtilG.Log("本地配置文件 tClientConfigPath = " + tClientConfigPath);

			// A missing local cf.txt skips the hash check and forces a server download.
			// tClientAssetConfig then stays null, so every server item is queued.
			if (!File.Exists(tClientConfigPath))
			{
				tNeedDownLoadCf = true;
				UtilG.Log("本地配置文件不存在,需要下载");
			}
			else
			{
				CloseWWW();
				string tTimeStr = DateTime.Now.Ticks.ToString();
				// Cache-busting query built from the last five digits of the tick count: ticks
				// ending in 12345 give "?v=12345".
				tTimeStr = "?v=" + tTimeStr.Substring(tTimeStr.Length-5);
				mWWW = new WWW(Cf.URL_RES_BASE + "hash.txt" + tTimeStr);
				//加载线上的HASH.TXT文件
				yield return mWWW;
				if (!string.IsNullOrEmpty(mWWW.error))
				{
					//加载线上hash.txt文件时出错
					UtilG.LogWarning("读取线上HASH.TXT异常, error = " + mWWW.error + ", mWWW.url = " + mWWW.url);
				}
				else
				{
					string tLocalHash = UtilHash.GetFileHash(tClientConfigPath);
					UtilG.Log("读取线上HASH.TXT mWWW.path = " + mWWW.url + ", tLocalHash = " + tLocalHash  + ", tSeverHash = " + mWWW.text + ", tClientConfigPath = " + tClientConfigPath);
					string tContStr = mWWW.text;
					string[] tContArr = tContStr.Split('\n');
					string tWWWHash = tContArr[0];

					RgAsset.instance.valueMD5DB = tContArr[1];
					RgAsset.instance.valueMD5DBUnit = tContArr[2];
					RgAsset.instance.valueMD5DBSkill = tContArr[3];
					RgAsset.instance.valueMD5DBRes = tContArr[4];

					// A mismatch forces a fresh cf.txt. Matching hashes leave tSeverAssetConfig
					// null, so the local config is used as is and no diff runs.
					if ((tLocalHash != tContArr[0]))
					{
						UtilG.Log("本地配置文件的HASH值和线上不一致, 需要下载最新的cf.txt");
						tNeedDownLoadCf = true;
					}
				}
				CloseWWW();
			}

			//取本地的配置文件
			AssetConfig tClientAssetConfig = null;
			if (File.Exists(tClientConfigPath))
			{
				CloseWWW();
				string tTimeStr = string.Empty;
				mWWW = new WWW(Cf.GetPlatPrefix() + tClientConfigPath + tTimeStr);
				yield return mWWW;
				if (!string.IsNullOrEmpty(mWWW.error))
				{
					//加载本地配置文件异常
					UtilG.LogWarning("读取本地配置文件异常, error = " + mWWW.error + ", path = " + mWWW.url);
				}
				else
				{
					UtilG.Log("加载本地配置文件成功. ");
					tClientAssetConfig = JsonMapper.ToObject<AssetConfig>(mWWW.text);
				}
				CloseWWW();
			}

			//下载线上的配置文件
			AssetConfig tSeverAssetConfig = null;
			if (tNeedDownLoadCf)
			{
				CloseWWW();

				string tTimeStr = string.Empty;
				// The query is added only when the base starts with "http" (case-insensitive).
				if (Cf.URL_RES_BASE.StartsWith("http",System.StringComparison.OrdinalIgnoreCase))
				{
					tTimeStr = DateTime.Now.Ticks.ToString();
					tTimeStr = "?v="+tTimeStr.Substring(tTimeStr.Length-5);
				}
				mWWW = new WWW(Cf.URL_RES_BASE + "cf.txt" + tTimeStr);
				yield return mWWW;
				if (!string.IsNullOrEmpty(mWWW.error))
				{
					//加载线上配置文件,出现异常
					UtilG.LogWarning("读取线上配置文件异常. error = " + mWWW.error + ", mWWW.url = " + mWWW.url);
					// On failure the local config stays current and tSeverAssetConfig stays null,
					// so the diff is skipped.
					assetConfig = tClientAssetConfig;
				}
				else
				{
					UtilG.Log("加载线上的配置文件成功. mWWW.url = " + mWWW.url);
					tSeverAssetConfig = JsonMapper.ToObject<AssetConfig>(mWWW.text);

					assetConfig = tSeverAssetConfig;
				}
				CloseWWW();
			}
			else
			{
				assetConfig = tClientAssetConfig;
			}

			// With no local config, every server item is queued.
			if (tClientAssetConfig == null)
			{
				//本地文件都没有,直接把来自线上的直接下载
				if (tSeverAssetConfig != null)
				{
					foreach(List<AssetConfig.Item> tSeverVList in tSeverAssetConfig.dic.Values)
					{
						for(int i=0;i<tSeverVList.Count;i++)
						{
							Info tInfo = Info.Create(tSeverVList[i]);
							tInfo.fromSever = true;
							mDownloadList.Add(tInfo);
						}
					}
				}
			}
			else if (tSeverAssetConfig != null)
			{
				//来自线上并且本地存在客户端和服务端都有记录
				//先找出客户端和服务端都有的资源 需判断资源版本, 如果需要下载,且服务端的比本地客户端的新,需要清理缓存
				//客户端剩余的资源  需要清缓存,删除的文件.
				//服务端剩余的资源  直接下载.
				foreach(List<AssetConfig.Item> tSeverVList in tSeverAssetConfig.dic.Values)
				{
					for(int i=0;i<tSeverVList.Count;i++)
					{
						AssetConfig.Item tSever = tSeverVList[i];

						//先从服务器的配置中找出客户端肯定已经下载过的
						bool tFinded = false;

						foreach(List<AssetConfig.Item> tClientVList in tClientAssetConfig.dic.Values)
						{
								for(int j=0;j<tClientVList.Count;j++)
								{
									AssetConfig.Item tClient = tClientVList[j];
									// Items are matched by name n and type t, not by path. If the
									// server version is higher, the new item is queued and the old
									// one is cleared. If the versions are equal, the item is
									// queued only when the local file is missing or its hash
									// differs from server m, or, for .unity3d, when that version
									// is not cached. If the server version is lower, nothing is
									// queued.
									if (tSever.n == tClient.n && tSever.t == tClient.t)
									{
										//资源名和资源类型都一样 找到
										if (tSever.v > tClient.v)
										{
											//版本不同
											//需下载的
											Info tInfo = Info.Create(tSever);
											tInfo.fromSever = true;
											mDownloadList.Add(tInfo);
											//需清缓存的
											Info tRemoveInfo = Info.Create(tClient);
											mCacheClearList.Add(tRemoveInfo);
										}
										else if (tSever.v == tClient.v)
										{
											//版本相同
											string tLocalFilePath = Cf.clientAssetDirPath + tClient.p;
											if (!tLocalFilePath.EndsWith(".unity3d"))
											{
												//其它文件比较本地文件的Hash值
												if (File.Exists(tLocalFilePath))
												{
													string tLocalHash = UtilHash.GetFileHash(tLocalFilePath);
													if (tLocalHash != tSever.m)
													{
														//Hash不同, 直接下载复写
														Info tInfo = Info.Create(tSever);
														tInfo.fromSever = true;
														mDownloadList.Add(tInfo);

														//删除文件
														Info tRemoveInfo = Info.Create(tClient);
														mCacheClearList.Add(tRemoveInfo);
													}
												}
												else
												{
													//本地文件不存在, 直接下载
													Info tInfo = Info.Create(tSever);
													tInfo.fromSever = true;
													mDownloadList.Add(tInfo);
													
													//删除文件
													Info tRemoveInfo = Info.Create(tClient);
													mCacheClearList.Add(tRemoveInfo);
												}
											}
											else
											{
												//unity3d 缓存
												if (!Caching.IsVersionCached(tLocalFilePath,tClient.v))
												{
													//没有缓存,需要下载
													Info tInfo = Info.Create(tSever);
													tInfo.fromSever = true;
													mDownloadList.Add(tInfo);
													
													//删除缓存
													Info tRemoveInfo = Info.Create(tClient);
													mCacheClearList.Add(tRemoveInfo);
												}
											}
										}
										// Removing the matched client entry means each server item
										// uses up at most one client entry. After the loop, the
										// client lists hold only items the server no longer lists.
										tClientVList.RemoveAt(j);
										tFinded = true;
										break;
									}
								}
						}

						if (!tFinded)
						{
							//没有找到  直接下载
							Info tInfo = Info.Create(tSever);
							tInfo.fromSever = true;
							mDownloadList.Add(tInfo);
						}
					}
				}
				
				//清理掉旧的
				foreach(List<AssetConfig.Item> tClientVList in tClientAssetConfig.dic.Values)
				{
					for(int i=0;i<tClientVList.Count;i++)
					{
						AssetConfig.Item tClient = tClientVList[i];
						string tClientFilePath = Cf.clientAssetDirPath + tClient.p;
						if (tClientFilePath.EndsWith(".unity3d") && Caching.IsVersionCached(tClientFilePath,tClient.v))
						{
							//unity3d 文件要清空缓存
							WWW tClearWWW = WWW.LoadFromCacheOrDownload(tClientFilePath,tClient.v,1);
							yield return tClearWWW;
							tClearWWW.Dispose();
							tClearWWW = null;
						}
						else if (File.Exists(tClientFilePath))
						{
							//其它情况直接删除文件
							File.Delete(tClientFilePath);
						}

					}
				}
				tClientAssetConfig = null;
			}
			else
			{
				UtilG.LogWarning("警告:线上文件和本地文件都不存在.");
			}

			// Clearing finishes before any download starts. ToCacheClear deletes
			// clientAssetDirPath + p, the same path Downloading writes to, so running it
			// afterwards would remove fresh files.
			yield return StartCoroutine(ToCacheClear());

			ToDownload();
		}

		/// <summary>
		/// 需要改版清缓存的资源
		/// </summary>
		/// <returns>The cache clear.</returns>
		IEnumerator ToCacheClear()
		{
			// Null items are skipped. A cached .unity3d version is first passed through
			// LoadFromCacheOrDownload with version 1; then any file at the local path is deleted,
			// whatever its type.
			foreach(Info tInfo in mCacheClearList)
			{
				AssetConfig.Item tItem = tInfo.item;
				if (tItem != null)
				{
					string tClientPath = Cf.clientAssetDirPath + tItem.p;
					if (tClientPath.EndsWith(".unity3d"))
					{
						//能清则清
						if (Caching.IsVersionCached(tClientPath,tItem.v))
						{
							WWW tClearWWW = WWW.LoadFromCacheOrDownload(tClientPath,tItem.v,1);
							yield return tClearWWW;
							tClearWWW.Dispose();
							tClearWWW = null;
						}
					}
					//都删文件
					if (File.Exists(tClientPath))
					{
						File.Delete(tClientPath);
					}
				}
			}
			// Emptied so that a later call does not repeat the work.
			mCacheClearList.Clear();
		}

		void ToDownload()
		{
			mUAsset.UpdateProgressDesc(mIsFirst ? Lang.inst().Get(2,562) : Lang.inst().Get(2,563));
			mUAsset.UpdateProgress(0);

			for(int i=0;i<mDownloadList.Count;i++)
			{
				Info tInfo = mDownloadList[i];
				if (tInfo.bgLoad)
				{
					mBgDownloadList.Add(tInfo);
				}
			}

			// Removal happens in a separate pass, so the index loop above does not skip entries.
			foreach(Info tInfo in mBgDownloadList)
			{
				mDownloadList.Remove(tInfo);
			}

			// Counts only foreground items: 12 queued with 4 having d == 2 gives 8.
			mDownTotalCnt = mDownloadList.Count;

			UtilG.Log("需要下载的数量为: downLoadList.count = " + mDownTotalCnt + ", 后台下载的数量为:mBgDownloadList = " + mBgDownloadList.Count);
			//关帧去下载
			Application.targetFrameRate = -1;
			ProcessDownloading();
		}

		void ProcessDownloading()
		{
			// Each free slot takes the next queued item. If the queue is empty but downloads are
			// still running, this does nothing, and the last Downloading to finish calls it again
			// and reaches completion. A list that is empty from the start completes at once.
			if (mDownloadList.Count>0)
			{
				//开始下载
				for (int i=0;i<mWWWDownloadArr.Length;i++)
				{
					if (mWWWDownloadArr[i] == null && mDownloadList.Count>0)
					{
						//开始下载
						Info tInfo = mDownloadList[0];
						mDownloadList.RemoveAt(0);
						mDownloadingList.Add(tInfo);
						StartCoroutine(Downloading(tInfo,i));
					}
				}
			}
			else if (mDownloadingList.Count == 0)
			{
				mDownloadList.Clear();
				ProcessUpdateComplete();
				Application.targetFrameRate = 24;
			}
		}

		IEnumerator Downloading(Info _info,int _idx)
		{
			AssetConfig.Item tItem = _info.item;

			//判断是否从本地复制第一包过来
			string tFromPath = _info.fromSever ? Cf.URL_RES_BASE + tItem.p : Cf.dirStreamingAssetsDirPath + tItem.p;

			//存储路径
			string tToPath = Cf.clientAssetDirPath + tItem.p;

			bool tFromLocal = false;
			if (_info.fromSever)
			{
				// A server item whose path and MD5 m both match a bundled item is read from
				// StreamingAssets instead of the network.
				if(mFirstItemDic.ContainsKey(tItem.p))
				{
					string tMD5 = mFirstItemDic[tItem.p].m;
					if (tMD5 == tItem.m)
					{
						tFromPath = Cf.dirStreamingAssetsDirPath + tItem.p;
						tFromLocal = true;
					}
				}
			}
			else
			{
				tFromLocal = true;
			}

			// Only slot 0 sets the sub-description: a prefix chosen by mIsFirst plus a label
			// chosen by asset type.
			if (mUAsset!=null && _idx==0)
			{
				string tDescStr = Lang.inst().Get(2,564);
				if (mIsFirst)
				{
					tDescStr = Lang.inst().Get(2,565);
				}

				switch (tItem.t)
				{
				case AssetType.UIAtlas:
				case AssetType.UITexture:
					tDescStr += "UI";
					break;
				case AssetType.Scene:
				case AssetType.SceneTex:
					tDescStr += Lang.inst().Get(2,566);
					break;
				case AssetType.ModelGo:
				case AssetType.ModelTex:
				case AssetType.ModelAnim:
					tDescStr += Lang.inst().Get(2,567);
					break;
				case AssetType.Sound:
					tDescStr += Lang.inst().Get(2,568);
					break;
				case AssetType.Particle:
					tDescStr += Lang.inst().Get(2,569);
					break;
				default:
					tDescStr += Lang.inst().Get(2,571);
					break;
				}
				mUAsset.UpdateSubProgressDesc(tDescStr);
			}

			//是否下载或复制文件出现错误
			bool tIsError = false;

			WWW tWWW = null;
			// Bundles other than DB go into Unity's cache, keyed by URL and version, and are not
			// written to tToPath.
			if (tFromPath.EndsWith(".unity3d") && tItem.t != AssetType.DB)
			{
				//Unity3d 文件
				while (!Caching.ready)
				{
					yield return null;
				}
				tWWW = WWW.LoadFromCacheOrDownload(tFromPath,tItem.v);
				mWWWDownloadArr[_idx] = tWWW;
				yield return tWWW;
				if (tWWW == null)
				{
					UtilG.LogWarning("警告:更新出错了 资源为空, tFromPath = " + tFromPath + ", tItem.v = " + tItem.v);
					tIsError = true;
				}
				else if (!string.IsNullOrEmpty(tWWW.error))
				{
					UtilG.LogWarning("警告:更新出错了, error = " + tWWW.error + ", tWWW.url = " + tWWW.url + ", tItem.v = " + tItem.v);
					tIsError = true;
				}							
			}
			else
			{
				//普通文件
				string tTimeStr = string.Empty;
				if (tFromPath.StartsWith("http",System.StringComparison.OrdinalIgnoreCase))
				{
					tTimeStr = DateTime.Now.Ticks.ToString();
					tTimeStr = "?v="+tTimeStr.Substring(tTimeStr.Length-5);
				}
				tWWW = new WWW(tFromPath + tTimeStr);
				mWWWDownloadArr[_idx] = tWWW;
				yield return tWWW;
				if (!string.IsNullOrEmpty(tWWW.error))
				{
					UtilG.LogWarning("警告:更新失败了, error = " + tWWW.error + ", tWWW.url = " + tWWW.url + ", tItem.v = " + tItem.v);
					tIsError = true;
				}
				else
				{
					//存储
					if (tItem.t == AssetType.DB)
					{
						string tItemPath = tItem.n.Replace(".unity3d",".bytes");
						tItemPath = tItemPath.Replace('&','/');
						tToPath = Cf.clientAssetDirPath + tItemPath;
					}

					FileInfo tFileInfo = new FileInfo(tToPath);
					if (!Directory.Exists(tFileInfo.DirectoryName))
					{
						Directory.CreateDirectory(tFileInfo.DirectoryName);
					}
					
					byte[] tBytes = null;
					AssetBundle tAssetBundle = null;
					if (tItem.t == AssetType.DB)
					{
						tAssetBundle = tWWW.assetBundle;
						// The first loaded asset of the bundle is taken as a TextAsset. The bundle
						// is unloaded after the write, and true also unloads the loaded objects.
						TextAsset tTextAsset = tAssetBundle.LoadAll()[0] as TextAsset;
						tBytes = tTextAsset.bytes;
					}
					else
					{
						tBytes = tWWW.bytes;
					}
					UtilG.Log("tToPath = " + tToPath + ", tWWW.bytes.Length = " + tBytes.Length);
					File.WriteAllBytes(tToPath,tBytes);
					if (tAssetBundle != null)
					{
						tAssetBundle.Unload(true);
					}
				}
			}
			
			//下载出错, 做下载重试
			if (tIsError)
			{
				// On error the item stays in mDownloadingList and keeps its slot. The reconnection
				// prompt's callback disposes the request, frees the slot and retries the same item
				// in the same slot, so completion cannot fire in between.
				if(mUMain.uNetwork==null){
					mUMain.AddNetwork();
				}
			
				mUMain.uNetwork.NetworkReconnection2(()=>{
					if (tWWW!=null)
					{
						tWWW.Dispose();
						tWWW = null;
					}
					mWWWDownloadArr[_idx] = null;
					UtilG.Log("断网重连, 继续下载。。。。 _info.name = " + _info.item.n + ", _idx = " + _idx);
					StartCoroutine(Downloading(_info,_idx));
				},3);
			}
			else
			{
				//下载完成, 继续干活
				if (tWWW!=null)
				{
					tWWW.Dispose();
					tWWW = null;
				}
				mWWWDownloadArr[_idx] = null;
				mDownloadingList.Remove(_info);
				if (mUAsset!=null)
				{
					// Finished share of the pass: a total of 10, with 3 queued and 2 running,
					// gives 50.
					float tRate = ( mDownTotalCnt - (mDownloadList.Count + mDownloadingList.Count))*1.0f / mDownTotalCnt * 100;
					mUAsset.UpdateProgress(tRate);
				}
				ProcessDownloading();
			}
		}

		void ProcessUpdateComplete()
		{
			UtilG.Log("ProcessUpdateComplete");

			//下载完毕
			if (mDownTotalCnt > 0 && !mIsFirst && mBgDownloadList.Count == 0)
			{
				//没有后台下载的内容
				string tConfigStr = JsonMapper.ToJson(assetConfig);

				if (!Directory.Exists(Cf.clientAssetDirPath))
				{
					Directory.CreateDirectory(Cf.clientAssetDirPath);
				}
				UtilG.WriteAllText(Cf.clientAssetDirPath + "cf.txt",tConfigStr);
			}

			// The rest of completion runs in ProcessUpdateCompleteLastStep, which is passed to
			// RepairDB as its callback.
			RgAsset.instance.RepairDB(ProcessUpdateCompleteLastStep);
		}

		void ProcessUpdateCompleteLastStep()
		{
			if (mIsFirst)
			{
				if (PlayerPrefs.GetInt(PLAYERPREF_FIRST,0) == 0)
				{
					PlayerPrefs.SetInt(PLAYERPREF_FIRST,1);
				}
			}
			else
			{
				if (PlayerPrefs.GetInt(PLAYERPREF_FIRST,0)==1)
				{
					//不需要走这  走这说明是从 first里来的
					PlayerPrefs.SetInt(PLAYERPREF_FIRST,2);
				}
			}

			UtilG.Log("下载完毕 mBgDownloadList.count = " + mBgDownloadList.Count + ", mIsBg = " + mIsBg);

			if (mIsBg)
			{
				EndBackgroundDownload();
			}
			else
			{
				mRgAsset.assetConfig = assetConfig;

				UtilG.Log("下载完毕 mBgDownloadList.count = " + mBgDownloadList.Count);
				if (mCompleteCallback!=null)
				{
					mCompleteCallback();
				}
				// The component stays alive while background items remain, so
				// StartBackgroundDownload can still run through inst.
				if (mBgDownloadList.Count==0)
				{
					GameObject.Destroy(this);
				}
			}
		}

		void CloseWWW()
		{
			if (mWWW != null)
			{
				mWWW.Dispose();
				mWWW = null;
			}
		}

		public void StartBackgroundDownload()
		{
			if ( mBgDownloadList == null || mBgDownloadList.Count==0)
			{
				UtilG.LogWarning("StartBackgroundDownload 当前没有需要后台下载的内容.");
			}
			else
			{
				UtilG.LogWarning("StartBackgroundDownload 开始后台下载.....");
				//清理掉旧的下载
				mUAsset.StartBgDownload();

				// The clears act on the foreground list objects. mDownloadList then refers to the
				// background list itself, which the downloads empty as they finish.
				mDownloadList.Clear();
				mDownloadingList.Clear();
				mDownTotalCnt = 0;
				mDownloadList = mBgDownloadList;

				mDownTotalCnt = mDownloadList.Count;
				mIsBg = true;
				ProcessDownloading();	
			}
		}

		void EndBackgroundDownload()
		{
			// The background list is already empty here; the component is removed along with the
			// background UI.
			UtilG.LogWarning("EndBackgroundDownload 结束后台方式加载.....");
			mBgDownloadList.Clear();
			mUAsset.RemoveBgDownload();
			GameObject.Destroy(this);
		}
	}
}
