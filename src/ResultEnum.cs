/*
 * Result values where Undefined, at zero, is what a field holds before any outcome is assigned.
 */
namespace mivitia.VeldeTor
{
    public enum ResultEnum
    {
        Undefined = 0,
        Interrupted = 1,
        Complete = 2,
        UnRechabled = 3,
    }
}
