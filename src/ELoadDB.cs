using UnityEngine;

namespace mivitia.VeldeTor
{
	//数据库加载组件, 加载完毕后由 UAccount 销毁
	public class ELoadDB : MonoBehaviour
	{
	}
}
