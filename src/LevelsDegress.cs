/*
 * Three difficulty levels from 1 to 3; none is zero, so a default value matches no member.
 */
namespace mivitia.VeldeTor
{
    public enum LevelsDegress
    {
        Normal = 1,
        Hard = 2,
        Hell = 3,
    }
}
