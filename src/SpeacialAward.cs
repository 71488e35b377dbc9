/*
 * Award kinds start at zero, so NewItem is also the default of an unset field.
 */
namespace mivitia.VeldeTor
{
    // 特殊奖励
    public enum SpeacialAward
    {
        NewItem   = 0,
        Tower     = 1,
        Map       = 2,
        PVP       = 3,
    }
}
