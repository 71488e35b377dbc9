// Not Unity API: the player loop of the engine stand-in (frames, messages, coroutines, Invoke, Destroy, scene loads), driven by the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Invocation
		{
			public MonoBehaviour mOwner;
			public string mMethod;
			public float mTime, mRepeat;
			public Invocation(MonoBehaviour _owner, string _method, float _time, float _repeat) { mOwner = _owner; mMethod = _method; mTime = _time; mRepeat = _repeat; }
		}

		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static List<Invocation> sInvokes = new List<Invocation>();
		internal static int sWwwInFlight;
		internal static string sLoadedLevel = "";
		static List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static List<AsyncOperation> sSceneLoads = new List<AsyncOperation>();
		static List<string[]> sJavaMessages = new List<string[]>();
		static Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		public static float FrameTime = 1f / 30f;
		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string _name, Action _builder) { sScenes[_name] = _builder; }
		internal static bool HasScene(string _name) { return sScenes.ContainsKey(_name); }

		// A key pressed down: it is down during the next frame.
		public static void PressKey(KeyCode _key) { Input.sPending = _key; }

		public static void RunFrames(int _n) { for (int i = 0; i < _n; i++) Frame(); }
		public static void RunSeconds(float _s) { RunFrames((int)Math.Ceiling(_s / FrameTime - 1e-4)); }
		public static bool RunUntil(Func<bool> _cond, int _maxFrames)
		{
			for (int i = 0; i < _maxFrames; i++)
			{
				if (_cond()) return true;
				Frame();
			}
			return _cond();
		}

		public static void Frame()
		{
			// 下载进行中时，一帧至少占真实的一帧时间(或等到下载完成)，模拟时钟不会跑在网络前面
			System.Diagnostics.Stopwatch tWatch = System.Diagnostics.Stopwatch.StartNew();
			while (Volatile.Read(ref sWwwInFlight) > 0 && tWatch.Elapsed.TotalSeconds < FrameTime) Thread.Sleep(1);
			// Each frame advances the clock by exactly FrameTime (1/30 s by default), whereas
			// Unity's deltaTime follows real elapsed time.
			Time.Advance(FrameTime);
			Input.sDown = Input.sPending;
			Input.sPending = null;
			foreach (MonoBehaviour tMb in sBehaviours.ToArray())
			{
				if (tMb.mStarted || !tMb.mAwoken || !tMb.isActiveAndEnabled) continue;
				tMb.mStarted = true;
				IEnumerator tRoutine = Call(tMb, "Start", null) as IEnumerator;
				if (tRoutine != null && !tMb.mDestroyed) tMb.StartCoroutine(tRoutine);
			}
			DeliverJavaMessages();
			// FixedUpdate runs exactly once per frame, while Unity runs it zero, one or more times
			// per frame, depending on the fixed time step.
			CallAll("FixedUpdate");
			CallAll("Update");
			ResumeCoroutines();
			foreach (Invocation tInv in sInvokes.ToArray())
			{
				if (tInv.mTime > Time.time || !sInvokes.Contains(tInv)) continue;
				if (tInv.mRepeat > 0f) tInv.mTime += tInv.mRepeat;
				else sInvokes.Remove(tInv);
				Call(tInv.mOwner, tInv.mMethod, null);
			}
			CallAll("LateUpdate");
			// 场景在帧末载入; 载入时 Awake 里销毁的, 本帧末就销毁(不再 Start)
			foreach (AsyncOperation tOp in sSceneLoads.ToArray())
			{
				// Async loads rise by a fixed 0.3 per frame, independent of any real loading work:
				// 0 → 0.3 → 0.6 → 0.9, and the scene loads at the end of the fourth frame if
				// activation is allowed; LoadLevel starts at 0.9, so it loads at the end of the
				// next frame.
				if (tOp.mProgress < 0.9f) tOp.mProgress = Math.Min(0.9f, tOp.mProgress + 0.3f);
				else if (tOp.allowSceneActivation)
				{
					sSceneLoads.Remove(tOp);
					LoadScene(tOp.mScene);
					tOp.mProgress = 1f;
					tOp.mIsDone = true;
				}
			}
			foreach (KeyValuePair<Object, float> tPair in sDestroys.ToArray())
			{
				if (tPair.Value > Time.time) continue;
				sDestroys.Remove(tPair);
				if (tPair.Key) tPair.Key.DestroyNow();
			}
			sBehaviours.RemoveAll(_b => _b.mDestroyed);
			sCoroutines.RemoveAll(_c => _c.mDone);
		}

		internal static void QueueLoad(AsyncOperation _op) { sSceneLoads.Add(_op); }

		static void LoadScene(string _name)
		{
			foreach (GameObject tGo in sObjects.ToArray())
			{
				if (!tGo.mDestroyed && tGo.transform.mParent == null && !tGo.mDontDestroyOnLoad) tGo.DestroyNow();
			}
			sLoadedLevel = _name;
			Action tBuilder;
			if (sScenes.TryGetValue(_name, out tBuilder) && tBuilder != null) tBuilder();
		}

		public static void Reset()
		{
			foreach (GameObject tGo in sObjects.ToArray()) if (tGo.transform.mParent == null) tGo.DestroyNow();
			sObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroys.Clear();
			sScenes.Clear();
			sSceneLoads.Clear();
			sLoadedLevel = "";
			lock (sJavaMessages) sJavaMessages.Clear();
			QuitRequested = false;
			Input.sPending = Input.sDown = null;
			Time.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Application.sPersistentDataPath = null;
		}

		// Java 端的回调像在 Unity 里一样排队，在下一帧的主线程上送达
		public static void UnitySendMessage(string _goName, string _method, string _arg)
		{
			lock (sJavaMessages) sJavaMessages.Add(new string[] { _goName, _method, _arg });
		}
		static void DeliverJavaMessages()
		{
			string[][] tAll;
			lock (sJavaMessages) { tAll = sJavaMessages.ToArray(); sJavaMessages.Clear(); }
			foreach (string[] tMsg in tAll)
			{
				GameObject tGo = GameObject.Find(tMsg[0]);
				if (tGo == null) Debug.LogWarning("UnitySendMessage: no active GameObject " + tMsg[0]);
				else tGo.SendMessage(tMsg[1], tMsg[2]);
			}
		}

		internal static void QueueDestroy(Object _obj, float _time) { sDestroys.Add(new KeyValuePair<Object, float>(_obj, _time)); }

		static void CallAll(string _message)
		{
			foreach (MonoBehaviour tMb in sBehaviours.ToArray())
			{
				if (tMb.mStarted && tMb.isActiveAndEnabled) Call(tMb, _message, null);
			}
		}

		static void ResumeCoroutines()
		{
			foreach (Coroutine tCo in sCoroutines.ToArray())
			{
				if (tCo.mDone || Time.frameCount <= tCo.mWaitFrame) continue;
				object tWait = tCo.mWait;
				bool tReady;
				if (tWait is WaitForSeconds) tReady = Time.time >= tCo.mWaitUntil;
				else if (tWait is WWW) tReady = ((WWW)tWait).isDone;
				else if (tWait is AsyncOperation) tReady = ((AsyncOperation)tWait).isDone;
				else if (tWait is Coroutine) tReady = ((Coroutine)tWait).mDone;
				else tReady = true;
				if (tReady) Step(tCo);
			}
		}

		// 运行协程直到它下一次等待；嵌套的 IEnumerator 在其中运行
		internal static void Step(Coroutine _co)
		{
			while (!_co.mDone)
			{
				if (_co.mOwner.mDestroyed) { _co.mDone = true; break; }
				IEnumerator tTop = _co.mStack.Peek();
				bool tMore;
				try { tMore = tTop.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); _co.mDone = true; break; }
				if (!tMore)
				{
					_co.mStack.Pop();
					if (_co.mStack.Count == 0) _co.mDone = true;
					continue;
				}
				object tCur = tTop.Current;
				if (tCur is IEnumerator) { _co.mStack.Push((IEnumerator)tCur); continue; }
				if (tCur is Coroutine && ((Coroutine)tCur).mDone) continue;
				_co.mWait = tCur;
				_co.mWaitFrame = Time.frameCount;
				WaitForSeconds tSec = tCur as WaitForSeconds;
				if (tSec != null) _co.mWaitUntil = Time.time + tSec.mSeconds;
				break;
			}
		}

		internal static void Message(Component _c, string _name) { Call(_c, _name, null); }

		internal static bool Has(Component _c, string _name) { return Find(_c.GetType(), _name) != null; }

		// 按名调用组件的方法(公有或私有)，有参数就传 _value；异常像 Unity 那样记下后继续
		internal static object Call(Component _c, string _name, object _value)
		{
			MethodInfo tM = Find(_c.GetType(), _name);
			if (tM == null) return null;
			try { return tM.Invoke(_c, tM.GetParameters().Length == 0 ? null : new object[] { _value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		static MethodInfo Find(Type _type, string _name)
		{
			string tKey = _type.AssemblyQualifiedName + ":" + _name;
			MethodInfo tM;
			if (sMethods.TryGetValue(tKey, out tM)) return tM;
			for (Type tT = _type; tM == null && tT != null && tT.Assembly != typeof(Engine).Assembly; tT = tT.BaseType)
			{
				foreach (MethodInfo tCand in tT.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (tCand.Name == _name && tCand.GetParameters().Length <= 1 && !tCand.IsGenericMethodDefinition) { tM = tCand; break; }
				}
			}
			sMethods[tKey] = tM;
			return tM;
		}
	}
}
