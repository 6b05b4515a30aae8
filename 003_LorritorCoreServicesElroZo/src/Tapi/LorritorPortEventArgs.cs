/*
 * Base class for event arguments built from a raw byte message.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable]
	public abstract class LorritorPortEventArgs : EventArgs
	{
		public abstract bool InitializeMessage(byte[] message);
    }
}
