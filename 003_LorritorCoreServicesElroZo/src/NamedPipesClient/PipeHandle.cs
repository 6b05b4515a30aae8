/*
 * Pairs a native handle value with a connection state; the parameterless constructor uses -1 and
 * NotSet, and the int constructors wrap the given number.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.NamedPipesClient
{
    public sealed class PipeHandle
    {
        public IntPtr Handle;
        public InterProcessConnectionState State;

        public PipeHandle(int hnd)
        {
            Handle = new IntPtr(hnd);
            State = InterProcessConnectionState.NotSet;
        }

        public PipeHandle(int hnd, InterProcessConnectionState state)
        {
            Handle = new IntPtr(hnd);
            State = state;
        }

        public PipeHandle()
        {
            Handle = new IntPtr(-1);
            State = InterProcessConnectionState.NotSet;
        }

    }
}
