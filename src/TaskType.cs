/*
 * Task categories from 1 to 3; none is zero, so a default value matches no named member.
 */
namespace mivitia.VeldeTor
{
    public enum TaskType
    {
        DayTask         = 1,
        Challenge       = 2,
        Achievement     = 3,
    }
}
