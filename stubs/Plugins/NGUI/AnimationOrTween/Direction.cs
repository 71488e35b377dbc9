// Replacement for NGUI's AnimationOrTween.Direction: the way a tween is played.
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
