/*
 * Loads and tracks assets for the game: it runs the startup loading stages, loads scene bundles,
 * checks the persisted DB files against stored hashes and downloads them again when they differ,
 * and keeps one reference-counted Ref per asset path. A Ref picks its loading route from its path
 * prefix ("internal", "async_internal" or "external"). It runs its Listener callbacks at Begin and
 * End, and the coroutines on this MonoBehaviour fill in the asset and fire End. Callers take a Ref
 * from GetRef, register listeners, call BeginLoad, then use GetAsset to count a use and Release to
 * drop it. assetConfig must be set before any "external" Ref is created or checked, because both
 * index its dic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace mivitia.VeldeTor{

    /// <summary>
    /// 管理资源, 直接使用RgAsset.ref引用, 使用UnloadUnusedAssets方法卸载.
    /// </summary>
    public class RgAsset : MonoBehaviour {

        /// <summary>
        /// 初始的步骤. 在刚进入场景后的步骤.
        /// </summary>
        public enum AssetInitStep
        {
            /// <summary>
            /// InitMainAsset moves through these values in declaration order. Each async stage's
            /// completion callback sets the next value.
            /// </summary>
            Undefined,
            UpdateComplete,
            AssetInitComplete,
        }
        
        /// <summary>
        /// Set by the first Awake. Any later RgAsset component destroys itself and leaves this
        /// unchanged.
        /// </summary>
        public static RgAsset instance;
        public AssetConfig assetConfig;
        private Transform mTf;
        private GameObject mGo;
        /// <summary>
        /// Keyed by the full prefixed path, with one Ref per path. GetRef adds entries, and
        /// Ref.Release removes them when either auto-dispose flag is set.
        /// </summary>
        private Dictionary<string, Ref> mDic = new Dictionary<string, Ref>();
        public Dictionary<string, Ref> dic { get { return mDic; } }


        private UMain mUMain;
        private UAsset mUAsset;
        
        ///---------以下一系列的值用来校验 app通过缓存是否修复成功
        public string valueMD5DB = string.Empty;
        /// <summary>
        /// RepairDB compares each of these with the hash of the matching file in the persistent DB
        /// folder. All four checks are skipped while valueMD5DB is empty, so the other three only
        /// take part once it is set.
        /// </summary>
        public string valueMD5DBUnit = string.Empty;
        public string valueMD5DBSkill = string.Empty;
        public string valueMD5DBRes = string.Empty;
        
        /// <summary>
        /// Static progress values. This file only writes them in Awake, which resets them to total
        /// 1, current 0 and both flags false.
        /// </summary>
        public static float dbTotal = 1f;
        public static float dbCurrent = 0f;
        public static bool dbLoadComplete = false;
        public static bool dbLoadOver = false;
        /// <summary>
        /// Drives the InitMainAsset state machine. It is never reset, so the stages run once per
        /// component.
        /// </summary>
        private AssetInitStep mAssetInitStep = AssetInitStep.Undefined;
        private WWW mWWW = null;
        /// <summary>
        /// Holds the bundle from the last successful LoadScene that had a callback, until
        /// ReleaseSceneAssetBundle unloads it.
        /// </summary>
        private AssetBundle mSceneAssetBundle;

        void Awake()
        {
            // A duplicate destroys only this component, not its GameObject. It returns before the
            // static progress fields are touched, so the live instance's progress is kept.
            if(instance != null) {
                UtilG.LogWarning("已经存在一个RgAsset!");
                Destroy(this);
                return;
            }        
            instance = this;
            mTf = transform;
            mGo = gameObject;

            dbTotal = 1f;
            dbCurrent = 0f;
            dbLoadComplete = false;
            dbLoadOver = false;
        }

        /// <summary>
        /// Returns the RgAsset already on the scene's component, or adds one to its GameObject.
        /// Adding one runs Awake at once, which registers it as instance.
        /// </summary>
        public static RgAsset Init(VeldeTor _scene) {            
            var tRgAsset = _scene.GetComponent<RgAsset>();
            if (tRgAsset == null) {
                tRgAsset = _scene.go.AddComponent<RgAsset>();
            }
            return tRgAsset;
        }
                
        /// <summary>
        /// Caches the UI references that CheckNetAfter and InitMainAsset use later, so this must
        /// run before them. The chain is: base assets loaded, progress reset to 0, network UI added
        /// if missing, reconnection (with 3 passed through), network check, then CheckNetAfter.
        /// </summary>
        public void InitBaseAsset() {
            mUMain = UI.instance.uMain;
            mUAsset = mUMain.uAsset;
            AssetLoad.inst().LoadBaseAsset(() =>
            {
                mUMain.uAsset.UpdateProgress(0);
                if (mUMain.uNetwork == null) {
                    mUMain.AddNetwork();
                }
                mUMain.uNetwork.NetworkReconnection(() =>
                {
                    RgNetwork.instance.CheckNetwork(CheckNetAfter);
                },3);
            });
        }
        
        /// <summary>
        /// Final step of the InitBaseAsset chain. It hides the asset-loading UI and starts the
        /// logic UI.
        /// </summary>
        private void CheckNetAfter() {
            mUMain.uAsset.SetShow(false);
            mUMain.InitLogicUI();
        }

        /// <summary>
        /// Performs no check of its own. It invokes the callback at once, and a null callback is
        /// ignored.
        /// </summary>
        public void CheckAppUpdate(MDele.MCallback _callback) {
            if (_callback != null) {
                _callback();
            }
        }

        /// <summary>
        /// A re-entrant state machine: each async stage's callback advances the step and calls this
        /// method again. Trace: the first call at Undefined runs AssetUpdate.Create; its callback
        /// sets UpdateComplete and re-enters, which runs LoadOtherAsset; that callback sets
        /// AssetInitComplete and re-enters, which runs ProcessData. A call made after completion
        /// goes straight to ProcessData.
        /// </summary>
        public void InitMainAsset() {
            UtilG.Log("RgAsset InitMainAsset mAssetInitStep = " + mAssetInitStep);
            switch (mAssetInitStep) {
                case AssetInitStep.Undefined: {
                    AssetUpdate.Create(this, () => {
                        mAssetInitStep = AssetInitStep.UpdateComplete;
                        InitMainAsset();
                    });
                    break;
                }
                case AssetInitStep.UpdateComplete: {
                    AssetLoad.inst().LoadOtherAsset(() =>
                    {
                        mAssetInitStep = AssetInitStep.AssetInitComplete;
                        InitMainAsset();
                    });
                    break;
                }
                case AssetInitStep.AssetInitComplete: {
                    mUMain.uAccount.ProcessData();
                    break;
                }
            }
        }

        /// <summary>
        /// Unload(false) frees the bundle's data but keeps any objects already loaded from it
        /// alive.
        /// </summary>
        public void ReleaseSceneAssetBundle() {
            if (mSceneAssetBundle != null) {
                mSceneAssetBundle.Unload(false);
            }
        }


        public void LoadScene(AssetConfig.Item _item, MDele.MCallback _callback) {
            StartCoroutine(StartLoadScene(_item, _callback));
        }

        /// <summary>
        /// Downloads the scene bundle, or reads it from the cache, by the item's path and version.
        /// tCached is only logged. On error only a warning is written and the callback is not
        /// invoked. On success the bundle is kept only when a callback is given. The WWW is
        /// disposed in every case, after the bundle is taken.
        /// </summary>
        private IEnumerator StartLoadScene(AssetConfig.Item _item, MDele.MCallback _callback) {
            var tPath = Cf.URL_RES_BASE + _item.p;
            var tCached = Caching.IsVersionCached(tPath, _item.v);
            UtilG.Log("场景是否缓存  cached = " + tCached + ", tPath = " + tPath + ", item.v = " + _item.v);
            WWW tWWW = WWW.LoadFromCacheOrDownload(Cf.URL_RES_BASE + _item.p, _item.v);
            yield return tWWW;
            if (!string.IsNullOrEmpty(tWWW.error)) {
                UtilG.LogWarning("场景加载失败... error = " + tWWW.error + ", path = " + _item.p);
            } else {
                if (_callback != null) {
                    mSceneAssetBundle = null;
                    mSceneAssetBundle = tWWW.assetBundle;
                    _callback();
                }
            }
            tWWW.Dispose();
            tWWW = null;
        }




        /// <summary>
        /// A PlayerPrefs value of 2 means the full package has already been handled, and
        /// Cf.needUseFirst false skips the step too. Both are set before the download begins, so
        /// any later call returns at once through the callback, even while this download is still
        /// running.
        /// </summary>
        public void LoadFullRes(MDele.MCallback _callback ) {
            UtilG.Log("Cf.needUseFirst = " + Cf.needUseFirst + ", PlayerPrefs.GetInt(AssetUpdate.PLAYERPREF_FIRST, 0) = " + PlayerPrefs.GetInt("FISRT_OPEN", 0));
            if (Cf.needUseFirst == false || PlayerPrefs.GetInt("FISRT_OPEN", 0) == 2) {
                UtilG.Log("LoadFullRes 资源包已经是完整版了...");
                if (_callback != null) {
                    _callback();
                }
                return;
            }
            PlayerPrefs.SetInt("FISRT_OPEN", 2);
            Cf.needUseFirst = false;

            UtilG.Log("开始下载完整包");
            // The flow is: hide the guide and home UI and the scene camera, then show the prompt.
            // On confirm it shows the downloading UI and runs AssetUpdate. On the completion
            // dialog it restores the UI, removes the download and boot UI, invokes the callback
            // and only then starts the background download.
            var tUMain = UI.instance.uMain;
            tUMain.InitAssetUI();
            SetShowWhenLoadFullRes(false);
            tUMain.uAsset.ShowGoToFullRes(() =>  {
                tUMain.uAsset.ShowDownloading();                    
                AssetUpdate.Create(instance, () => {
                    UtilG.Log("CharHeadClick 资源加载完毕.");
                    tUMain.uAsset.ShowDownloadCompleted(() =>  {
                        SetShowWhenLoadFullRes(true);
                        Cf.needUseFirst = false;
                        if (tUMain.uAsset != null) {
                            tUMain.uAsset.RemoveDownload();
                        }
                        
                        tUMain.RemoveUBootBg();
                        if (_callback != null) {
                            _callback();
                        }
                        if (AssetUpdate.inst != null) {
                            AssetUpdate.inst.StartBackgroundDownload();
                        }             
                    });
                });
            });
        }

        /// <summary>
        /// Toggles whichever guide and home panels exist, skipping null ones, together with the
        /// scene camera. Cam.instance is used without a null check.
        /// </summary>
        private void SetShowWhenLoadFullRes(bool _show) {
            var tUMain = UI.instance.uMain;
            if (tUMain.uGuide != null) {
                tUMain.uGuide.active = _show;
            }
            if (tUMain.uWinGuide != null) {
                tUMain.uWinGuide.active = _show;
            }
            if (tUMain.uHomeMenu != null) {
                tUMain.uHomeMenu.active = _show;
            }
            if (tUMain.uHomeInfo != null) {
                tUMain.uHomeInfo.active = _show;
            }
            if (tUMain.uHomeInfo != null) {
                tUMain.uHomeInfo.active = _show;
            }
            Cam.instance.cameraScene.enabled = _show;
        }








        /// <summary>
        /// 重新下载修复被损坏的DB .
        /// </summary>
        public void RepairDB(MDele.MCallback _callback) {

            // Collects the bundle names of the DB files whose hash no longer matches. The names
            // use '&' where the path has '/', and RepaireDBInternal turns them back into file
            // paths.
            var tBreakenList = new List<string>();
            var tResultMD5 = UtilHash.GetFileHash(Cf.APP_PERSIST + "/RgAssets/" + Cf.GetPlatFlag() + "/DB/DB.bytes");
            if (!string.IsNullOrEmpty(RgAsset.instance.valueMD5DB) && tResultMD5 != RgAsset.instance.valueMD5DB) {
                tBreakenList.Add("DB&DB.unity3d");
                if (System.IO.File.Exists(tResultMD5)) {
                    System.IO.File.Delete(tResultMD5);
                }
                Debug.Log("tResultMD00005 = " + tResultMD5 + ", RgAsset.instance.valueMD5DB = " + RgAsset.instance.valueMD5DB);
            }
            var tResultMD5_Unit = UtilHash.GetFileHash(Cf.APP_PERSIST + "/RgAssets/" + Cf.GetPlatFlag() + "/DB/DB_Unit.bytes");
            if (!string.IsNullOrEmpty(RgAsset.instance.valueMD5DB) && tResultMD5_Unit != RgAsset.instance.valueMD5DBUnit) {
                 tBreakenList.Add("DB&DB_Unit.unity3d");
                if (System.IO.File.Exists(tResultMD5_Unit)) {
                    System.IO.File.Delete(tResultMD5_Unit);
                }
            }
            var tResultMD5_Skill = UtilHash.GetFileHash(Cf.APP_PERSIST + "/RgAssets/" + Cf.GetPlatFlag() + "/DB/DB_Skill.bytes");
            if (!string.IsNullOrEmpty(RgAsset.instance.valueMD5DB) && tResultMD5_Skill != RgAsset.instance.valueMD5DBSkill) {
                 tBreakenList.Add("DB&DB_Skill.unity3d");
                if (System.IO.File.Exists(tResultMD5_Skill)) {
                    System.IO.File.Delete(tResultMD5_Skill);
                }
            }
            var tResultMD5_Res = UtilHash.GetFileHash(Cf.APP_PERSIST + "/RgAssets/" + Cf.GetPlatFlag() + "/DB/DB_Res.bytes");
            if (!string.IsNullOrEmpty(RgAsset.instance.valueMD5DB) && tResultMD5_Res != RgAsset.instance.valueMD5DBRes) {
                 tBreakenList.Add("DB&DB_Res.unity3d");
                if (System.IO.File.Exists(tResultMD5_Res)) {
                    System.IO.File.Delete(tResultMD5_Res);
                }
            } 
            // When anything is broken, an alert is shown and the repair starts only after the user
            // confirms. Otherwise the callback runs at once.
            if (tBreakenList.Count > 0){
                UWinTool.ShowSubmitAlert(UI.instance.uMain, "文件损坏, 请修复~ tBreakenList.count = " + tBreakenList.Count, 201, () => {
                    var tRepairedList = new List<AssetConfig.Item>();
                    // Reads the DB list from AssetUpdate.inst.assetConfig, not from this
                    // component's assetConfig.
                    var tDBResList = AssetUpdate.inst.assetConfig.dic[AssetConfig.RES_DB];
                    // Maps each broken name to the first item in the DB list with that n. A name
                    // with no match is dropped silently, so the repair list can be shorter than
                    // tBreakenList.
                    for (int i = 0; i < tBreakenList.Count; i++) {
                        for (int j = 0; j < tDBResList.Count; j++) {
                            var tItem = tDBResList[j];
                            if (tBreakenList[i] == tItem.n) {
                                tRepairedList.Add(tItem);
                                break;
                            }
                        }
                    }
                    StartCoroutine(RepaireDBInternal(tRepairedList, _callback));
                }, null, 1, false, true);
            }  else {
                if (_callback != null) {
                    _callback();
                }
            }
            
        }

        
        private IEnumerator RepaireDBInternal(List<AssetConfig.Item> _itemList, MDele.MCallback _callback) {
            for (int i = 0; i < _itemList.Count; i++) {
                var tItem = _itemList[i];
                var tClientPath = Cf.clientAssetDirPath + tItem.p;
                if (tClientPath.EndsWith(".unity3d") && Caching.IsVersionCached(tClientPath, tItem.v)) {
                    var tClearWWW = WWW.LoadFromCacheOrDownload(tClientPath, tItem.v, uint.MaxValue);
                    yield return tClearWWW;
                    tClearWWW.Dispose();
                    tClearWWW = null;
                }
                if (System.IO.File.Exists(tClientPath)) {
                    System.IO.File.Delete(tClientPath);
                }

                WWW tWWW = new WWW(Cf.URL_RES_BASE + tItem.p);
                Debug.Log("url = " + tWWW.url);
                yield return tWWW;
                if (!string.IsNullOrEmpty(tWWW.error)) {
                    UtilG.LogWarning("读取资源异常 tWWW.error = " + tWWW.error + ", tWWW.url = " + tWWW.url);
                } else {
                    // Turns a bundle name into a relative file path. For example,
                    // "DB&DB_Unit.unity3d" becomes "DB&DB_Unit.bytes" and then "DB/DB_Unit.bytes"
                    // under Cf.clientAssetDirPath.
                    var tItemPath = tItem.n.Replace(".unity3d", ".bytes");
                    tItemPath = tItemPath.Replace('&', '/');
                    var tToPath = Cf.clientAssetDirPath + tItemPath;
                    System.IO.FileInfo tFileInfo = new System.IO.FileInfo(tToPath);
                    if (!System.IO.Directory.Exists(tFileInfo.DirectoryName)) {
                        System.IO.Directory.CreateDirectory(tFileInfo.DirectoryName);
                    }

                    AssetBundle tAssetBundle = tWWW.assetBundle; //资源加载完毕.
                    // Takes the first object in the bundle and expects it to be a TextAsset. Its
                    // raw bytes become the DB file.
                    TextAsset tTextAsset = tAssetBundle.LoadAll()[0] as TextAsset;




                    byte[] tBytes = tTextAsset.bytes;
                    System.IO.File.WriteAllBytes(tToPath, tBytes);


                    if (tAssetBundle != null) {
                        // Unload(true) also destroys the TextAsset. This is done only after its
                        // bytes have been written to disk.
                        tAssetBundle.Unload(true);
                    }
                    // The new file's hash is only logged. It is not compared with the stored
                    // values here.
                    var tResultMD5 = UtilHash.GetFileHash(tToPath);
                    Debug.Log("tResultMD5 = " + tResultMD5);
                }
                tWWW.Dispose();
            }
            Debug.Log("数据库修复完毕...._itemList.Count = " + _itemList.Count);
            if (_callback != null) {
                _callback();
            }
        }

        /// <summary>
        /// Gets the reference with the specified name. If ref isn't exist, this function will create a new ref.
        /// </summary>
        /// <returns>The reference.</returns>
        /// <param name="path">Name.</param>
        /// <param name="_type">Type.</param>
        public Ref GetRef(string _path, System.Type _type, AssetType _group) {
            // The counter is not touched here; GetAsset increments it. Example: two calls with the
            // same path and typeof(GameObject) return the same Ref. A later call with that path
            // and typeof(Texture2D) logs an error and returns null, so callers must handle null.
            Ref tRef = null;
            if (mDic.ContainsKey(_path)) {
                var tR = mDic[_path];
                if (tR.type == _type) {
                    tRef = tR;
                } else {
                    UtilG.LogError("警告:::::同路径资源使用出现混乱. 请复制出一份.  _path = " + _path + ", _type =" + _type + ", srcType = " + tR.type);
                }
            } else {
                tRef = Ref.Create(this, _path, _type, _group);
                mDic.Add(_path, tRef);
            }
            return tRef;
        }
        
        /// <summary>
        /// 检测所有的ref.counter是否为0 如果为0则卸载.
        /// </summary>
        public void UnloadUnusedAssets() {
            // Collects the refs before releasing them, because Release can remove entries from
            // mDic, and changing a Dictionary while enumerating it throws. Since Release clamps
            // the counter at zero, a zero-count Ref still goes through disposal. A Ref with both
            // auto flags false stays in mDic.
            var tLis = new List<Ref>();
            foreach (var kvp in mDic) {
                if (kvp.Value.counter <= 0) {
                    tLis.Add(kvp.Value);
                }
            }
            for (int i = 0, len = tLis.Count; i < len; i++) {
                tLis[i].Release();
            }
        }

        /// <summary>
        /// 开始用协程的方式加载 /resources下的资源.
        /// </summary>
        /// <param name="_ref">Ref.</param>
        /// <param name="_path">Path.</param>
        private void StartLoadResourcesAsync(Ref _ref, AssetConfig.Item _info) {
            StartCoroutine(LoadResourcesAsync(_ref, _info));
        }

        /// <summary>
        /// Marking Progress makes BeginLoad do nothing while the request runs. On completion the
        /// End listeners fire, including any added during loading, and then every listener is
        /// cleared.
        /// </summary>
        private IEnumerator LoadResourcesAsync(Ref _ref, AssetConfig.Item _info) {
            _ref.loadStep = LoadStep.Progress;
            var tRef = Resources.LoadAsync(_info.p, _ref.type);
            yield return tRef;
            _ref.asset = tRef.asset;
            tRef = null;
            _ref.loadStep = LoadStep.End;
            _ref.ProcessListener(ListenerType.End);
            _ref.ClearAllListener();
        }

        /// <summary>
        /// 开始用协程加载第三方assetBundle.
        /// </summary>
        /// <param name="tRef">T reference.</param>
        /// <param name="_path">Path.</param>
        public void StartLoadCacheDownload(Ref _ref, AssetConfig.Item _assetInfo) {
            StartCoroutine(LoadCacheDownload(_ref, _assetInfo));
        }

        /// <summary>
        /// Derives the name of the asset inside the bundle from the item name. For example,
        /// "ui&amp;main.unity3d" becomes "ui&amp;main" and then "main".
        /// </summary>
        private IEnumerator LoadCacheDownload(Ref _ref, AssetConfig.Item _assetInfo) {
            _ref.loadStep = LoadStep.Progress;
            var _path = Cf.URL_RES_BASE + _assetInfo.p;
            var _version = _assetInfo.v;
            var _name = _assetInfo.n.Replace(".unity3d", string.Empty);
            _name = _name.Substring(_name.LastIndexOf('&') + 1);
            var tWWW = WWW.LoadFromCacheOrDownload(_path, _version);
            tWWW.threadPriority = ThreadPriority.Low;
            yield return tWWW;
            // On error, asset stays null but the step still becomes End and the End listeners
            // still fire, so listeners must expect a null asset.
            if (!string.IsNullOrEmpty(tWWW.error)) {
                UtilG.Log("twww.urlerror = " + tWWW.url + ", tWWW.error = " + tWWW.error + ", _name = " + _name);
                tWWW.Dispose();
                tWWW = null;
            } else {
                var tAssetBundle = tWWW.assetBundle;
                var tAssetName = (_name.Substring(_name.LastIndexOf('&') + 1));
                _ref.asset = tAssetBundle.Load(tAssetName, _ref.type);
                // Unload(false) frees the bundle but keeps the loaded asset, which the Ref now
                // holds.
                tAssetBundle.Unload(false);
                tAssetBundle = null;
                tWWW.Dispose();
                tWWW = null;
            }
            _ref.loadStep = LoadStep.End;
            // Listeners are not cleared here. ProcessListener still removes the End listeners it
            // runs, so only Progress listeners remain.
            _ref.ProcessListener(ListenerType.End);
        }

        /// <summary>
        /// 检测当前请求的包 文件夹下是否存在对应资源 
        /// </summary>
        /// <returns>The exist.</returns>
        /// <param name="_path">Path.</param>
        /// <param name="_group">Group.</param>
        /// <param name="_type">Type.</param>
        public bool ChkExist(string _path, AssetType _group, System.Type _type) {
            // Empty path: false. Any prefix other than "external": true. An "external" path is
            // true only when its group's package list holds an item named like the sub-path, with
            // '/' replaced by '&' and ".unity3d" appended; for example "externalui/main" matches
            // "ui&main.unity3d". This is the same lookup Ref.Init does, so true means Init will
            // find the item info.
            var tRes = false;
            if (string.IsNullOrEmpty(_path)) {
                tRes = false;
            } else if (_path.StartsWith("external")) {
                var tSubPath = _path.Substring("external".Length);
                var tBasePackage = string.Empty;

                //由于特别多文件都是从相同 组中加载..所以没有写到 AssetType中, 而是让用户自己传入
                switch (_group) {
                    case AssetType.UIAtlas:
                        tBasePackage = AssetConfig.RES_UIATLAS;
                        break;
                    case AssetType.SceneTex:
                        tBasePackage = AssetConfig.RES_SCENE;
                        break;
                    case AssetType.Sound:
                        tBasePackage = AssetConfig.RES_SOUND;
                        break;
                    case AssetType.UITexture:
                        tBasePackage = AssetConfig.RES_UITEXTURE;
                        break;
                    case AssetType.ModelGo:
                        tBasePackage = AssetConfig.RES_MODEL;
                        break;
                    case AssetType.ModelTex:
                        tBasePackage = AssetConfig.RES_MODEL;
                        break;
                    case AssetType.ModelAnim:
                        tBasePackage = AssetConfig.RES_MODEL;
                        break;
                }                
                var tBaseList = assetConfig.dic[tBasePackage];
                tSubPath = tSubPath.Replace('/', '&') + ".unity3d";
                for (int i = 0, len = tBaseList.Count; i < len; i++) {
                    var tBaseItem = tBaseList[i];
                    if (tSubPath.Equals(tBaseItem.n)) {
                        tRes = true;
                        break;
                    }
                }
            } else {
                tRes = true;
            }
            return tRes;
        }

        /// <summary>
        /// One asset's load state, its listeners and its use count. Instances are shared through
        /// RgAsset's dictionary, keyed by path.
        /// </summary>
        public class Ref {
            private RgAsset mRgAsset;
            /// <summary>
            /// 引用计数
            /// </summary>
            private int mCounter;
            private string mPath = string.Empty;
            private System.Type mType;
            private Object mAsset;            
            private FunctionKindFlag mFunctionKindFlag = FunctionKindFlag.Undefined;
            public ResourceRequest resRequest;
            /// <summary>
            /// Both flags default to true. If either is set, Release takes the Ref out of the
            /// dictionary. autoRgDispose also unloads certain asset types through Resources, while
            /// autoSysDispose only drops the asset reference.
            /// </summary>
            private bool mAutoRgDispose = true;
            private bool mAutoSysDispose = true;
            /// <summary>
            /// 内部加载方式.
            /// </summary>
            private Format mFormat;            
            /// <summary>
            /// 加载进度回调.
            /// </summary>
            private List<Listener> mListenerList = new List<Listener>();
            /// <summary>
            /// 加载步骤.
            /// </summary>
            private LoadStep mLoadStep = LoadStep.Begin;
            /// <summary>
            /// 引用的资源的信息.
            /// </summary>
            private AssetConfig.Item mInfo;
            /// <summary>
            /// 所在的组.
            /// </summary>
            private AssetType mGroup;
            /// <summary>
            /// 传入tRef 的参数列表, 在 Refx 中会给最后一个参数 赋值 tRef 值.
            /// </summary>
            public object[] param;          

            /// <summary>
            /// The private constructor forces use of Create, which fills the fields and runs Init.
            /// </summary>
            private Ref() {
            }

            public int counter { get { return mCounter; } }
            public string path { get { return mPath; } }
            public System.Type type { get { return mType; } }
            public Object asset { get { return mAsset; } set { mAsset = value; } }
            public bool autoRgDispose { get { return mAutoRgDispose; } set { mAutoRgDispose = value; } }
            public bool autoSysDispose { get { return mAutoSysDispose; } set { mAutoSysDispose = value; } }
            public FunctionKindFlag functionKindFlag { get { return mFunctionKindFlag; } set { mFunctionKindFlag = value; } }
            public LoadStep loadStep { get { return mLoadStep; } set { mLoadStep = value;} }

            /// <summary>
            /// 创建一个ref.
            /// </summary>
            /// <returns>The create.</returns>
            /// <param name="_RgAsset">R gos.</param>
            /// <param name="_path">Name.</param>
            /// <param name="_type">Type.</param>
            public static Ref Create(RgAsset _rgAsset, string _path, System.Type _type, AssetType _group) {
                Ref tRef = new Ref();
                tRef.mRgAsset = _rgAsset;
                tRef.mPath = _path;
                tRef.mType = _type;
                tRef.mGroup = _group;
                tRef.Init();
                return tRef;
            }

            /// <summary>
            /// Init this instance.
            /// </summary>
            private void Init() {
                // The path prefix chooses the format. For example, "internalUI/Icon" loads
                // "UI/Icon" synchronously through Resources, and "async_internalUI/Icon" loads it
                // asynchronously. A path with none of the three prefixes leaves mFormat at its
                // default, Undefined, so BeginLoad does nothing. Init never selects
                // Resource_Other_Async.
                if (!string.IsNullOrEmpty(mPath) && mPath.StartsWith("internal")) {
                    mFormat = Format.Resource;
                    mInfo = new AssetConfig.Item();
                    mInfo.p = mPath.Substring("internal".Length);
                } else if (!string.IsNullOrEmpty(mPath) && mPath.StartsWith("async_internal")) {
                    mFormat = Format.Resource_Async;
                    mInfo = new AssetConfig.Item();
                    mInfo.p = mPath.Substring("async_internal".Length);
                } else if (!string.IsNullOrEmpty(mPath) && mPath.StartsWith("external")) {
                    mFormat = Format.WWW_AssetBundle;
                    var tSubPath = mPath.Substring("external".Length);
                    var tBasePackage = string.Empty;

                    switch (mGroup) {
                        case AssetType.UIAtlas:
                            tBasePackage = AssetConfig.RES_UIATLAS;
                            break;
                        case AssetType.UITexture:
                            tBasePackage = AssetConfig.RES_UITEXTURE;
                            break;
                        case AssetType.ModelGo:
                            tBasePackage = AssetConfig.RES_MODEL;
                            break;
                        case AssetType.ModelTex:
                            tBasePackage = AssetConfig.RES_MODEL;
                            break;
                        case AssetType.ModelAnim:
                            tBasePackage = AssetConfig.RES_MODEL;
                            break;
                        case AssetType.SceneTex:
                            tBasePackage = AssetConfig.RES_SCENE;
                            break;
                        case AssetType.Sound:
                            tBasePackage = AssetConfig.RES_SOUND;
                            break;
                    }
                    // Uses the same group-to-package mapping as ChkExist. If no item matches,
                    // mInfo stays null and only the warning below is written.
                    var tBaseList = mRgAsset.assetConfig.dic[tBasePackage];
                    tSubPath = tSubPath.Replace('/', '&') + ".unity3d";
                    for (int i = 0, len = tBaseList.Count; i < len; i++) {
                        var tBaseItem = tBaseList[i];
                        if (tSubPath.Equals(tBaseItem.n)) {
                            mInfo = tBaseItem;
                            break;
                        }
                    }
                }
                if (mInfo == null) {
                    UtilG.LogWarning("Init 未找到资源信息, mPath = " + mPath + ", type = " + type);
                }
            }

            /// <summary>
            /// 开始读取.
            /// </summary>
            public void BeginLoad() {
                // Can be called repeatedly. At Begin it starts the load; at End it replays End to
                // listeners registered after completion. Progress has no branch, or an empty one,
                // so a call during loading starts no second load. The Resource case loads
                // synchronously, so Begin and End fire within this one call.
                switch (mFormat) {
                    case Format.Resource: {
                        if (mLoadStep == LoadStep.Begin) {
                            ProcessListener(ListenerType.Begin);
                            mAsset = Resources.Load(mInfo.p, type);
                            mLoadStep = LoadStep.End;
                            ProcessListener(ListenerType.End);
                            ClearAllListener();
                        } else if (mLoadStep == LoadStep.End) {
                            ProcessListener(ListenerType.End);
                            ClearAllListener();
                        }
                        break;
                    }
                    case Format.Resource_Async: {
                        if (mLoadStep == LoadStep.Begin) {
                            ProcessListener(ListenerType.Begin);
                            mRgAsset.StartLoadResourcesAsync(this, mInfo);
                        } else if (mLoadStep == LoadStep.End) {
                            ProcessListener(ListenerType.End);
                            ClearAllListener();
                        }
                        break;
                    }
                    case Format.WWW_AssetBundle: {
                        if (mLoadStep == LoadStep.Begin) {
                            ProcessListener(ListenerType.Begin);
                            mRgAsset.StartLoadCacheDownload(this, mInfo);
                        } else if (mLoadStep == LoadStep.Progress) {

                        } else if (mLoadStep == LoadStep.End) {
                            ProcessListener(ListenerType.End);
                        }
                        break;
                    }
                    case Format.Resource_Other_Async: {
                        if (mLoadStep == LoadStep.Begin) {
                            ProcessListener(ListenerType.Begin);
                            mAsset = Resources.LoadAssetAtPath(mInfo.p, type);
                            mLoadStep = LoadStep.End;
                            ProcessListener(ListenerType.End);
                            ClearAllListener();
                        } else if (mLoadStep == LoadStep.End) {
                            ProcessListener(ListenerType.End);
                            ClearAllListener();
                        }
                        break;
                    }
                }
            }

            /// <summary>
            /// 注册在加载一种情况下的回调. 如注册加载完成后的回调.
            /// </summary>
            /// <param name="_type">Type.</param>
            /// <param name="value">Value.</param>
            public void RegisterListener(ListenerType _type, MDele.MCallbackRef _callback) {
                // A listener with the same type and an equal delegate is ignored. Delegate
                // equality compares both the target and the method.
                var tMRes = false;
                foreach (var item in mListenerList) {
                    if (item.Compare(_type, _callback)) {
                        tMRes = true;
                        break;
                    }
                }
                if (!tMRes) {
                    var tLis = Listener.Create(this, _type, _callback);
                    mListenerList.Add(tLis);
                }
            }

            /// <summary>
            /// Clears all listenser.
            /// </summary>
            public void ClearAllListener() {
                mListenerList.Clear();
            }

            /// <summary>
            /// 执行一种情况下的回调. 如(加载完成) -> _ref.loadStep = LoadStep.End; _ref.ProcessListener(ListenerType.End);
            /// </summary>
            /// <param name="_type">Type.</param>
            public void ProcessListener(ListenerType _type) {
                // Matching listeners are copied first, so the list can change during dispatch.
                // Begin and End listeners are one-shot and are removed before they run, while
                // Progress listeners stay. Example: with two End listeners and one Progress
                // listener, ProcessListener(End) calls both End listeners and leaves only the
                // Progress one.
                var tList = new List<Listener>();
                for (int i = 0, len = mListenerList.Count; i < len; i++) {
                    var tItem = mListenerList[i];
                    if (tItem.lisType == _type) {
                        tList.Add(tItem);
                    }
                }
                foreach (var item in tList) {
                    if (item.lisType != ListenerType.Progress) {
                        mListenerList.Remove(item);
                    }
                    item.Process();
                }
            }

            /// <summary>
            /// 增加这个Res的计数. +1       
            /// </summary>
            public void Add() {
                mCounter++;
            }

            /// <summary>
            /// 释放引用. -1
            /// </summary>
            public void Release() {
                // The decrement is clamped at zero, so releasing at zero still runs the disposal.
                // Example: counter 3 becomes 2 and nothing else happens; counter 1 becomes 0 and
                // the asset is disposed according to the flags.
                mCounter = Mathf.Max(0, --mCounter);
                if (mCounter <= 0) {
                    // Once the Ref is removed, a later GetRef for the same path builds a new Ref
                    // and loads the asset again.
                    if ((mAutoRgDispose || mAutoSysDispose) && mRgAsset.mDic.ContainsKey(mPath)) {
                        mRgAsset.mDic.Remove(mPath);
                    }
                    if (mAutoRgDispose) {

                        // These types are unloaded directly. A GameObject cannot be unloaded this
                        // way, so for an atlas prefab only its texture is unloaded.
                        if ((mType == typeof(Texture) || mType == typeof(Texture2D)) || (mType == typeof(AudioClip)) || (mType == typeof(AnimationClip)) || (mType == typeof(RuntimeAnimatorController))) {
                            Resources.UnloadAsset(mAsset);               
                        } else if (mType == typeof(GameObject)) {
                            var tGo = (mAsset as GameObject);
                            if (tGo != null) {
                                var tAtlas = tGo.GetComponent<UIAtlas>();
                                if (tAtlas != null) {
                                    var tTex = tAtlas.texture;
                                    if (tTex != null) {
                                        Resources.UnloadAsset(tTex as Object);
                                    }
                                }
                                
                            }
                        }
                        mAsset = null;
                    }
                    if (mAutoSysDispose) {
                        mAsset = null;
                    }
                }
            }

            /// <summary>
            /// Gets the asset.
            /// </summary>
            /// <returns>The asset.</returns>
            /// <param name="_refAdd">If set to <c>true</c> ref add.</param>
            public Object GetAsset(bool _addRef = true) {
                // Each default call counts one use, which must be matched by a Release. Pass false
                // to read without counting. The result is null until loading has set the asset.
                if (_addRef) {
                    Add();   
                }
                return mAsset;
            }

            /// <summary>
            /// 尝试设置Asset为null 当counter等于0时.
            /// </summary>
            public void TrySetAssetNull() {
                // Drops the asset reference only while the Ref is unused. Unlike Release, it
                // leaves the dictionary and Resources alone.
                if (mCounter <= 0) {
                    mAsset = null;
                }
            }
        }

        /// <summary>
        /// 加载进度回调.
        /// </summary>
        public class Listener {
            /// <summary>
            /// The owning Ref, which is passed back to the callback when it runs.
            /// </summary>
            private Ref mMRes;
            private MDele.MCallbackRef mCallback;
            public ListenerType lisType = ListenerType.End;            
            public Listener() { }

            public static Listener Create(Ref _res, ListenerType _type, MDele.MCallbackRef _callback) {
                return new Listener() { mMRes = _res, lisType = _type, mCallback = _callback };
            }

            /// <summary>
            /// Compare the specified _type and _callback.
            /// </summary>
            /// <param name="_type">Type.</param>
            /// <param name="_callback">Callback.</param>
            public bool Compare(ListenerType _type, MDele.MCallbackRef _callback) {
                return _type == lisType && _callback == mCallback;
            }

            /// <summary>
            /// A null callback is skipped without error.
            /// </summary>
            public void Process() {
                if (mCallback != null) {
                    mCallback(mMRes);
                }
            }       
        }

        /// <summary>
        /// 预加载的资源.
        /// </summary>
        public class PreLoadAsset {
            public string mPath = string.Empty;
            public System.Type mType;
            public AssetType group;
            public bool mAutoRg;
            public bool mAutoSys;

            /// <summary>
            /// Both auto flags default to false here, whereas a Ref's own flags default to true.
            /// </summary>
            public static PreLoadAsset Create(string _path, System.Type _type, AssetType _group, bool _autoRg = false, bool _autoSys = false) {
                return new PreLoadAsset() { mPath = _path, mType = _type, group = _group, mAutoRg = _autoRg, mAutoSys = _autoSys};
            }
        }
        
        /// <summary>
        /// 内部加载资源的方式.
        /// </summary>
        public enum Format {
            /// <summary>
            /// Ref.Init only ever sets WWW_AssetBundle, Resource or Resource_Async.
            /// </summary>
            Undefined,
            WWW,
            WWW_AssetBundle,
            Resource,
            Resource_Async,
            Resource_Other_Async,
        }

        public enum FunctionKindFlag {
            Undefined,
            ForTaskMap,
        }

        /// <summary>
        /// 加载进度事件类型.
        /// </summary>
        public enum ListenerType {
            /// <summary>
            /// 加载刚开始
            /// </summary>
            Begin,
            /// <summary>
            /// 加载中
            /// </summary>
            Progress,
            /// <summary>
            /// 加载结束
            /// </summary>
            End,
        }

        /// <summary>
        /// Ref starts at Begin. Progress is set by the async coroutines, and End is set once the
        /// asset, or a failed null, is in place.
        /// </summary>
        public enum LoadStep {
            Begin,
            Progress,
            End,
        } 
    }
}
