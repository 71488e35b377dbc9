/*
 * Create attaches this component and starts a coroutine that loads one Resources asset
 * asynchronously. The asset is handed to the callback as the single element of an object array,
 * and the component then removes itself.
 */
using System;
using System.Collections;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 挂在物体上的异步读资源, 读完以 { 资源 } 回调并移除自己; 物体先被删除则不回调
	public class EAsyncLoad : MonoBehaviour
	{
		string mPath = string.Empty;
		Type mType;
		Action<object[]> mCallback;

		public static EAsyncLoad Create(GameObject _go, string _path, Type _type, Action<object[]> _callback)
		{
			EAsyncLoad tLoad = _go.AddComponent<EAsyncLoad>();
			tLoad.mPath = _path;
			tLoad.mType = _type;
			tLoad.mCallback = _callback;
			tLoad.StartCoroutine(tLoad.Load());
			return tLoad;
		}

		IEnumerator Load()
		{
			// If nothing is found at mPath, the request's asset is null and the callback receives
			// { null }.
			ResourceRequest tRequest = Resources.LoadAsync(mPath, mType);
			yield return tRequest;
			if (mCallback != null)
			{
				mCallback(new object[] { tRequest.asset });
			}
			Destroy(this);
		}
	}
}
