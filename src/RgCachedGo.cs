/*
 * Keeps a fixed pool of 100 inactive GameObjects under a "CACHED" parent so they can be reused.
 * Get activates and hands out the first free one; Back strips the object's components and
 * children, resets it and marks it free. Init must run before Get or Back, because the array slots
 * are filled only there. When the pool is used up, Get returns a plain new GameObject, and Back
 * destroys any object that is not in the pool.
 */
using UnityEngine;

namespace mivitia.VeldeTor {
    /// <summary>
    /// 缓存GameObject.
    /// </summary>
    public class RgCachedGo {

        public class Cache {
            public GameObject go;
            public Transform tf;
            /// <summary>
            /// True while the slot can be handed out by Get. Reset sets it back to true.
            /// </summary>
            public bool free = true;

            private string mName = string.Empty;
            private Transform mParentTf;

            private Cache() {

            }

            public static Cache Create(Transform _parent, string _name) {
                var tCache = new Cache();
                tCache.mParentTf = _parent;
                tCache.mName = _name;
                tCache.Init();
                return tCache;
            }

            /// <summary>
            /// Reset creates the GameObject the first time, because go is still null then.
            /// </summary>
            private void Init() {
                Reset();
            }

            /// <summary>
            /// 移除所有附加的组件, 然后恢复到init状态.
            /// </summary>
            public void Clear() {
                // DetachChildren unparents the children without destroying them. Every component
                // except the Transform, which cannot be removed, is destroyed immediately, and the
                // slot is then reset and marked free.
                tf.DetachChildren();
                var tC = tf.childCount;
                var tArr = go.GetComponents<Component>();
                var tLen = tArr.Length;
                UtilG.Log("CLEAR tLen = " + (tLen - 1));
                for (int i = 0; i < tLen; i++) {
                    if (tArr[i] is Transform) {
                        continue;
                    } else {
                        UtilG.Log("tList[i] = " + tArr[i]);
                        GameObject.DestroyImmediate(tArr[i]);
                    }
                    
                }
                Reset();
            }

            /// <summary>
            /// 清理缓存, 恢复到init状态. (不会移除附加的组件)
            /// </summary>           
            public void Reset() {
                // Rebuilds the GameObject if it was destroyed elsewhere, since a destroyed object
                // compares equal to null. It then re-parents the object, zeroes its local
                // transform, restores its name and deactivates it.
                if (go == null) {
                    go = new GameObject();
                    tf = go.transform;
                }
                tf.parent = mParentTf;
                tf.localScale = Vector3.one;
                tf.localPosition = Vector3.zero;
                tf.localRotation = Quaternion.identity;
                go.name = mName;
                go.SetActive(false);

                free = true;
            }
        }
        
        /// <summary>
        /// Created lazily on first access. Init still has to be called separately.
        /// </summary>
        private static RgCachedGo mInstance = null;
        public static RgCachedGo instance {
            get {
                if (mInstance == null) {
                    mInstance = new RgCachedGo();
                }
                return mInstance;
            }
        }

        private Transform mParentTf; //放缓存的父对象.
        private const int CACHED_LEN = 100;
        private Cache[] mCachedArr = new Cache[CACHED_LEN];        

        private RgCachedGo() {
            
        }

        /// <summary>
        /// 初始化.(只能调用一次)
        /// </summary>
        public void Init() {
            mParentTf = new GameObject("CACHED").transform;
            mParentTf.parent = UI.instance.tf;
            
            for (int i = 0; i < CACHED_LEN; i++) {
                mCachedArr[i] = Cache.Create(mParentTf, "Cache"+i);
            }
        }

        /// <summary>
        /// 获取一个Cache Go. 记住 用完后一定要调用Back回收缓存对象.
        /// </summary>
        /// <returns>The go.</returns>
        public GameObject Get() {
            // A slot whose GameObject was destroyed elsewhere is rebuilt first; Reset marks it
            // free, so it can be handed out at once.
            for (int i = 0; i < CACHED_LEN; i++) {
                var tCached = mCachedArr[i];
                if (tCached.go == null) {  //防止意外释放GameObject
                    tCached.Reset();
                }
                if (tCached.free) {
                    tCached.free = false;
                    tCached.go.SetActive(true);
                    return tCached.go;
                }
            }
            return new GameObject();
        }

        /// <summary>
        /// 回收缓存对象.
        /// </summary>
        /// <param name="_go">Go.</param>
        public void Back(GameObject _go) {
            // Matches by reference. A pooled object is cleared and returned to the pool,
            // deactivated; any other object is destroyed.
            if (_go == null) {
                return;
            }
            for (int i = 0; i < CACHED_LEN; i++) {
                var tCache = mCachedArr[i];
                if (tCache.go != null && tCache.go == _go) {
                    tCache.Clear();
                    return;
                }
            }
            GameObject.Destroy(_go);
        }
    }
}
