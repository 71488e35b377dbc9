/*
 * Explicit values pin each kind to a fixed stored number.
 */
namespace mivitia.VeldeTor
{
	//资源种类, cf.txt 中以数字保存
	public enum AssetType
	{
		DB = 0,
		UIAtlas = 1,
		UITexture = 2,
		Scene = 3,
		SceneTex = 4,
		ModelGo = 5,
		ModelTex = 6,
		ModelAnim = 7,
		Sound = 8,
		Particle = 9,
	}
}
