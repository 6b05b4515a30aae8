/*
 * Declares a parameterless delegate type named Action that returns nothing, inside the System
 * namespace.
 */
namespace System
{
    public delegate void Action();
}
