/*
 * Base window on RgContainer: Init applies the shared window scale effect, CloseWin is an empty
 * hook for subclasses, and showScale pops a container from 0.8 up to 1.2 and back to 1.
 */
namespace mivitia.VeldeTor
{
	public abstract class UWin : RgContainer
	{
		protected UWin()
		{
		}

		/////////////////////////////////////////
		/// 初始化处理
		////////////////////////////////////////
		public virtual void Init(UMain _uMain)
		{
			UtilUI.SetWinScaleEffect(this, null);
		}

		public virtual void CloseWin(UnityEngine.GameObject _go)
		{

		}

		/// <summary>
		/// 设置缩放效果.
		/// </summary>
		/// <param name="_container"></param>
		public virtual void showScale (RgContainer _container)
		{
			// Each step waits 0.2 s, so the grow tween starts at 0.2 s and the settle tween at 0.4
			// s.
			_container.SetScale (0.8f);
			RegisterDelay (delegate() {
				_container.SetTweenTowardScale(1.2f, 0.2f, UITweener.Style.Once);
				RegisterDelay (delegate() {
					_container.SetTweenTowardScale(1, 0.1f, UITweener.Style.Once);
				}, 0.2f);
			}, 0.2f);
		}

	}
}
