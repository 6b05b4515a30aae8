/*
 * Handler type that takes a plain EventArgs rather than a dedicated argument class.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging
{
    public delegate void RefreshInstantMessagePictureHandler(EventArgs arg);
}
