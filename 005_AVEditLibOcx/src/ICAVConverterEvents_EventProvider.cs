/*
 * Turns .NET event subscriptions into COM connection-point advisories for the converter's outgoing
 * event interface. Each add_ accessor finds the connection point through the container given to
 * the constructor, but only when none is held yet. It then creates a new sink helper, advises it,
 * and stores the returned cookie and the handler in that helper's one delegate field for the
 * event. One shared list of helpers tracks every live advisory. Each remove_ accessor finds the
 * first helper whose field for that event equals the handler and unadvises it by cookie; if that
 * was the last helper, it releases the connection point so a later add starts over through Init.
 * All accessors serialize on the instance monitor, because they share the connection point and the
 * list.
 */
#pragma warning disable 1591

namespace AVEditLibOcx
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;
    
    [ComVisible(false)]
    internal sealed partial class ICAVConverterEvents_EventProvider : ICAVConverterEvents_Event, IDisposable
    {
        
        /// <summary>
        /// Source of the connection point. The constructor sets it once and only Init reads it, so
        /// each re-initialization after the last handler is removed asks this same container again.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per successful add, in subscription order. It is null before the
        /// first add and again after the last helper is removed, which the remove accessors treat
        /// as nothing to do.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for the event interface. Null means it was never initialized or has
        /// been released, and every add accessor tests it to decide whether Init must run first.
        /// Init sets it together with a new helper list, and the final removal clears both.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Finds the connection point and starts an empty helper list. Callers run it only while
        /// holding the instance monitor and only when the connection point is null, so a list whose
        /// helpers are still advised is not replaced.
        /// </summary>
        private void Init()
        {
            // The local receives the out result, and the field is assigned only after
            // FindConnectionPoint returns. If the call throws, the field stays null and the next
            // add retries Init.
            IConnectionPoint tmpConnectionPoint = null;
            // Interface ID handed to FindConnectionPoint to pick the outgoing interface. It is
            // held in a local because the call takes it as a ref argument.
            Guid tmpIID = new Guid(0xcecb965e, 0x2b30, 0x4fa8, 0x8a, 0xfe, 0xf2, 0x16, 0xb9, 0x61, 0x22, 0xde);
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            // A new list is created on each Init, so helpers tied to a released connection point
            // are never unadvised against the new one.
            m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes a progress handler. Under the monitor it initializes on first use, advises a
        /// new sink helper, and records the cookie and the handler in that helper. Adding the same
        /// handler twice yields two helpers and two advisories, so it must be removed twice to stop
        /// both.
        /// </summary>
        public void add_OnProgressInfo(ICAVConverterEvents_OnProgressInfoEventHandler Handler)
        {
            // Every add and remove accessor locks this same instance, so Init, Advise and list
            // changes from different threads never interleave.
            System.Threading.Monitor.Enter(this);
            try
            {
                // The field is null both on first use and after the last handler of any event was
                // removed, so this check also rebuilds a released provider.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // Advise reports the cookie through an out parameter. The cookie identifies this
                // one advisory and is what Unadvise needs later.
                int cookie = 0;
                // Each handler gets its own helper, so each advisory can be ended alone without
                // affecting other subscriptions.
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                // If Advise throws, the helper is never added to the list, and the finally block
                // still releases the monitor, leaving earlier subscriptions intact.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Only the progress field is assigned here. That is how remove accessors tell
                // apart helpers made for different events.
                helper.m_OnProgressInfoDelegate = Handler;
                // The helper is appended only after Advise succeeds, which keeps each listed
                // helper paired with a cookie from the connection point.
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                // Exit sits in finally so the monitor is released even when Init or Advise throws.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes a progress handler by scanning the helpers in list order for the first
        /// whose progress delegate equals it, then unadvising that helper's cookie. Example: with
        /// list [A(progress h1), B(log h2)], removing h1 takes A out, unadvises it, and stops
        /// because the count was 2. Removing h2 afterwards sees a count of 1 and also releases the
        /// connection point.
        /// </summary>
        public void remove_OnProgressInfo(ICAVConverterEvents_OnProgressInfoEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    // Count is read before any removal. The loop ends right after the single
                    // removal it makes, so the stale bound is never used to index the shortened
                    // list.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The null test skips helpers made for other events, whose progress field
                        // was never assigned. Equals compares delegates by target and method, so a
                        // new delegate wrapping the same method on the same object still matches.
                        if (((helper.m_OnProgressInfoDelegate != null) 
                                    && (helper.m_OnProgressInfoDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise uses the cookie recorded when this helper was advised, so
                            // it ends only this helper's advisory.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the size before removal, so a value above one means other
                            // helpers are still advised and the connection point must stay. With a
                            // count of 1, the list has just become empty and cleanup follows.
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            // Nulling both fields returns the provider to its initial state, so
                            // the next add runs Init again against the same container.
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a terminate-info handler by the same lazy-init and advise sequence as the
        /// other add accessors, storing it in the helper's terminate-info field. A null handler is
        /// not rejected: it is advised and listed, but no remove call can find it, because removal
        /// skips helpers whose field is null.
        /// </summary>
        public void add_OnTerminateInfo(ICAVConverterEvents_OnTerminateInfoEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // The cookie is stored before the delegate, both inside the lock, so the helper is
                // complete before any other accessor can see the list.
                helper.m_OnTerminateInfoDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Finds the first helper whose terminate-info delegate equals the handler and unadvises
        /// it. Helpers registered for other events never match, because their terminate-info field
        /// is not assigned. If no helper matches, the loop runs to the end and nothing changes.
        /// </summary>
        public void remove_OnTerminateInfo(ICAVConverterEvents_OnTerminateInfoEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnTerminateInfoDelegate != null) 
                                    && (helper.m_OnTerminateInfoDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: with three helpers listed, count is 3, so after one is
                            // removed the remaining two keep the connection point alive and the
                            // method stops here.
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers an input-stream-open handler. As with every add accessor, the first call after
        /// construction or after a full release runs Init. A failure in FindConnectionPoint
        /// therefore surfaces here, not at construction.
        /// </summary>
        public void add_OnStreamInOpen(ICAVConverterEvents_OnStreamInOpenEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamInOpenDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes an input-stream-open handler. When called before any add, or after the last
        /// helper was released, the helper list is null and the method returns without touching the
        /// connection point.
        /// </summary>
        public void remove_OnStreamInOpen(ICAVConverterEvents_OnStreamInOpenEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamInOpenDelegate != null) 
                                    && (helper.m_OnStreamInOpenDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an input-stream-close handler through a helper whose cookie and close
        /// delegate are set after Advise returns. The helper then joins the shared list that every
        /// remove accessor scans.
        /// </summary>
        public void add_OnStreamInClose(ICAVConverterEvents_OnStreamInCloseEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamInCloseDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes only the first matching helper for the input-stream-close event. If the same
        /// handler was added twice, one advisory remains until a second call.
        /// </summary>
        public void remove_OnStreamInClose(ICAVConverterEvents_OnStreamInCloseEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamInCloseDelegate != null) 
                                    && (helper.m_OnStreamInCloseDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Only a list that held exactly one helper before this removal falls
                            // through to the release below.
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an input-stream-read handler. Each successful call adds one advisory on the
        /// connection point and one entry to the helper list.
        /// </summary>
        public void add_OnStreamInRead(ICAVConverterEvents_OnStreamInReadEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamInReadDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unadvises the first helper whose input-stream-read delegate equals the handler. Example:
        /// with list [R1, R2] both holding read handler h, removing h takes R1 at index 0,
        /// unadvises R1's cookie, and stops since count was 2, so R2 keeps receiving calls.
        /// </summary>
        public void remove_OnStreamInRead(ICAVConverterEvents_OnStreamInReadEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamInReadDelegate != null) 
                                    && (helper.m_OnStreamInReadDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds an input-stream-write handler with its own advised helper. The lock is held across
        /// Init and Advise, so two threads subscribing at once cannot both run Init.
        /// </summary>
        public void add_OnStreamInWrite(ICAVConverterEvents_OnStreamInWriteEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamInWriteDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes an input-stream-write handler. Matching uses delegate equality on the write
        /// field only, so a helper holding a delegate for a different event is never chosen.
        /// </summary>
        public void remove_OnStreamInWrite(ICAVConverterEvents_OnStreamInWriteEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamInWriteDelegate != null) 
                                    && (helper.m_OnStreamInWriteDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an input-stream-seek handler. The new helper's position in the list is its
        /// subscription order, which decides which of several equal handlers a later remove takes
        /// first.
        /// </summary>
        public void add_OnStreamInSeek(ICAVConverterEvents_OnStreamInSeekEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamInSeekDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes an input-stream-seek handler. If this removes the final helper of any
        /// event, the connection point is released and both shared fields are nulled, so every
        /// event's add accessor will re-run Init on its next call.
        /// </summary>
        public void remove_OnStreamInSeek(ICAVConverterEvents_OnStreamInSeekEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamInSeekDelegate != null) 
                                    && (helper.m_OnStreamInSeekDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an output-stream-open handler through the same connection point that all
        /// events share. Helpers differ only in which delegate field is set.
        /// </summary>
        public void add_OnStreamOutOpen(ICAVConverterEvents_OnStreamOutOpenEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamOutOpenDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unadvises the first helper matching the output-stream-open handler. A handler that was
        /// never added leaves the list, the cookies and the connection point unchanged.
        /// </summary>
        public void remove_OnStreamOutOpen(ICAVConverterEvents_OnStreamOutOpenEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamOutOpenDelegate != null) 
                                    && (helper.m_OnStreamOutOpenDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an output-stream-close handler. The cookie from Advise is kept on the helper
        /// because Unadvise identifies the advisory by that cookie alone.
        /// </summary>
        public void add_OnStreamOutClose(ICAVConverterEvents_OnStreamOutCloseEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamOutCloseDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes an output-stream-close handler. Example with count 1: the single helper
        /// matches, is removed and unadvised, and count &gt; 1 is false, so the connection point is
        /// released and the provider returns to its state before Init.
        /// </summary>
        public void remove_OnStreamOutClose(ICAVConverterEvents_OnStreamOutCloseEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamOutCloseDelegate != null) 
                                    && (helper.m_OnStreamOutCloseDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Registers an output-stream-read handler. The monitor is entered before the null check,
        /// so the test of the connection point and Init's assignment happen as one step.
        /// </summary>
        public void add_OnStreamOutRead(ICAVConverterEvents_OnStreamOutReadEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamOutReadDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes an output-stream-read handler by a linear search over the helpers of all events.
        /// Its cost therefore grows with the total number of subscriptions, not only those for this
        /// event.
        /// </summary>
        public void remove_OnStreamOutRead(ICAVConverterEvents_OnStreamOutReadEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamOutReadDelegate != null) 
                                    && (helper.m_OnStreamOutReadDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an output-stream-write handler. The helper is appended only after Advise
        /// returns, so a throwing Advise leaves the provider initialized but with no new entry.
        /// </summary>
        public void add_OnStreamOutWrite(ICAVConverterEvents_OnStreamOutWriteEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamOutWriteDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes an output-stream-write handler. The break after a removal means at most one
        /// helper is removed per call, however many equal handlers exist.
        /// </summary>
        public void remove_OnStreamOutWrite(ICAVConverterEvents_OnStreamOutWriteEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamOutWriteDelegate != null) 
                                    && (helper.m_OnStreamOutWriteDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an output-stream-seek handler in its own helper and advisory. The order is:
        /// lock, initialize if needed, advise, record cookie and delegate, append, unlock.
        /// </summary>
        public void add_OnStreamOutSeek(ICAVConverterEvents_OnStreamOutSeekEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnStreamOutSeekDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes an output-stream-seek handler. The list is tested for null rather than the
        /// connection point; since the two are cleared together, a null list also means no
        /// connection point is held.
        /// </summary>
        public void remove_OnStreamOutSeek(ICAVConverterEvents_OnStreamOutSeekEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnStreamOutSeekDelegate != null) 
                                    && (helper.m_OnStreamOutSeekDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an IsInStreamed handler, which the helper stores in its IsInStreamed field.
        /// Apart from that field, the steps match every other add accessor.
        /// </summary>
        public void add_IsInStreamed(ICAVConverterEvents_IsInStreamedEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_IsInStreamedDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first helper holding an equal IsInStreamed delegate. The loop exits through
        /// break as soon as one helper is handled, so later helpers are not examined.
        /// </summary>
        public void remove_IsInStreamed(ICAVConverterEvents_IsInStreamedEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_IsInStreamedDelegate != null) 
                                    && (helper.m_IsInStreamedDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an IsOutStreamed handler. If an earlier final removal released the connection
        /// point, this call finds it null and runs Init, which fetches a new connection point from
        /// the stored container.
        /// </summary>
        public void add_IsOutStreamed(ICAVConverterEvents_IsOutStreamedEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_IsOutStreamedDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes an IsOutStreamed handler. Helpers of other events are passed over because
        /// their IsOutStreamed field was not assigned.
        /// </summary>
        public void remove_IsOutStreamed(ICAVConverterEvents_IsOutStreamedEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_IsOutStreamedDelegate != null) 
                                    && (helper.m_IsOutStreamedDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a log handler. Several distinct handlers produce one helper and one cookie
        /// each, listed in the order they were added.
        /// </summary>
        public void add_OnLog(ICAVConverterEvents_OnLogEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnLogDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes a log handler. Example with helpers [log h1, log h2, progress h3]: removing h2
        /// checks index 0 (h1, not equal), matches at index 1, removes and unadvises it, and stops
        /// since count was 3.
        /// </summary>
        public void remove_OnLog(ICAVConverterEvents_OnLogEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnLogDelegate != null) 
                                    && (helper.m_OnLogDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an input-frame header handler. It is stored in the helper's header field
        /// after Advise, under the same monitor that guards every other accessor.
        /// </summary>
        public void add_OnInFrameReadHeader(ICAVConverterEvents_OnInFrameReadHeaderEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnInFrameReadHeaderDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unadvises the first helper with an equal input-frame header delegate. When that leaves
        /// the list empty, the connection point goes to ReleaseComObject, which decrements the
        /// reference count of its runtime callable wrapper.
        /// </summary>
        public void remove_OnInFrameReadHeader(ICAVConverterEvents_OnInFrameReadHeaderEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnInFrameReadHeaderDelegate != null) 
                                    && (helper.m_OnInFrameReadHeaderDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an input-frame close handler. No check is made for an existing equal
        /// subscription, so repeated calls stack advisories.
        /// </summary>
        public void add_OnInFrameReadClose(ICAVConverterEvents_OnInFrameReadCloseEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnInFrameReadCloseDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes an input-frame close handler, matching on its own field. A list that exists
        /// but is empty, as after an Init whose Advise threw, gives count 0, so the loop body never
        /// runs and nothing changes.
        /// </summary>
        public void remove_OnInFrameReadClose(ICAVConverterEvents_OnInFrameReadCloseEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnInFrameReadCloseDelegate != null) 
                                    && (helper.m_OnInFrameReadCloseDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an input-frame canvas handler. If Init throws, the lock is still released and
        /// the connection point stays null, so the next add of any event retries from the start.
        /// </summary>
        public void add_OnInFrameReadFrameCanvas(ICAVConverterEvents_OnInFrameReadFrameCanvasEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnInFrameReadFrameCanvasDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes an input-frame canvas handler. The stored delegate is compared with Equals
        /// rather than by reference, so an equivalent delegate instance created at removal time
        /// still finds its helper.
        /// </summary>
        public void remove_OnInFrameReadFrameCanvas(ICAVConverterEvents_OnInFrameReadFrameCanvasEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnInFrameReadFrameCanvasDelegate != null) 
                                    && (helper.m_OnInFrameReadFrameCanvasDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an input-frame data handler. A new helper is advised, and the cookie and
        /// delegate are recorded on it before it is appended to the shared list.
        /// </summary>
        public void add_OnInFrameReadFrameData(ICAVConverterEvents_OnInFrameReadFrameDataEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnInFrameReadFrameDataDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes an input-frame data handler. After a non-final removal, the connection
        /// point stays advised for the remaining helpers of this and other events.
        /// </summary>
        public void remove_OnInFrameReadFrameData(ICAVConverterEvents_OnInFrameReadFrameDataEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnInFrameReadFrameDataDelegate != null) 
                                    && (helper.m_OnInFrameReadFrameDataDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an input-frame DC handler. The helper carries only this delegate, so removing
        /// this subscription later does not disturb a handler of another event, even one added
        /// right after it.
        /// </summary>
        public void add_OnInFrameReadFrameDC(ICAVConverterEvents_OnInFrameReadFrameDCEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnInFrameReadFrameDCDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose DC delegate equals the handler. A multicast handler
        /// matches only a stored delegate with the same invocation list.
        /// </summary>
        public void remove_OnInFrameReadFrameDC(ICAVConverterEvents_OnInFrameReadFrameDCEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnInFrameReadFrameDCDelegate != null) 
                                    && (helper.m_OnInFrameReadFrameDCDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an input-frame YUV handler. The steps inside the lock match the other events;
        /// only the assigned delegate field differs.
        /// </summary>
        public void add_OnInFrameReadFrameYUV(ICAVConverterEvents_OnInFrameReadFrameYUVEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnInFrameReadFrameYUVDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes an input-frame YUV handler. The count read before removal decides whether
        /// this was the last helper: count 1 releases the connection point, and any larger count
        /// leaves it.
        /// </summary>
        public void remove_OnInFrameReadFrameYUV(ICAVConverterEvents_OnInFrameReadFrameYUVEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnInFrameReadFrameYUVDelegate != null) 
                                    && (helper.m_OnInFrameReadFrameYUVDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an output-frame header handler. Advise registers the helper as the event sink
        /// on the connection point and returns its cookie, which the helper keeps.
        /// </summary>
        public void add_OnOutFrameWriteHeader(ICAVConverterEvents_OnOutFrameWriteHeaderEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnOutFrameWriteHeaderDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes an output-frame header handler. Only a final removal releases the COM connection
        /// point; while any helper remains, the field keeps referencing it.
        /// </summary>
        public void remove_OnOutFrameWriteHeader(ICAVConverterEvents_OnOutFrameWriteHeaderEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnOutFrameWriteHeaderDelegate != null) 
                                    && (helper.m_OnOutFrameWriteHeaderDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes an output-frame close handler. Init runs only when the connection point is
        /// null; otherwise the one already held is reused.
        /// </summary>
        public void add_OnOutFrameWriteClose(ICAVConverterEvents_OnOutFrameWriteCloseEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnOutFrameWriteCloseDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes an output-frame close handler. On a match, the list entry is removed first
        /// and its cookie is then unadvised, all while the monitor is held.
        /// </summary>
        public void remove_OnOutFrameWriteClose(ICAVConverterEvents_OnOutFrameWriteCloseEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnOutFrameWriteCloseDelegate != null) 
                                    && (helper.m_OnOutFrameWriteCloseDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an output-frame write handler. Each successful call lengthens the list by one
        /// entry and adds one advisory on the connection point.
        /// </summary>
        public void add_OnOutFrameWriteFrame(ICAVConverterEvents_OnOutFrameWriteFrameEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnOutFrameWriteFrameDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes an output-frame write handler. Example: with count 2 and both helpers for this
        /// event, the first equal one is removed and the other keeps receiving calls.
        /// </summary>
        public void remove_OnOutFrameWriteFrame(ICAVConverterEvents_OnOutFrameWriteFrameEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnOutFrameWriteFrameDelegate != null) 
                                    && (helper.m_OnOutFrameWriteFrameDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Subscribes an audio hook handler. The helper acts as the COM sink, and only its audio
        /// hook field is set here.
        /// </summary>
        public void add_OnAudioHook(ICAVConverterEvents_OnAudioHookEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnAudioHookDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes an audio hook handler. The search starts at index 0, so the earliest equal
        /// subscription is the one ended.
        /// </summary>
        public void remove_OnAudioHook(ICAVConverterEvents_OnAudioHookEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnAudioHookDelegate != null) 
                                    && (helper.m_OnAudioHookDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a video input hook handler. Init runs only when no connection point is held,
        /// so after the first add this call reduces to Advise and an append.
        /// </summary>
        public void add_OnVideoInputHook(ICAVConverterEvents_OnVideoInputHookEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnVideoInputHookDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes a video input hook handler. A null handler argument never matches, because
        /// Equals(null) on a non-null delegate returns false.
        /// </summary>
        public void remove_OnVideoInputHook(ICAVConverterEvents_OnVideoInputHookEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnVideoInputHookDelegate != null) 
                                    && (helper.m_OnVideoInputHookDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes a video output hook handler with its own helper and cookie, so it can be
        /// unadvised independently of the video input hook.
        /// </summary>
        public void add_OnVideoOutputHook(ICAVConverterEvents_OnVideoOutputHookEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                int cookie = 0;
                ICAVConverterEvents_SinkHelper helper = new ICAVConverterEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnVideoOutputHookDelegate = Handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes a video output hook handler. If it was the only helper left, the connection
        /// point is released and the provider can be subscribed again from scratch.
        /// </summary>
        public void remove_OnVideoOutputHook(ICAVConverterEvents_OnVideoOutputHookEventHandler Handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If we don't have an array or if we can't find
                // a sink that matches the passed in delegate, then
                // exit...
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index;
                    for (index = 0; (index < count); index = (index + 1))
                    {
                        ICAVConverterEvents_SinkHelper helper = ((ICAVConverterEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OnVideoOutputHookDelegate != null) 
                                    && (helper.m_OnVideoOutputHookDelegate.Equals(Handler) == true)))
                        {
                            // found it
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            // Set the helpers to null.  This will allow
                            // the event provider to be reused for
                            // additional events
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the container that later supplies the connection point. The cast happens here, so
        /// an object that does not implement IConnectionPointContainer fails with
        /// InvalidCastException at construction, while FindConnectionPoint waits for the first add.
        /// </summary>
        public ICAVConverterEvents_EventProvider(object connectionPointContainer_Renamed)
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(connectionPointContainer_Renamed));
        }

        public void Dispose()
        {
            // Looks up the Finalize method for this type with the Instance and NonPublic flags,
            // since Finalize is not public, and invokes it now on the calling thread rather than
            // leaving it to the garbage collector.
            typeof(ICAVConverterEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Suppressing finalization afterwards stops the runtime from running Finalize a second
            // time when the object is collected.
            System.GC.SuppressFinalize(this);
        }
   }
}

#pragma warning restore 1591
