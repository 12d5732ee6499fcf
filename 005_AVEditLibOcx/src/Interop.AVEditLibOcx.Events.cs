namespace AVEditLibOcx {
  using System;
  using System.Runtime.InteropServices;
  using System.Threading;
  using System.Collections;

  // These three enums stand again, fuller, in Interop.AVEditLibOcx.Types.cs, which is built.
#if false
  /// <summary>
  /// These values cross COM as integers and must match the native component, so they must not be
  /// renumbered.
  /// </summary>
  public enum CLogLevel {
    LOG_LEVEL_NONE = 0,
    LOG_LEVEL_DEBUG = 1,
    LOG_LEVEL_INFO = 2,
    LOG_LEVEL_WARNING = 3,
    LOG_LEVEL_ERROR = 4,
    LOG_LEVEL_ALARM = 5,
  }

  /// <summary>
  /// The native component reports play states by these integer values, so the numbers must stay as
  /// they are.
  /// </summary>
  public enum CTPlayState {
    PS_STOP = 0,
    PS_PLAY = 1,
    PS_PAUSE = 2,
    PS_CLOSE = 3,
    PS_OPEN = 4,
    PS_END = 5,
    PS_STEP = 6,
    PS_RESET = 7,
  }

  /// <summary>
  /// The seek callbacks receive this origin as an integer from the native side, so its values must
  /// stay fixed.
  /// </summary>
  public enum CTSeekOrigin {
    FROM_START = 0,
    FROM_CURR = 1,
    FROM_END = 2,
  }

#endif

  /// <summary>
  /// One instance exists per registered handler, and only one of its delegate fields is ever set.
  /// ClassInterfaceType.None exposes only the implemented event interface to COM, and FHidden keeps
  /// the type out of type library browsers.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class ICAVPlayerEvents_SinkHelper: ICAVPlayerEvents {
    public ICAVPlayerEvents_OnFileOpenEventHandler m_OnFileOpenDelegate;
    public ICAVPlayerEvents_OnPositionEventHandler m_OnPositionDelegate;
    public ICAVPlayerEvents_OnStateEventHandler m_OnStateDelegate;
    public ICAVPlayerEvents_OnLogEventHandler m_OnLogDelegate;
    public ICAVPlayerEvents_OnStreamOpenEventHandler m_OnStreamOpenDelegate;
    public ICAVPlayerEvents_OnStreamCloseEventHandler m_OnStreamCloseDelegate;
    public ICAVPlayerEvents_OnStreamReadEventHandler m_OnStreamReadDelegate;
    public ICAVPlayerEvents_OnStreamWriteEventHandler m_OnStreamWriteDelegate;
    public ICAVPlayerEvents_OnStreamSeekEventHandler m_OnStreamSeekDelegate;
    public ICAVPlayerEvents_OnAudioHookEventHandler m_OnAudioHookDelegate;
    public ICAVPlayerEvents_OnVideoHookEventHandler m_OnVideoHookDelegate;
    public int m_dwCookie;

    /// <summary>
    /// The COM side passes the results by ref, but the handler takes them as out, so a handler must
    /// assign both. With no handler, the values the native side passed go back unchanged.
    /// </summary>
    public void OnFileOpen(int arg1, int arg2, int arg3, int arg4, ref int result1, ref int result2) {
      if (m_OnFileOpenDelegate != null) {
        m_OnFileOpenDelegate(arg1, arg2, arg3, arg4, out  result1, out  result2);
        return;
      }
    }

    public void OnPosition(int arg1, int arg2) {
      if (m_OnPositionDelegate != null) {
        m_OnPositionDelegate(arg1, arg2);
        return;
      }
    }

    public void OnState(CTPlayState state) {
      if (m_OnStateDelegate != null) {
        m_OnStateDelegate(state);
        return;
      }
    }

    public void OnLog(int code, CLogLevel level, string message) {
      if (m_OnLogDelegate != null) {
        m_OnLogDelegate(code, level, message);
        return;
      }
    }

    /// <summary>
    /// success is out for the handler, so a handler must assign it. Without a handler, the caller's
    /// value stands.
    /// </summary>
    public void OnStreamOpen(string path, int mode, ref bool success) {
      if (m_OnStreamOpenDelegate != null) {
        m_OnStreamOpenDelegate(path, mode, out  success);
        return;
      }
    }

    public void OnStreamClose() {
      if (m_OnStreamCloseDelegate != null) {
        m_OnStreamCloseDelegate();
        return;
      }
    }

    /// <summary>
    /// The buffer is passed by ref so a handler can hand back a different object. bytesRead is out
    /// for the handler, so it must always be set.
    /// </summary>
    public void OnStreamRead(ref object buffer, int size, ref int bytesRead) {
      if (m_OnStreamReadDelegate != null) {
        m_OnStreamReadDelegate(ref  buffer, size, out  bytesRead);
        return;
      }
    }

    /// <summary>
    /// Unlike the read callback, the buffer here is passed by value. A handler can read it but
    /// cannot replace it for the caller.
    /// </summary>
    public void OnStreamWrite(object buffer, int size, ref int bytesWritten) {
      if (m_OnStreamWriteDelegate != null) {
        m_OnStreamWriteDelegate(buffer, size, out  bytesWritten);
        return;
      }
    }

    /// <summary>
    /// The handler must assign both results. Without a handler, the caller's ref values are
    /// returned as given.
    /// </summary>
    public void OnStreamSeek(int arg1, int arg2, CTSeekOrigin origin, ref int result1, ref int result2) {
      if (m_OnStreamSeekDelegate != null) {
        m_OnStreamSeekDelegate(arg1, arg2, origin, out  result1, out  result2);
        return;
      }
    }

    /// <summary>
    /// Returns false when no handler is attached. The buffer passes by ref, so a handler may
    /// replace it.
    /// </summary>
    public bool OnAudioHook(int arg1, int arg2, ref object buffer, int arg4, int arg5, int arg6) {
      return m_OnAudioHookDelegate != null? m_OnAudioHookDelegate(arg1, arg2, ref  buffer, arg4, arg5, arg6) : false;
    }

    /// <summary>
    /// With no handler this returns false and leaves both buffer and handled as the caller passed
    /// them. handled is ref, not out, so a handler may leave it unchanged.
    /// </summary>
    public bool OnVideoHook(ref object buffer, int arg2, int arg3, int arg4, int arg5, int arg6, ref bool handled) {
      return m_OnVideoHookDelegate != null? m_OnVideoHookDelegate(ref  buffer, arg2, arg3, arg4, arg5, arg6, ref  handled) : false;
    }

    /// <summary>
    /// The constructor is internal, so only this assembly creates sinks. The cookie stays 0 until
    /// Advise supplies the real one.
    /// </summary>
    internal ICAVPlayerEvents_SinkHelper() {
      m_dwCookie = 0;
      m_OnFileOpenDelegate = null;
      m_OnPositionDelegate = null;
      m_OnStateDelegate = null;
      m_OnLogDelegate = null;
      m_OnStreamOpenDelegate = null;
      m_OnStreamCloseDelegate = null;
      m_OnStreamReadDelegate = null;
      m_OnStreamWriteDelegate = null;
      m_OnStreamSeekDelegate = null;
      m_OnAudioHookDelegate = null;
      m_OnVideoHookDelegate = null;
    }

  }

  /// <summary>
  /// This class follows the same one-helper-per-handler pattern as the player sink, here for the
  /// stream-in callbacks.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class ICAVPropeEvents_SinkHelper: ICAVPropeEvents {
    public ICAVPropeEvents_OnStreamInOpenEventHandler m_OnStreamInOpenDelegate;
    public ICAVPropeEvents_OnStreamInCloseEventHandler m_OnStreamInCloseDelegate;
    public ICAVPropeEvents_OnStreamInReadEventHandler m_OnStreamInReadDelegate;
    public ICAVPropeEvents_OnStreamInWriteEventHandler m_OnStreamInWriteDelegate;
    public ICAVPropeEvents_OnStreamInSeekEventHandler m_OnStreamInSeekDelegate;
    public int m_dwCookie;

    /// <summary>
    /// success must be assigned by the handler. Without a handler, the caller's value stands.
    /// </summary>
    public void OnStreamInOpen(string path, int mode, ref bool success) {
      if (m_OnStreamInOpenDelegate != null) {
        m_OnStreamInOpenDelegate(path, mode, out  success);
        return;
      }
    }

    public void OnStreamInClose() {
      if (m_OnStreamInCloseDelegate != null) {
        m_OnStreamInCloseDelegate();
        return;
      }
    }

    /// <summary>
    /// The buffer can be replaced by the handler. bytesRead must always be assigned by it.
    /// </summary>
    public void OnStreamInRead(ref object buffer, int size, ref int bytesRead) {
      if (m_OnStreamInReadDelegate != null) {
        m_OnStreamInReadDelegate(ref  buffer, size, out  bytesRead);
        return;
      }
    }

    public void OnStreamInWrite(object buffer, int size, ref int bytesWritten) {
      if (m_OnStreamInWriteDelegate != null) {
        m_OnStreamInWriteDelegate(buffer, size, out  bytesWritten);
        return;
      }
    }

    /// <summary>
    /// Both results must be assigned by the handler. Without a handler, the caller's values are
    /// returned unchanged.
    /// </summary>
    public void OnStreamInSeek(int arg1, int arg2, CTSeekOrigin origin, ref int result1, ref int result2) {
      if (m_OnStreamInSeekDelegate != null) {
        m_OnStreamInSeekDelegate(arg1, arg2, origin, out  result1, out  result2);
        return;
      }
    }

    /// <summary>
    /// The cookie stays 0 until Advise supplies one.
    /// </summary>
    internal ICAVPropeEvents_SinkHelper() {
      m_dwCookie = 0;
      m_OnStreamInOpenDelegate = null;
      m_OnStreamInCloseDelegate = null;
      m_OnStreamInReadDelegate = null;
      m_OnStreamInWriteDelegate = null;
      m_OnStreamInSeekDelegate = null;
    }

  }

  internal sealed partial class ICAVPlayerEvents_EventProvider: ICAVPlayerEvents_Event, IDisposable {
    /// <summary>
    /// The container is kept for the provider's whole lifetime, so Init can look up the connection
    /// point again after it has been released.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// This list holds the sink helpers in the order they were added. Each entry corresponds to one
    /// live Advise cookie.
    /// </summary>
    private ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// This field is null whenever no handler is attached. It is released with ReleaseComObject
    /// when the last handler is removed.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    private void Init() {
      System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
      // Init finds the connection point for the player event interface by the interface ID built
      // from these bytes, and creates the list of sink helpers. The add_ methods use both right
      // after this call, so both must be set before Init returns.
      Guid _param1 = new Guid(new byte[] {225, 54, 121, 221, 196, 35, 212, 78, 190, 191, 226, 250, 69, 100, 195, 237});
      m_ConnectionPointContainer.FindConnectionPoint(ref _param1, out tmp);
      m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
      m_aEventSinkHelpers = new ArrayList();
    }

    public void add_OnFileOpen(ICAVPlayerEvents_OnFileOpenEventHandler handler) {
      // Every add_ and remove_ method locks this same instance, so changes to the list and the
      // connection point are serialized across threads. The sink callbacks themselves do not take
      // this lock.
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        // The connection point is null before the first add and again after the last handler is
        // removed. In either case it is looked up again here.
        if (m_ConnectionPoint == null) {
          Init();
        }
        // Each handler gets its own sink helper and its own Advise call. The native side calls
        // every advised sink, and each sink invokes only the one delegate field set on it. Adding
        // the same handler twice makes it run twice per event.
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        // The cookie is kept on the helper so that the remove_ method can Unadvise exactly this
        // sink and no other.
        eventSinkHelper.m_dwCookie = cookie;
        // The delegate is assigned only after Advise returns. An event raised in between finds the
        // field null, and the sink method returns without calling anything.
        eventSinkHelper.m_OnFileOpenDelegate = handler;
        // If Advise throws, this line is not reached and the helper is never listed. The finally
        // block still releases the lock.
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnFileOpen(ICAVPlayerEvents_OnFileOpenEventHandler handler) {
      Monitor.Enter(this);
      try {
        // The list is null before any add and after the last removal. Removing in either state
        // does nothing. Removing a handler that was never added walks the whole list and changes
        // nothing.
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              // Delegates match on equality, meaning the same target and method, not on reference.
              // Only the first matching helper is removed. A handler added twice therefore needs
              // two removals.
              if (eventSinkHelper.m_OnFileOpenDelegate != null && eventSinkHelper.m_OnFileOpenDelegate.Equals(handler) != false) {
                // The helper is taken out of the list before Unadvise. If Unadvise throws, the
                // list still no longer holds it, and the finally block still releases the lock.
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                // count is read before RemoveAt, so count <= 1 means the removed helper was the
                // last one. For example, with count 1 the list is now empty. The connection point
                // is then released and both fields are set to null, so the next add_ call runs
                // Init again against the stored container.
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnPosition(ICAVPlayerEvents_OnPositionEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnPositionDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnPosition(ICAVPlayerEvents_OnPositionEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnPositionDelegate != null && eventSinkHelper.m_OnPositionDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnState(ICAVPlayerEvents_OnStateEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnStateDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnState(ICAVPlayerEvents_OnStateEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnStateDelegate != null && eventSinkHelper.m_OnStateDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnLog(ICAVPlayerEvents_OnLogEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnLogDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnLog(ICAVPlayerEvents_OnLogEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnLogDelegate != null && eventSinkHelper.m_OnLogDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnStreamOpen(ICAVPlayerEvents_OnStreamOpenEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnStreamOpenDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnStreamOpen(ICAVPlayerEvents_OnStreamOpenEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnStreamOpenDelegate != null && eventSinkHelper.m_OnStreamOpenDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnStreamClose(ICAVPlayerEvents_OnStreamCloseEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnStreamCloseDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnStreamClose(ICAVPlayerEvents_OnStreamCloseEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnStreamCloseDelegate != null && eventSinkHelper.m_OnStreamCloseDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnStreamRead(ICAVPlayerEvents_OnStreamReadEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnStreamReadDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnStreamRead(ICAVPlayerEvents_OnStreamReadEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnStreamReadDelegate != null && eventSinkHelper.m_OnStreamReadDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnStreamWrite(ICAVPlayerEvents_OnStreamWriteEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnStreamWriteDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnStreamWrite(ICAVPlayerEvents_OnStreamWriteEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnStreamWriteDelegate != null && eventSinkHelper.m_OnStreamWriteDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnStreamSeek(ICAVPlayerEvents_OnStreamSeekEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnStreamSeekDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnStreamSeek(ICAVPlayerEvents_OnStreamSeekEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnStreamSeekDelegate != null && eventSinkHelper.m_OnStreamSeekDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnAudioHook(ICAVPlayerEvents_OnAudioHookEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnAudioHookDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnAudioHook(ICAVPlayerEvents_OnAudioHookEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnAudioHookDelegate != null && eventSinkHelper.m_OnAudioHookDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void add_OnVideoHook(ICAVPlayerEvents_OnVideoHookEventHandler handler) {
      Monitor.Enter(this);
      try {
        ICAVPlayerEvents_SinkHelper eventSinkHelper;
        int cookie;
        if (m_ConnectionPoint == null) {
          Init();
        }
        eventSinkHelper = new ICAVPlayerEvents_SinkHelper();
        m_ConnectionPoint.Advise(eventSinkHelper, out cookie);
        eventSinkHelper.m_dwCookie = cookie;
        eventSinkHelper.m_OnVideoHookDelegate = handler;
        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
      finally {
        Monitor.Exit(this);
      }
    }

    public void remove_OnVideoHook(ICAVPlayerEvents_OnVideoHookEventHandler handler) {
      Monitor.Enter(this);
      try {
        if (m_aEventSinkHelpers != null) {
          int count = m_aEventSinkHelpers.Count;
          int cookie;
          int index = 0;
          if (0 < count) {
            do {
              ICAVPlayerEvents_SinkHelper eventSinkHelper = (ICAVPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
              if (eventSinkHelper.m_OnVideoHookDelegate != null && eventSinkHelper.m_OnVideoHookDelegate.Equals(handler) != false) {
                m_aEventSinkHelpers.RemoveAt(index);
                cookie = eventSinkHelper.m_dwCookie;
                m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
                if (count <= 1) {
                  System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                  m_ConnectionPoint = null;
                  m_aEventSinkHelpers = null;
                }
                break;
              }
              index = index + 1;
            } while (index < count);
          }
        }
      }
      finally {
        Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The explicit cast throws InvalidCastException if the object does not implement
    /// IConnectionPointContainer. No connection is made here; it waits until the first handler is
    /// added.
    /// </summary>
    public ICAVPlayerEvents_EventProvider(object container) {
      m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
    }

    /// <summary>
    /// SuppressFinalize comes after Finalize, so the cleanup is not run a second time when the
    /// object is collected.
    /// </summary>
    public void Dispose() {
      typeof(ICAVPlayerEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
      GC.SuppressFinalize(this);
    }

  }

}
