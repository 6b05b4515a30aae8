/*
 * Declares a parameterless, void-returning delegate named Action in the System namespace.
 */
namespace System
{
    public delegate void Action();
}
