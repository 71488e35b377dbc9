// Stand-in for the ShareSDK Unity plugin (cn.sharesdk.unity3d): no share platform here, every share reports success to its handler.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType
	{
		Facebook,
		WeChat,
		WeChatMoments,
		WeChatTimeline,
		WeChatFav,
		Line,
	}

	public enum ResponseState
	{
		Success,
		Fail,
		Cancel,
	}

	public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public class ShareSDK : MonoBehaviour
	{
		static ShareSDK mInst;
		static List<Action> mAnswers = new List<Action>();

		public static void open(string _appKey)
		{
		}

		public static void close()
		{
		}

		public static void setCallbackObjectName(string _objectName)
		{
		}

		public static void setPlatformConfig(PlatformType _type, Hashtable _config)
		{
		}

		public static void shareContent(PlatformType _type, Hashtable _content, ShareResultEvent _handler)
		{
			Answer(_type, _content, _handler);
		}

		public static void showShareView(PlatformType _type, Hashtable _content, ShareResultEvent _handler)
		{
			Answer(_type, _content, _handler);
		}

		//分享结果由回调对象在下一帧送达; 尚无回调对象时立即送达
		static void Answer(PlatformType _type, Hashtable _content, ShareResultEvent _handler)
		{
			// Every share answers Success here, with a copy of the content and no error; the real
			// plugin sends the content to the platform and can answer Fail or Cancel.
			Action tAnswer = () => _handler(ResponseState.Success, _type, new Hashtable(_content), null, true);
			if (mInst != null)
			{
				mAnswers.Add(tAnswer);
			}
			else
			{
				tAnswer();
			}
		}

		void Awake()
		{
			mInst = this;
		}

		void Update()
		{
			List<Action> tAnswers = new List<Action>(mAnswers);
			mAnswers.Clear();
			foreach (Action tAnswer in tAnswers)
			{
				tAnswer();
			}
		}

		void OnDestroy()
		{
			if (mInst == this)
			{
				mInst = null;
			}
		}
	}
}
