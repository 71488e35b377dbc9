/*
 * Static helpers for Unity scene objects: merging a model's skinned meshes into one renderer,
 * spawning effect prefabs, scaling NGUI-style positions by ancestor scales, viewport tests,
 * bounds, shader swaps and shadow settings. The particle helpers share a pattern: place an object
 * at a local position, put its hierarchy on the "Layer_Scene" layer, then wrap the instance in
 * EParticle to apply an optional lifetime and speed. The asynchronous variants return an empty
 * placeholder at once and parent the loaded instance under it in a load callback, copying the
 * placeholder's layer at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace mivitia.VeldeTor
{
	public static class Util3D
	{
		/**
		 * 静态模型合并
		 **/
        public static void CombineMesh(GameObject _go)
        {
            // The four lists are filled renderer by renderer in the same loop, so materials follow
            // the same order as the submeshes appended to the combine list.
            List<CombineInstance> combineInstanceArrList = new List<CombineInstance>();
            List<Transform> transformList = new List<Transform>();
            List<Material> materialArrList = new List<Material>();
            List<Matrix4x4> bindposeList = new List<Matrix4x4>();

            SkinnedMeshRenderer[] tSubMeshArr = _go.GetComponentsInChildren<SkinnedMeshRenderer>();
            UtilG.Log("tSubMeshArr.Length = " + tSubMeshArr.Length);
            for (int i = 0; i < tSubMeshArr.Length; i++)
            {
                SkinnedMeshRenderer skinnedMeshRenderer = (SkinnedMeshRenderer)tSubMeshArr[i];
                for (int j = 0; j < skinnedMeshRenderer.sharedMesh.subMeshCount; j++)
                {
                    CombineInstance ci;
                    ci = new CombineInstance();

                    // The instance transform is left unset because CombineMeshes below is called
                    // with useMatrices false.
                    ci.mesh = skinnedMeshRenderer.sharedMesh;              //Mesh to be selected
                    ci.subMeshIndex = j;

                    combineInstanceArrList.Add(ci);
                }

                transformList.AddRange(skinnedMeshRenderer.bones);
                bindposeList.AddRange(skinnedMeshRenderer.sharedMesh.bindposes);

                materialArrList.AddRange(skinnedMeshRenderer.sharedMaterials);

                // Destroy is deferred to the end of the frame, so the source children vanish only
                // after the combined renderer has been built below.
                GameObject.Destroy(skinnedMeshRenderer.gameObject);
            }
            SkinnedMeshRenderer mesh = _go.AddComponent<SkinnedMeshRenderer>() as SkinnedMeshRenderer;
            mesh.sharedMesh = new Mesh();
            // mergeSubMeshes false keeps one submesh per CombineInstance so each keeps its own
            // material, and useMatrices false leaves vertices in their source mesh space; e.g.
            // renderers with 2 and 1 submeshes yield a mesh with 3 submeshes.
            mesh.sharedMesh.CombineMeshes(combineInstanceArrList.ToArray(), false, false);
            // The mesh is built before bind poses and bones are assigned, since setting bindposes
            // on the mesh needs the mesh to exist.
            mesh.sharedMesh.bindposes = bindposeList.ToArray();
            mesh.bones = transformList.ToArray();
            mesh.sharedMaterials = materialArrList.ToArray();
        }


        /**
         * 播放特效
         **/
		public static GameObject PlayEffect(RgContainer _parent, string _fullPath, Vector3 _pos)
        {
			// The position is applied as-is in the container's local space and scale is reset to
			// one.
			GameObject go = GameObject.Instantiate( Resources.Load( _fullPath, typeof(GameObject) ) ) as GameObject;
			go.transform.parent = _parent.tf;
			go.transform.localPosition = _pos;
			go.transform.localScale = Vector3.one;
			
			UtilG.SetTreeLayer( go.transform, "Layer_Scene" );
			
			return go;
		}
		
		public static GameObject PlayEffect( string _fullPath, Vector3 _pos )
        {
			// Parents the effect under the scene camera and routes _pos through the NGUI scaling
			// overload.
			Transform tfScene = Cam.instance.cameraScene.transform;
			
			return PlayEffect( tfScene, _fullPath, _pos );
		}
		
		public static GameObject PlayEffect( Transform _parentTf, string _fullPath, Vector3 _pos )
        {
			GameObject go = GameObject.Instantiate( Resources.Load( _fullPath, typeof(GameObject) ) ) as GameObject;
            if (_parentTf != null)
            {
                go.transform.parent = _parentTf;
            }
			// Unlike the RgContainer overload, _pos is scaled by the UI camera parent's scale;
			// e.g. (100, 50, 0) with a parent scale of 0.01 becomes (1, 0.5, 0). Scale is not
			// reset here.
			go.transform.localPosition = NGUIToWorld( _pos );
			
			UtilG.SetTreeLayer( go.transform, "Layer_Scene" );
			
			return go;
		}

        /**
         * 播放离子特效
         * 异步,所以不用担心异步加载导致资源卡住游戏流程
         * */
        public static GameObject PlayParticleEffectRg(Transform _parentTf, string _fullPath, Vector3 _locPos, float _deleteTime = -1, float _speed = -1, bool effectedByTimeScale = true)
        {
            if (string.IsNullOrEmpty(_fullPath))
            {
                return null;
            }

            // The placeholder is returned immediately, so callers can move or destroy it before
            // the asset arrives.
            GameObject tGo = new GameObject("Loading...");

            if (_parentTf != null)
            {
                tGo.transform.parent = _parentTf;
            }
            tGo.transform.localPosition = _locPos;
            tGo.transform.localRotation = Quaternion.identity;

            UtilG.SetTreeLayer(tGo.transform, "Layer_Scene");

            RgAsset.Ref @ref = RgAsset.instance.GetRef(_fullPath, typeof(GameObject), AssetType.Particle);

            // 这个交由Rg处理释放
            @ref.autoRgDispose = true;

            // 这里交由系统处理释放, 因为这里只有一个 Request. 
            @ref.autoSysDispose = true;

            // Runs when loading ends; a null asset only logs warnings and leaves the placeholder
            // empty.
            @ref.RegisterListener(RgAsset.ListenerType.End, delegate(RgAsset.Ref _ref)
            {
                UnityEngine.Object tCtrlObj = _ref.GetAsset(true);

                if (tCtrlObj == null)
                {
                    UtilG.LogWarning(_ref.path + ", 加载特效文件为空 tCtrlObj, 返回");
                    UtilG.LogWarning("播放离子特效失败， _fullpath = " + _fullPath);
                    return;
                }

                // Unity's overloaded null test is true for a placeholder destroyed before the load
                // finished, so no effect is spawned into it then.
                if (tGo != null)
                {
                    GameObject go = GameObject.Instantiate(tCtrlObj) as GameObject;
                    go.transform.parent = tGo.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.transform.localScale = Vector3.one;

                    // Reads the placeholder's layer now rather than at call time, so a layer
                    // change made after the call is applied to the effect.
                    UtilG.SetTreeLayer(go.transform, LayerMask.LayerToName(tGo.layer));
                    EParticle tParticle = EParticle.Create(go, effectedByTimeScale);
                    // The -1 defaults fail these checks, leaving EParticle's own lifetime and
                    // speed untouched; only positive values override.
                    if (_deleteTime > 0)
                    {
                        tParticle.leftTime = _deleteTime;
                    }

                    if (_speed > 0)
                    {
                        tParticle.speed = _speed;
                    }
                }
                else
                {
                    UtilG.LogWarning("播放离子特效失败， _fullpath = " + _fullPath);
                }
            });

            // The End listener is registered before loading starts so the completion is not
            // missed.
            @ref.BeginLoad();

            return tGo;
        }

		/**
		 * 播放离子特效
		 * 同步加载,会造成卡顿,游戏可能需要暂停卡变才能处理掉加载这部分
		 **/
		public static GameObject PlayParticleEffect( Transform _parentTf, string _fullPath, Vector3 _locPos, float _deleteTime = -1, float _speed = -1, bool effectedByTimeScale = true )
		{
			if( string.IsNullOrEmpty( _fullPath ) )
            {
				return null;
			}
			
			// Synchronous load; a missing asset logs and returns null instead of instantiating.
			UnityEngine.Object tObj = Resources.Load( _fullPath, typeof( GameObject ) );
			if( tObj == null )
            {
				UtilG.LogWarning( "播放离子特效失败， _fullpath = " + _fullPath );
				return null;
			}
			
			GameObject go = GameObject.Instantiate( tObj ) as GameObject;
            if (_parentTf != null)
            {
                go.transform.parent = _parentTf;
            }
			go.transform.localPosition = _locPos;
			go.transform.localRotation = Quaternion.identity;
			
			UtilG.SetTreeLayer( go.transform, "Layer_Scene" );
			
			EParticle tParticle = EParticle.Create( go, effectedByTimeScale );
			if( _deleteTime > 0 )
            {
				tParticle.leftTime = _deleteTime;
			}
			if( _speed > 0 )
            {
				tParticle.speed = _speed;
			}
			
			return go;
        }

		/**
		 * 播放离子特效
		 * 异步,所以不用担心异步加载导致资源卡住游戏流程
		 * */
		public static GameObject PlayParticleEffectAsync( Transform _parentTf, string _fullPath, Vector3 _locPos, float _deleteTime = -1, float _speed = -1, bool effectedByTimeScale = true )
		{
			if( string.IsNullOrEmpty( _fullPath ) )
            {
				return null;
			}
			
			GameObject tGo = new GameObject( "Loading..." );
            if (_parentTf != null)
            {
                tGo.transform.parent = _parentTf;
            }
			tGo.transform.localPosition = _locPos;
			tGo.transform.localRotation = Quaternion.identity;

			UtilG.SetTreeLayer( tGo.transform, "Layer_Scene" );
			
			// EAsyncLoad is attached to the placeholder and hands the loaded object to the
			// callback as _params[0].
			EAsyncLoad tEAsyncLoad = EAsyncLoad.Create( tGo, _fullPath, typeof( GameObject ), delegate( object[] _params ) {
				
				UnityEngine.Object tCtrlObj = ( UnityEngine.Object )_params[ 0 ];
				
				if( tCtrlObj != null &&  tGo != null ) {
				
					GameObject go = GameObject.Instantiate( tCtrlObj ) as GameObject;
					go.transform.parent = tGo.transform;
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					go.transform.localScale = Vector3.one;
					
					UtilG.SetTreeLayer( go.transform, LayerMask.LayerToName( tGo.layer ) );
					EParticle tParticle = EParticle.Create( go, effectedByTimeScale );
					if( _deleteTime > 0 ) {
						tParticle.leftTime = _deleteTime;
					}
					if( _speed > 0 ) {
						tParticle.speed = _speed;
					}
				}
				else if( tCtrlObj == null )
				{
					UtilG.LogWarning( "播放离子特效失败， _fullpath = " + _fullPath );
				}
			} );
			
			return tGo;
		}
		
		/**
		 * 离子特效不是循环的方法
		 **/
		public static void SetParticleEffectUnLoop( GameObject _go )
		{
			Transform tf = _go.transform;
			// GetComponentsInChildren includes _go itself but skips inactive children, so particle
			// systems on inactive objects keep looping.
			ParticleSystem[] tParticles = tf.GetComponentsInChildren<ParticleSystem>();
			foreach( ParticleSystem tP in tParticles ) {
				tP.loop = false;
			}
        }

        /**
		 * 以某个 transform 作为父节点, 转 localPosition 为 ngui 坐标, 为主. 
		 **/
		public static Vector3 NGUIToWorld( Transform _parentTf, Vector3 _pos )
		{
			float fx = 1;
			float fy = 1;
			float fz = 1;
			
			// Multiplies scales from _parentTf upward, including the node carrying UIRoot and then
			// stopping; with no UIRoot it runs to the hierarchy root. E.g. parent scale 2 under a
			// UIRoot of 0.0025 gives 0.005, so (200, 100, 0) becomes (1, 0.5, 0). A null parent
			// leaves _pos unchanged.
			for( ; _parentTf != null ; _parentTf = _parentTf.parent ) {
				bool tIsBreak = false;
                if (_parentTf.GetComponent<UIRoot>() != null)
                {
					tIsBreak = true;
				}
				
				fx *= _parentTf.localScale.x;
				fy *= _parentTf.localScale.y;
				fz *= _parentTf.localScale.z;

				if( tIsBreak )
                {
					break;
				}
			}
			
			_pos.x *= fx;
			_pos.y *= fy;
			_pos.z *= fz;
			return _pos;
		}

		/**
		 * 将ngui坐标规则转换成 w坐标规则
		 * */
		public static Vector3 NGUIToWorld( Vector3 _rest )
		{
            // Only one level of scale is applied: the UI camera's parent.
            Transform tTfCfg = Cam.instance.cameraUI.transform.parent;
			
			_rest.x = _rest.x * tTfCfg.localScale.x;
			_rest.y = _rest.y * tTfCfg.localScale.y;
			_rest.z = _rest.z * tTfCfg.localScale.z;
			
			return _rest;
		}
		
		public static Vector2 WorldToNGUI( Vector3 _from )
		{
			Vector2 tPos = Vector2.zero;
			
			return tPos;
		}
		
		/**
		 * 排除视图是否在摄像体内
		 **/
		public static bool ChkInCamera( Camera _camera, Vector3 _worldPos )
		{
			// Only x and y are tested against the 0..1 viewport range; the depth in tPos.z is not
			// checked.
			Vector3 tPos = _camera.WorldToViewportPoint( _worldPos );
			if( tPos.x >= 0.0f && tPos.x <= 1.0f && tPos.y >= 0.0f && tPos.y <= 1.0f ) {
				return true;
            }

			return false;
		}
		
		public static Bounds GetModelLocalBounds( GameObject _go )
		{
			// A default Bounds is a zero-size box at the origin, so Encapsulate always keeps the
			// origin inside the result; with no skinned renderers the zero box is returned.
			// Renderer.bounds is in world space.
			Bounds tBounds = new Bounds();
			
			SkinnedMeshRenderer[] tSubMeshArr = _go.GetComponentsInChildren<SkinnedMeshRenderer>();
			for( int i = 0 ; i < tSubMeshArr.Length ; i++ )  {
				SkinnedMeshRenderer skinnedMeshRenderer = tSubMeshArr[ i ];
				Bounds tSubBounds = skinnedMeshRenderer.bounds;
			
				tBounds.Encapsulate( tSubBounds );
			}
			
			return tBounds;
		}

        public static GameObject CreateDebugGameObject()
        {
            return null;
        }

        public static void SetShader( GameObject _modelGo, string _shader )
		{
			List<Material> tArr = new List<Material>();
				
			if( _modelGo != null )
			{
				Renderer[] renderers = _modelGo.GetComponentsInChildren<Renderer>();
				
				foreach( Renderer rende in renderers ) {
					if( rende.gameObject.tag != "Tag_Particle" ) {
						// Renderer.materials yields per-renderer material instances, so assets
						// shared through sharedMaterials are not changed; renderers tagged
						// "Tag_Particle" are skipped.
						Material[] mats = rende.materials;
						
						foreach( Material mat in mats ) {
							mat.shader = Shader.Find( _shader );
						}
					}
				}
			}
		}
		
		public static void RemoveShadowSet( GameObject _go )
		{
			if( _go != null ) {
				// Passing true also reaches inactive children, so objects enabled later have
				// shadows and light probes off too.
				Renderer[] tRenArr = _go.GetComponentsInChildren<Renderer>( true );
				for( int i = 0 ; i < tRenArr.Length ; i++ ) {
					Renderer tRen = tRenArr[ i ];
					tRen.castShadows = false;
					tRen.receiveShadows = false;
                    tRen.useLightProbes = false;
				}
			}
		}
    }
}
