using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;

using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    /// <summary>
    /// Tracks network availability from system change events and one initial ping.
    /// </summary>
    public class NetworkConnectionAvailability : INetworkConnectionAvailability
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(NetworkConnectionAvailability));

        public event OnlineStateChanged OnlineStateChangedEvent;

        public NetworkConnectionAvailability() {
            using (LogManager.GetTracer(Logger)) {
                // Register for network address changes
                NetworkChange.NetworkAvailabilityChanged += NetworkChangeNetworkAvailabilityChanged;

                // Before the ping answers, IsOnline stays false.
                CheckOnlineMode();
            }
        }

        private bool _isOnline;

        public bool IsOnline
        {
            get
            {
                using (LogManager.GetTracer(Logger)) {
                    return _isOnline;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger)) {
                    _isOnline = value;
                    // Subscribers are told on every set, even when the value did not change.
                    OnOnlineStateChanged(value);
                }
            }
        }

        private void OnOnlineStateChanged(bool bOnlineState) {
            using (LogManager.GetTracer(Logger)) {
                if (OnlineStateChangedEvent != null)
                    OnlineStateChangedEvent(bOnlineState);
            }
        }

        private void NetworkChangeNetworkAvailabilityChanged(
            object sender, NetworkAvailabilityEventArgs e)
        {
            using (LogManager.GetTracer(Logger)) {
                // Raised on a system thread, so subscribers must marshal to the UI thread
                // themselves.
                IsOnline = e.IsAvailable;
            }
        }

        private void CheckOnlineMode() {
            using (LogManager.GetTracer(Logger)) {
                // Signal to wait for the response from the ping.
                AutoResetEvent waiter = new AutoResetEvent(false);

                Ping pingSender = new Ping();

                // Create a buffer of 32 bytes of data to be transmitted.
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                var buffer = Encoding.ASCII.GetBytes(data);

                // Set the TTL and prevent fragmentation of the packet.
                const int timeout = 10000;
                // TTL 64 with the don't-fragment flag set.
                var options = new PingOptions(64, true);

                // Send the ping asynchronously; the result is handled in the completion event.
                pingSender.PingCompleted += PingSenderPingCompleted;

                // The wait handle is passed as user state and is signalled on completion; no code
                // here waits on it.
                // Mono resolves the host name at once and throws where .NET reports the error
                // through PingCompleted: both mean offline.
                try { pingSender.SendAsync("www.vendor-site.example", timeout, buffer, options, waiter); }
                catch (System.Net.Sockets.SocketException) { IsOnline = false; }
            }
        }

        /// <summary>
        /// A cancelled ping or a send error both count as offline.
        /// </summary>
        private void PingSenderPingCompleted(object sender, PingCompletedEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                try {
                    if (e.Cancelled) {
                        IsOnline = false;
                        ((AutoResetEvent) e.UserState).Set();
                        return;
                    }

                    if (e.Error != null) {
                        IsOnline = false;
                        ((AutoResetEvent) e.UserState).Set();
                        return;
                    }

                    IsOnline = e.Reply != null && e.Reply.Status == IPStatus.Success;
                    ((AutoResetEvent) e.UserState).Set();
                }
                catch (Exception) {
                    // Covers a subscriber throwing from inside the IsOnline setter; that case also
                    // falls back to offline.
                    IsOnline = false;
                }
            }
        }
    }
}
