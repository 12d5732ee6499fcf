/*
 * Declares a settable online flag and an event that passes the new online state to its
 * subscribers.
 */
using System;

namespace com.mivenia.framework.common
{
    public delegate void OnlineStateChanged(Boolean bIsOnline);

    public interface INetworkConnectionAvailability
    {
        Boolean IsOnline { get; set; }
        event OnlineStateChanged OnlineStateChangedEvent;
    }
}
