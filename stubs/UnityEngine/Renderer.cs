// Stand-in for UnityEngine.Renderer: holds its materials and settings; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		public bool useLightProbes;
		Material[] mMaterials = new Material[0];
		bool mInstanced;

		public Material[] sharedMaterials
		{
			get { return (Material[])mMaterials.Clone(); }
			set { mMaterials = value != null ? (Material[])value.Clone() : new Material[0]; mInstanced = false; }
		}

		public Material sharedMaterial
		{
			get { return mMaterials.Length > 0 ? mMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}

		// 与 Unity 一样: 第一次取 material(s) 时复制共享材质, 之后的改动只属于这个 Renderer
		public Material[] materials
		{
			get
			{
				if (!mInstanced)
				{
					for (int i = 0; i < mMaterials.Length; i++)
					{
						if (mMaterials[i] != null) mMaterials[i] = new Material(mMaterials[i]) { name = mMaterials[i].name + " (Instance)" };
					}
					mInstanced = true;
				}
				return (Material[])mMaterials.Clone();
			}
			set { sharedMaterials = value; mInstanced = true; }
		}

		public Material material
		{
			get { Material[] tMats = materials; return tMats.Length > 0 ? tMats[0] : null; }
			set { materials = new Material[] { value }; }
		}

		// 没有网格: 包围盒是位于物体位置的一个点
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
