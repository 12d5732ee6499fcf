/*
 * Bridges .NET event handlers to a COM connection point, and declares a COM-imported class whose
 * native methods queue and run tasks between files, streams and frames, with a pixel-format enum
 * for their integer format codes. Each add method for the five stream events creates a sink
 * helper, registers it with Advise and stores the returned cookie. Each remove method finds the
 * first helper holding an equal delegate, drops it and calls Unadvise with its cookie. All ten
 * methods share one lock, one connection point and one helper list. The connection point is found
 * on the first add and released when the last helper goes, so a later add finds it again.
 */
using System.Runtime.InteropServices;

namespace AVEditLibOcx {
    internal sealed partial class ICAVPropeEvents_EventProvider : ICAVPropeEvents_Event, System.IDisposable {
        /// <summary>
        /// Set only by the constructor; Init needs it to look up the connection point, so the
        /// object passed in must implement IConnectionPointContainer.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per successful add, in the order added, for all five events
        /// together. A handler added twice has two entries. The list is null before the first add
        /// and again after the last helper is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not connected. Every add tests it to decide whether Init must run, and
        /// removing the last helper releases it and sets it back to null.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        ///  Initialize the arrays, connection points and other private members.
        /// </summary>
        private void Init() {
            // These 16 bytes are the identifier of the outgoing interface whose connection point
            // is requested from the container just below.
            System.Guid guid = new System.Guid(
                new byte[] {
        0x48,
        0xA2,
        0x29,
        0x9D,
        0xF7,
        0xCB,
        0xEA,
        0x41,
        0x8D,
        0x03,
        0xEC,
        0xFC,
        0x30,
        0xD7,
        0x3D,
        0xB0});

            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            // A failing HRESULT from this ComTypes call surfaces as an exception, which leaves
            // Init before the helper list is created.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out tempConnectionPoint);
            this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint) tempConnectionPoint;
            // A new, empty list is made on each Init. Init runs only while the connection point is
            // null, and the last removal nulls both fields together, so the two are rebuilt as a
            // pair.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Add a pending EventSinkHelper, delegate and cookie
        /// </summary>
        public void add_OnStreamInOpen(ICAVPropeEvents_OnStreamInOpenEventHandler handler) {
            // Locking on the instance serializes the adds and removes of all five events, because
            // they share the connection point and the helper list.
            System.Threading.Monitor.Enter(this);
            try
            {
                // The first add, or the first add after every helper was removed, finds the
                // connection point and creates the list here.
                if (this.m_ConnectionPoint == null)
                    Init();
                // Each handler gets its own helper and its own Advise registration; no sink is
                // shared between handlers.
                ICAVPropeEvents_SinkHelper eventSinkHelper = new ICAVPropeEvents_SinkHelper();
                int cookie = 0;
                // Advise gives the helper to the COM source and returns a cookie naming this
                // registration, which Unadvise later needs. If Advise throws, the helper is never
                // stored and the finally block still releases the lock.
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // Only the delegate field for this event is set on the helper. The remove methods
                // rely on this, matching a helper to one event by testing that field.
                eventSinkHelper.m_OnStreamInOpenDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Remove a pending EventSinkHelper, delegate and cookie and Unadvise in still connected
        /// </summary>
        public void remove_OnStreamInOpen(ICAVPropeEvents_OnStreamInOpenEventHandler handler) {
            // When the list is null, either before any add or after the last removal, nothing
            // happens. Removing a handler that was never added also changes nothing.
            System.Threading.Monitor.Enter(this);
            try {
                if (m_aEventSinkHelpers != null) {
                    // The count is read before anything is removed. It bounds the loop and also
                    // tells whether the helper about to go is the last one.
                    int numEventSinkHelpers = m_aEventSinkHelpers.Count;
                    int key = 0;
                    if (0 < numEventSinkHelpers) {
                        do {
                            ICAVPropeEvents_SinkHelper eventSinkHelper = (ICAVPropeEvents_SinkHelper) m_aEventSinkHelpers[key];
                            // Delegate Equals compares target and method, so a new delegate
                            // wrapping the same method on the same object still matches. Helpers
                            // whose open field is null belong to other events and are skipped.
                            if ((eventSinkHelper.m_OnStreamInOpenDelegate != null) && (eventSinkHelper.m_OnStreamInOpenDelegate.Equals(handler) != false)) {
                                m_aEventSinkHelpers.RemoveAt(key);
                                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // numEventSinkHelpers holds the count from before RemoveAt, so a
                                // value of 1 means the list is now empty. For example, with one
                                // open handler and nothing else, removing it releases the
                                // connection point and nulls the list, and the next add of any
                                // event calls Init again.
                                if (numEventSinkHelpers <= 1) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Only the first matching helper is removed per call. A handler
                                // added twice therefore needs two removes.
                                break;
                            }
                            key++;
                        } while (key < numEventSinkHelpers);
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Add a pending EventSinkHelper, delegate and cookie
        /// </summary>
        public void add_OnStreamInClose(ICAVPropeEvents_OnStreamInCloseEventHandler handler) {
            // The steps are those of the open add; the new helper stores the handler in its close
            // delegate field only.
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                    Init();
                ICAVPropeEvents_SinkHelper eventSinkHelper = new ICAVPropeEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnStreamInCloseDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Remove a pending EventSinkHelper, delegate and cookie and Unadvise in still connected
        /// </summary>
        public void remove_OnStreamInClose(ICAVPropeEvents_OnStreamInCloseEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null list here means the connection was already dropped; the call returns
                // without touching the connection point.
                if (m_aEventSinkHelpers != null) {
                    int numEventSinkHelpers = m_aEventSinkHelpers.Count;
                    int key = 0;
                    if (0 < numEventSinkHelpers) {
                        do {
                            ICAVPropeEvents_SinkHelper eventSinkHelper = (ICAVPropeEvents_SinkHelper) m_aEventSinkHelpers[key];
                            // Only helpers whose close field is set can match, so an equal
                            // delegate registered for another event is left in place.
                            if ((eventSinkHelper.m_OnStreamInCloseDelegate != null) && (eventSinkHelper.m_OnStreamInCloseDelegate.Equals(handler) != false)) {
                                m_aEventSinkHelpers.RemoveAt(key);
                                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // The list is shared by all five events. If removing a close
                                // handler empties it, the connection point is released for every
                                // event.
                                if (numEventSinkHelpers <= 1) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            key++;
                        } while (key < numEventSinkHelpers);
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Add a pending EventSinkHelper, delegate and cookie
        /// </summary>
        public void add_OnStreamInRead(ICAVPropeEvents_OnStreamInReadEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try
            {
                // If other events already hold helpers, the existing connection point is reused
                // and Init is skipped.
                if (this.m_ConnectionPoint == null)
                    Init();
                ICAVPropeEvents_SinkHelper eventSinkHelper = new ICAVPropeEvents_SinkHelper();
                int cookie = 0;
                // A read handler receives a separate cookie even when the same object already
                // listens to other events through its own helpers.
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnStreamInReadDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Remove a pending EventSinkHelper, delegate and cookie and Unadvise in still connected
        /// </summary>
        public void remove_OnStreamInRead(ICAVPropeEvents_OnStreamInReadEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if (m_aEventSinkHelpers != null) {
                    int numEventSinkHelpers = m_aEventSinkHelpers.Count;
                    int key = 0;
                    if (0 < numEventSinkHelpers) {
                        do {
                            ICAVPropeEvents_SinkHelper eventSinkHelper = (ICAVPropeEvents_SinkHelper) m_aEventSinkHelpers[key];
                            // A read helper is recognised by its non-null read field; the handler
                            // must equal that delegate by target and method.
                            if ((eventSinkHelper.m_OnStreamInReadDelegate != null) && (eventSinkHelper.m_OnStreamInReadDelegate.Equals(handler) != false)) {
                                m_aEventSinkHelpers.RemoveAt(key);
                                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // The count test uses the pre-removal size: with three helpers
                                // present, removing one leaves two and the connection stays.
                                if (numEventSinkHelpers <= 1) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            key++;
                        } while (key < numEventSinkHelpers);
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Add a pending EventSinkHelper, delegate and cookie
        /// </summary>
        public void add_OnStreamInWrite(ICAVPropeEvents_OnStreamInWriteEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                    Init();
                ICAVPropeEvents_SinkHelper eventSinkHelper = new ICAVPropeEvents_SinkHelper();
                int cookie = 0;
                // Cookies from Advise are stored per helper, so each write handler can be
                // unregistered on its own.
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                eventSinkHelper.m_OnStreamInWriteDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Remove a pending EventSinkHelper, delegate and cookie and Unadvise in still connected
        /// </summary>
        public void remove_OnStreamInWrite(ICAVPropeEvents_OnStreamInWriteEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if (m_aEventSinkHelpers != null) {
                    int numEventSinkHelpers = m_aEventSinkHelpers.Count;
                    int key = 0;
                    if (0 < numEventSinkHelpers) {
                        do {
                            ICAVPropeEvents_SinkHelper eventSinkHelper = (ICAVPropeEvents_SinkHelper) m_aEventSinkHelpers[key];
                            // The search runs from the front, so with duplicates the
                            // earliest-added write helper is the one removed.
                            if ((eventSinkHelper.m_OnStreamInWriteDelegate != null) && (eventSinkHelper.m_OnStreamInWriteDelegate.Equals(handler) != false)) {
                                m_aEventSinkHelpers.RemoveAt(key);
                                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // After this branch both shared fields are null, and the outer
                                // null check turns later removes into no-ops until the next add.
                                if (numEventSinkHelpers <= 1) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            key++;
                        } while (key < numEventSinkHelpers);
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Add a pending EventSinkHelper, delegate and cookie
        /// </summary>
        public void add_OnStreamInSeek(ICAVPropeEvents_OnStreamInSeekEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Calling Init only while the connection point is null keeps an existing
                // connection and its list from being replaced while helpers are registered.
                if (this.m_ConnectionPoint == null)
                    Init();
                ICAVPropeEvents_SinkHelper eventSinkHelper = new ICAVPropeEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
                eventSinkHelper.m_dwCookie = cookie;
                // The seek delegate field is the only field set, so this helper is matched only by
                // the seek remove method.
                eventSinkHelper.m_OnStreamInSeekDelegate = handler;
                m_aEventSinkHelpers.Add(eventSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Remove a pending EventSinkHelper, delegate and cookie and Unadvise in still connected
        /// </summary>
        public void remove_OnStreamInSeek(ICAVPropeEvents_OnStreamInSeekEventHandler handler) {
            System.Threading.Monitor.Enter(this);
            try {
                if (m_aEventSinkHelpers != null) {
                    int numEventSinkHelpers = m_aEventSinkHelpers.Count;
                    int key = 0;
                    if (0 < numEventSinkHelpers) {
                        do {
                            ICAVPropeEvents_SinkHelper eventSinkHelper = (ICAVPropeEvents_SinkHelper) m_aEventSinkHelpers[key];
                            // Helpers added for other events have a null seek field and fail the
                            // first test before Equals is called.
                            if ((eventSinkHelper.m_OnStreamInSeekDelegate != null) && (eventSinkHelper.m_OnStreamInSeekDelegate.Equals(handler) != false)) {
                                m_aEventSinkHelpers.RemoveAt(key);
                                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                                // Releasing the COM reference here and setting the field to null
                                // forces the next add to look the connection point up again.
                                if (numEventSinkHelpers <= 1) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            key++;
                        } while (key < numEventSinkHelpers);
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The constructor only stores the container. No connection point is looked up until the
        /// first add calls Init.
        /// </summary>
        public ICAVPropeEvents_EventProvider(object container) {
            // The argument is cast, not tested, so an object lacking IConnectionPointContainer
            // fails here with an InvalidCastException.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;
        }

        public void Dispose() {
            // Reflection finds the non-public instance Finalize for this type and runs it
            // directly. SuppressFinalize then stops the garbage collector from running it a second
            // time.
            typeof(ICAVPropeEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfaces("AVEditLibOcx.ICAVConverterEvents\x0\x0")]
    [System.Runtime.InteropServices.Guid("615D9771-7E32-41C5-BC28-0116250A9CF4")]
    [System.Runtime.InteropServices.ComImport()]
    public partial class CAVConverterClass : ICAVConverter, CAVConverter, ICAVConverterEvents_Event {
        // Methods
        [System.Runtime.InteropServices.DispId(0xc9), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern bool AVLibLoaded();
        
        /// <summary>
        /// PreserveSig returns the native result as declared, without turning a failing HRESULT
        /// into an exception. DispIds are written in both hex and decimal: 0xc9 is 201, 0xca is 202
        /// and 0xe5 is 229.
        /// </summary>
        [System.Runtime.InteropServices.DispId(239), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddFileToFrameTask([In, MarshalAs(UnmanagedType.BStr)] string AIFileName, [In] CAVPixelFormat APixelFormat, [In] CTOutFrameType AFrameType);
        
        /// <summary>
        /// The input stream is named by a BSTR of private data, while the output is chosen by a
        /// pixel format and a frame type.
        /// </summary>
        [System.Runtime.InteropServices.DispId(240), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddStreamToFrameTask([In, MarshalAs(UnmanagedType.BStr)] string AInPrivateData, [In] CAVPixelFormat APixelFormat, [In] CTOutFrameType AFrameType);
        
        /// <summary>
        /// AddInputFile takes an existing task index and reports success as a bool, unlike the
        /// Add...Task methods, which take no index and return an int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(230), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern bool AddInputFile([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        /// <summary>
        /// The frame rate is a numerator and denominator pair; for example, 30000 over 1001 is
        /// about 29.97. Separate input and output pixel formats are passed.
        /// </summary>
        [System.Runtime.InteropServices.DispId(241), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddFrameToFrameTask([In] CTInFrameType AInFrameType, [In] int AFrameRateNum, [In] int AFrameRateDen, [In] int AFrameSizeWidth, [In] int AFrameSizeHeight, [In] int ABitsPerPixel, [In] CAVPixelFormat AInPixelFormat, [In] CAVPixelFormat AOutPixelFormat, [In] CTOutFrameType AOutFrameType);
        
        [System.Runtime.InteropServices.DispId(235), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddFileToStreamTask([In, MarshalAs(UnmanagedType.BStr)] string AIFileName, [In, MarshalAs(UnmanagedType.BStr)] string AOutPrivateData);
        
        /// <summary>
        /// The frame geometry parameters match those of AddFrameToFrameTask, but the output is a
        /// file name and the single pixel format describes the input frames.
        /// </summary>
        [System.Runtime.InteropServices.DispId(242), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddFrameToFileTask([In] CTInFrameType AInFrameType, [In] int AFrameRateNum, [In] int AFrameRateDen, [In] int AFrameSizeWidth, [In] int AFrameSizeHeight, [In] int ABitsPerPixel, [In] CAVPixelFormat APixelFormat, [In, MarshalAs(UnmanagedType.BStr)] string AOFileName);
        
        [System.Runtime.InteropServices.DispId(243), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddFrameToStreamTask([In] CTInFrameType AInFrameType, [In] int AFrameRateNum, [In] int AFrameRateDen, [In] int AFrameSizeWidth, [In] int AFrameSizeHeight, [In] int ABitsPerPixel, [In] CAVPixelFormat APixelFormat, [In, MarshalAs(UnmanagedType.BStr)] string AOutPrivateData);
        
        /// <summary>
        /// This BSTR-in, bool-out query also uses PreserveSig, so its result comes back unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(244), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern bool EncoderExisted([In, MarshalAs(UnmanagedType.BStr)] string AEncoderName);
        
        [System.Runtime.InteropServices.DispId(204), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddTask([In, MarshalAs(UnmanagedType.BStr)] string AIFileName, [In, MarshalAs(UnmanagedType.BStr)] string AOFileName);
        
        /// <summary>
        /// These Set methods change the output side of the task at ATaskIndex and return a bool
        /// from the native side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(237), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern bool SetOutputFrame([In] int ATaskIndex, [In] CAVPixelFormat APixelFormat, [In] CTOutFrameType AFrameType);
        
        [System.Runtime.InteropServices.DispId(231), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern bool SetOutputFile([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        [System.Runtime.InteropServices.DispId(234), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern bool SetOutputStream([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AOutPrivateData);
        
        [System.Runtime.InteropServices.DispId(238), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddStreamToFileTask([In, MarshalAs(UnmanagedType.BStr)] string AInPrivateData, [In, MarshalAs(UnmanagedType.BStr)] string AOFileName);
        
        [System.Runtime.InteropServices.DispId(236), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern int AddStreamToStreamTask([In, MarshalAs(UnmanagedType.BStr)] string AInPrivateData, [In, MarshalAs(UnmanagedType.BStr)] string AOutPrivateData);
        
        /// <summary>
        /// Methods without PreserveSig return nothing, and the runtime raises any failing HRESULT
        /// they produce as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispId(210), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void ClearTasks();
        
        [System.Runtime.InteropServices.DispId(228), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void StartAndWait();
        
        /// <summary>
        /// DefaultParameterValue records a default of 1 for AThreadCount in the metadata.
        /// </summary>
        [System.Runtime.InteropServices.DispId(213), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void Start([In, DefaultParameterValue(1)] int AThreadCount);
        
        [System.Runtime.InteropServices.DispId(214), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void Pause();
        
        [System.Runtime.InteropServices.DispId(215), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void Resume();
        
        [System.Runtime.InteropServices.DispId(220), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void Wait([In] int WaitTime);
        
        [System.Runtime.InteropServices.DispId(203), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void UnloadAVLib();
        
        /// <summary>
        /// AWaitFor is passed to the native Stop unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(216), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void Stop([In] bool AWaitFor);
        
        /// <summary>
        /// Exchange takes two task indexes, as RemoveTask and the Set methods take one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(211), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void Exchange([In] int ATaskIndex1, [In] int ATaskIndex2);
        
        /// <summary>
        /// LoadAVLib and AVLibLoaded both use PreserveSig, so their bool results arrive without
        /// HRESULT mapping.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0xca), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.InteropServices.PreserveSig]
        public virtual extern bool LoadAVLib([In, MarshalAs(UnmanagedType.BStr)] string APath);
        
        [System.Runtime.InteropServices.DispId(206), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void SetLicenseKey([In, MarshalAs(UnmanagedType.BStr)] string ASeed, [In, MarshalAs(UnmanagedType.BStr)] string ALiscenseKey);
        
        [System.Runtime.InteropServices.DispId(212), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native)]
        public virtual extern void RemoveTask([In] int ATaskIndex);

        // Properties
        [System.Runtime.InteropServices.DispId(0xe5), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.CompilerServices.SpecialName]
        public virtual extern void set_TerminateInfo([In] int ATaskIndex, [In] CTTerminateInfo Value);
        
        /// <summary>
        /// The getter and setter share DispId 0xe5 (229) and the ATaskIndex parameter; with
        /// SpecialName they form one indexed property that is read and written per task.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0xe5), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Native), System.Runtime.CompilerServices.SpecialName]
        public virtual extern CTTerminateInfo get_TerminateInfo([In] int ATaskIndex);
    }
    /// <summary>
    /// Values are int codes passed to the native methods as they are. Members are listed by name,
    /// not by value.
    /// </summary>
    [System.Runtime.InteropServices.Guid("D4C987A0-9967-4A21-B570-20611E8F7BC3")]
    public enum CAVPixelFormat : int {
        // Fields
        CPIX_FMT_ABGR = 0x1d,
        CPIX_FMT_ARGB = 0x1b,
        CPIX_FMT_BGR24 = 3,
        CPIX_FMT_BGR4 = 20,
        CPIX_FMT_BGR4_BYTE = 0x15,
        CPIX_FMT_BGR555BE = 0x31,
        CPIX_FMT_BGR555LE = 50,
        CPIX_FMT_BGR565BE = 0x2f,
        CPIX_FMT_BGR565LE = 0x30,
        CPIX_FMT_BGR8 = 0x13,
        CPIX_FMT_BGRA = 30,
        CPIX_FMT_DXVA2_VLD = 0x3d,
        /// <summary>
        /// Big-endian and little-endian variants sit at adjacent codes, for example 0x1f (31) and
        /// 0x20 (32) here.
        /// </summary>
        CPIX_FMT_GRAY16BE = 0x1f,
        CPIX_FMT_GRAY16LE = 0x20,
        CPIX_FMT_GRAY8 = 8,
        CPIX_FMT_MONOBLACK = 10,
        CPIX_FMT_MONOWHITE = 9,
        /// <summary>
        /// The codes 0 through 61 each appear exactly once among the other members, so 0x3e (62) is
        /// one above the largest of them and equals their count.
        /// </summary>
        CPIX_FMT_NB = 0x3e,
        /// <summary>
        /// The only negative code; it lies outside the 0 to 61 range used by the other members.
        /// </summary>
        CPIX_FMT_NONE = -1,
        CPIX_FMT_NV12 = 0x19,
        CPIX_FMT_NV21 = 0x1a,
        CPIX_FMT_PAL8 = 11,
        CPIX_FMT_RGB24 = 2,
        CPIX_FMT_RGB4 = 0x17,
        CPIX_FMT_RGB48BE = 0x29,
        CPIX_FMT_RGB48LE = 0x2a,
        CPIX_FMT_RGB4_BYTE = 0x18,
        CPIX_FMT_RGB555BE = 0x2d,
        CPIX_FMT_RGB555LE = 0x2e,
        CPIX_FMT_RGB565BE = 0x2b,
        CPIX_FMT_RGB565LE = 0x2c,
        CPIX_FMT_RGB8 = 0x16,
        CPIX_FMT_RGBA = 0x1c,
        CPIX_FMT_UYVY422 = 0x11,
        CPIX_FMT_UYYVYY411 = 0x12,
        CPIX_FMT_VAAPI_IDCT = 0x34,
        CPIX_FMT_VAAPI_MOCO = 0x33,
        CPIX_FMT_VAAPI_VLD = 0x35,
        CPIX_FMT_VDPAU_H264 = 0x24,
        CPIX_FMT_VDPAU_MPEG1 = 0x25,
        CPIX_FMT_VDPAU_MPEG2 = 0x26,
        CPIX_FMT_VDPAU_MPEG4 = 0x3c,
        CPIX_FMT_VDPAU_VC1 = 40,
        CPIX_FMT_VDPAU_WMV3 = 0x27,
        CPIX_FMT_XVMC_MPEG2_IDCT = 0x10,
        CPIX_FMT_XVMC_MPEG2_MC = 15,
        CPIX_FMT_YUV410P = 6,
        CPIX_FMT_YUV411P = 7,
        /// <summary>
        /// This member is 0, so default(CAVPixelFormat) and any unassigned field of this type equal
        /// it, not CPIX_FMT_NONE.
        /// </summary>
        CPIX_FMT_YUV420P = 0,
        CPIX_FMT_YUV420P16BE = 0x37,
        CPIX_FMT_YUV420P16LE = 0x36,
        CPIX_FMT_YUV422P = 4,
        CPIX_FMT_YUV422P16BE = 0x39,
        CPIX_FMT_YUV422P16LE = 0x38,
        CPIX_FMT_YUV440P = 0x21,
        CPIX_FMT_YUV444P = 5,
        CPIX_FMT_YUV444P16BE = 0x3b,
        CPIX_FMT_YUV444P16LE = 0x3a,
        CPIX_FMT_YUVA420P = 0x23,
        CPIX_FMT_YUVJ420P = 12,
        CPIX_FMT_YUVJ422P = 13,
        CPIX_FMT_YUVJ440P = 0x22,
        CPIX_FMT_YUVJ444P = 14,
        CPIX_FMT_YUYV422 = 1,
    }
}
