/*
 * State values where Null, at zero, is the default of an unset field; the others run 1 to 5.
 */
namespace mivitia.VeldeTor
{
    public enum StateEnum
    {
        Null = 0,
        STA_STAND = 1,
        STA_MOVE = 2,
        STA_ATTACK = 3,
        STA_DEATH = 4,
        STA_DIZZ = 5,
    }

 
}
