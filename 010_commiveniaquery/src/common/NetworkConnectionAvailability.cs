namespace com.mivenia.query.common {
    using System;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.Threading;

    using com.mivenia.query.common.logging;

    public class NetworkConnectionAvailability : INetworkConnectionAvailability {

        #region Constants and Fields

        private static readonly ILog Logger = LogManager.GetLogger(typeof(NetworkConnectionAvailability));

        /// <summary>
        /// False until the first ping reply or network change.
        /// </summary>
        private bool _isOnline;

        #endregion

        #region Events

        public event OnlineStateChanged OnlineStateChangedEvent;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionAvailability"/> class.
        /// </summary>
        public NetworkConnectionAvailability() {
            using (LogManager.GetTracer(Logger)) {
                // NetworkChange
                NetworkChange.NetworkAvailabilityChanged += this.NetworkChangeNetworkAvailabilityChanged;
                // The ping only starts here, and its result arrives later, so IsOnline stays false
                // until the reply or a network change comes in.
                this.CheckOnlineMode();
            }
        }

        #endregion

        #region Properties

        public bool IsOnline {
            get {
                using (LogManager.GetTracer(Logger)) {
                    return this._isOnline;
                }
            }

            set {
                using (LogManager.GetTracer(Logger)) {
                    this._isOnline = value;
                    // Every assignment raises the event, even when the value is unchanged, so
                    // listeners can get the same state twice.
                    this.OnOnlineStateChanged(value);
                }
            }
        }

        #endregion

        #region Methods

        private void OnOnlineStateChanged(bool bOnlineState) {
            using (LogManager.GetTracer(Logger)) {
                if (this.OnlineStateChangedEvent != null) {
                    this.OnlineStateChangedEvent(bOnlineState);
                }
            }
        }

        /// <summary>
        /// The network change network availability changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void NetworkChangeNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e) {
            using (LogManager.GetTracer(Logger)) {
                // NetworkChange raises this event on a thread other than the UI thread, so
                // listeners may run off the UI thread.
                this.IsOnline = e.IsAvailable;
            }
        }

        private void CheckOnlineMode() {
            using (LogManager.GetTracer(Logger)) {
					// AutoResetEvents are used for signalling purposes.
					var waiter = new AutoResetEvent(false);

					var pingSender = new Ping();

					// Create a buffer of 32 bytes of data to be transmitted.
					var buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");

					// Wait 10 seconds for a reply.
					const int Timeout = 10000;

					// Set options for transmission:
					// The data can go through 64 gateways or routers
					// before it is destroyed, and the data packet
					// cannot be fragmented.
					var options = new PingOptions(64, true);

					// Send the ping asynchronously.
					// Use the waiter as the user token.
					pingSender.PingCompleted += this.PingSenderPingCompleted;
					// SendAsync returns at once; the waiter goes along as the user token and is
					// signalled in PingSenderPingCompleted.
					pingSender.SendAsync("www.query-vendor.example", Timeout, buffer, options, waiter);
				}
			}

			private void PingSenderPingCompleted(object sender, PingCompletedEventArgs e) {
				using (LogManager.GetTracer(Logger)) {
					// If the operation was canceled, the state is offline.
					try {
						if (e.Cancelled) {
							this.IsOnline = false;
							((AutoResetEvent)e.UserState).Set();
							return;
						}

						// If an error occurred, the state is offline.
						if (e.Error != null) {
							this.IsOnline = false;
							((AutoResetEvent)e.UserState).Set();
							return;
						}

						this.IsOnline = e.Reply != null && e.Reply.Status == IPStatus.Success;
						((AutoResetEvent)e.UserState).Set();
					} catch (Exception) {
						// If a listener throws while being told the state is online, the state is
						// set back to false and listeners are notified again.
						this.IsOnline = false;
					}
				}
			}
        #endregion
    }
}
