/*
 * Names six behaviour kinds as integers; Undefine, at zero, is what an unset field holds.
 */
namespace mivitia.VeldeTor
{
	public enum BehaviourEnum
	{
		Undefine = 0,
		MoveToward = 1,
		RotatePoint = 2,
		AroundLocal = 3,
		MoveDirection = 4,
		MoveUp = 5,

	}
}
