/*
 * Exception type with two public fields, IsServerAvailable defaulting to true and ErrorCode to
 * zero, which no constructor sets; the serialization constructor restores only base state.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.NamedPipesClient
{
    public class InterProcessIOException : Exception
    {
        public bool IsServerAvailable = true;
        public uint ErrorCode = 0;

        protected InterProcessIOException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public InterProcessIOException(string text)
            : base(text)
        {
        }
    }
}
