/*
 * Declares the dispatch-only COM event interface for stream input, along with one .NET delegate
 * type per callback. Each callback is invoked through IDispatch by its DispId and returns its
 * results through by-ref parameters instead of a return value. The delegates declare those results
 * as out, so a handler must assign them before returning. The delegates are ComVisible(false), so
 * they are not exposed to COM.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AVEditLibOcx;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
[Guid("9D29A248-CBF7-41EA-8D03-ECFC30D73DB0")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface ICAVPropeEvents
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(201)]
    void OnStreamInOpen([In][MarshalAs(UnmanagedType.BStr)] string APrivateData, [In] int AFlags, ref bool Ret);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(202)]
    void OnStreamInClose();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(203)]
    void OnStreamInRead([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Buffer, [In] int Count, ref int Ret);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(204)]
    void OnStreamInWrite([In][MarshalAs(UnmanagedType.Struct)] object Buff, [In] int Count, ref int Ret);

    /// <summary>
    /// The 64-bit offset is split into two ints and rebuilt as ((long)high &lt;&lt; 32) |
    /// (uint)low, so 5,000,000,000 arrives as high 1 and low 705,032,704.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(221)]
    void OnStreamInSeek([In] int OffsetLow, [In] int OffsetHigh, [In] CTSeekOrigin Origin, ref int RetLow, ref int RetHigh);
}

[ComVisible(false)]
public delegate void ICAVPropeEvents_OnStreamInOpenEventHandler([In][MarshalAs(UnmanagedType.BStr)] string APrivateData, [In] int AFlags, out bool Ret);

[ComVisible(false)]
public delegate void ICAVPropeEvents_OnStreamInCloseEventHandler();

[ComVisible(false)]
public delegate void ICAVPropeEvents_OnStreamInReadEventHandler([In][Out][MarshalAs(UnmanagedType.Struct)] ref object Buffer, [In] int Count, out int Ret);

[ComVisible(false)]
public delegate void ICAVPropeEvents_OnStreamInWriteEventHandler([In][MarshalAs(UnmanagedType.Struct)] object Buff, [In] int Count, out int Ret);

[ComVisible(false)]
public delegate void ICAVPropeEvents_OnStreamInSeekEventHandler([In] int OffsetLow, [In] int OffsetHigh, [In] CTSeekOrigin Origin, out int RetLow, out int RetHigh);
