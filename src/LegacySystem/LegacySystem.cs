/*
 * Two void delegates for thread entry points, one parameterless and one taking a single object.
 */
namespace LegacySystem
{
    public delegate void ThreadStart();
    public delegate void ParameterizedThreadStart(object target);
}
