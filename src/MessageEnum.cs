/*
 * Message kinds numbered from -1 upward; Stand sits at zero, so an unset field reads as Stand, not
 * Undefined.
 */
namespace mivitia.VeldeTor
{
    public enum MessageEnum
    {
        Undefined = -1,
        Stand = 0,
        MoveTowardPos = 1,
        MoveTowardUnit = 2,
        MoveTowardPosAssault = 3,
        MoveForward = 4, 
        AttackSkill = 5,
        BeenAttacked = 6,
        Death = 7,
        StopMove = 8,
        Dizz = 9,
        UnDizz = 10,
    }

   
}
