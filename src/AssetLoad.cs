/*
 * Preloads the resident UI atlases in two batches, base and other, one asset at a time. StartLoad
 * turns a path list into PreLoadAsset entries, and LoadNext requests each Ref in turn, starting
 * the next load from the previous one's End listener and calling the callback once the list is
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//常驻资源的预加载: 登录前的基础图集, 更新完成后的其它图集
	public class AssetLoad
	{
		/// <summary>
		/// Created lazily by inst() on first use.
		/// </summary>
		public static AssetLoad mInstance = null;

		public static AssetLoad inst()
		{
			if (mInstance == null) {
				mInstance = new AssetLoad();
			}
			return mInstance;
		}

		private static readonly string[] BASE_LIST = { Cf.atlasBase, Cf.atlasText };
		private static readonly string[] OTHER_LIST = { "internalNGUI/Atlas/Guide/Guide", "internalNGUI/Atlas/IconItem/IconItem", "internalNGUI/Atlas/IconRune/IconRune" };

		public void LoadBaseAsset(MDele.MCallback _callback)
		{
			StartLoad(BASE_LIST, _callback);
		}

		public void LoadOtherAsset(MDele.MCallback _callback)
		{
			StartLoad(OTHER_LIST, _callback);
		}

		private void StartLoad(string[] _pathArr, MDele.MCallback _callback)
		{
			List<RgAsset.PreLoadAsset> tList = new List<RgAsset.PreLoadAsset>();
			foreach (string tPath in _pathArr) {
				tList.Add(RgAsset.PreLoadAsset.Create(tPath, typeof(GameObject), AssetType.UIAtlas));
			}
			LoadNext(tList, _callback);
		}

		//逐个加载, 全部完成后回调
		private void LoadNext(List<RgAsset.PreLoadAsset> _list, MDele.MCallback _callback)
		{
			// An empty list, including one built from an empty path array, calls the callback
			// right away.
			if (_list.Count == 0) {
				if (_callback != null) {
					_callback();
				}
				return;
			}
			RgAsset.PreLoadAsset tPreLoad = _list[0];
			_list.RemoveAt(0);
			RgAsset.Ref tRef = RgAsset.instance.GetRef(tPreLoad.mPath, tPreLoad.mType, tPreLoad.group);
			tRef.autoRgDispose = tPreLoad.mAutoRg;
			tRef.autoSysDispose = tPreLoad.mAutoSys;
			// The listener is set before BeginLoad and drives the recursion, so the next load
			// starts only from this one's End.
			tRef.RegisterListener(RgAsset.ListenerType.End, delegate (RgAsset.Ref _ref) {
				LoadNext(_list, _callback);
			});
			tRef.BeginLoad();
		}
	}
}
