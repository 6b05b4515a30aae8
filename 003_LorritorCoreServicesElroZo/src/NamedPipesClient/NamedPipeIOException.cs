/*
 * Exception for named-pipe I/O failures that can carry a numeric error code; only the constructor
 * taking a code of 2 marks the server as unavailable, and every other path leaves that flag as the
 * base sets it.
 */
using System.Runtime.Serialization;


namespace Lorritor.CoreServices.ElroZo.NamedPipesClient
{
    public class NamedPipeIOException: InterProcessIOException
    {
        public NamedPipeIOException(string text) : base(text)
        { }

        public NamedPipeIOException(string text, uint errorCode)
            : base(text)
        {
            this.ErrorCode = errorCode;

            // This is the error for no server present
            if (errorCode == 2 )
            {
                this.IsServerAvailable = false;
            }
        }

        protected NamedPipeIOException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
