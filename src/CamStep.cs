/*
 * Numbers steps 1 to 7, with Undefine at zero as the default of an unset field.
 */
namespace mivitia.VeldeTor
{
    public enum CamStep
    {
        Undefine = 0,
        Step_1 = 1,
        Step_2 = 2,
        Step_3 = 3,
        Step_4 = 4,
        Step_5 = 5,
        Step_6 = 6,
        Step_7 = 7,
    }
}
