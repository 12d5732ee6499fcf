/*
 * Declares the dispatch-only event source interface that the native converter calls on a client
 * sink. Each call is matched to a method by DispId alone. The callbacks report per-task header,
 * frame and close steps, log lines, progress, hooks and termination, and they ask the client to
 * open, read, write, seek and close custom streams. The client returns answers through ref
 * parameters such as Ret, or through the return value where PreserveSig is set. Every 64-bit
 * quantity is split into two int halves, and the order of the High and Low halves differs from one
 * method to another.
 */
namespace AVEditLibOcx
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceType 2 is InterfaceIsIDispatch and TypeLibType 0x1000 is FDispatchable, so calls
    /// arrive through IDispatch::Invoke. As a result, DispIds matter and member order does not. The
    /// DispIds here may repeat those of ICAVConverter because each interface has its own DispId
    /// space.
    /// </summary>
    [InterfaceType((short) 2)]
    [TypeLibType((short) 0x1000)]
    [Guid("CECB965E-2B30-4FA8-8AFE-F216B96122DE")]
    [ComImport]
    public interface ICAVConverterEvents
    {
        /// <summary>
        /// The sink answers by setting Ret. The matching .NET delegate declares this parameter as
        /// out, so every handler must assign it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xd6)]
        void IsInStreamed([In] int ATaskIndex, ref bool Ret);
        [DispId(0xd7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void IsOutStreamed([In] int ATaskIndex, ref bool Ret);
        [DispId(0xda)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnInFrameReadClose([In] int ATaskIndex);
        /// <summary>
        /// ACanvas is a by-ref picture interface that the handler may replace. The 64-bit time
        /// stamp arrives High first, then Low: for example, High=1 and Low=-1 rebuild as
        /// (1&lt;&lt;32) + 0xFFFFFFFF = 8589934591 when Low is read unsigned.
        /// </summary>
        [DispId(0xdb)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.I4)]
        int OnInFrameReadFrameCanvas([In] int ATaskIndex, [In, Out, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")] ref stdole.IPictureDisp ACanvas, [In] int ATimeStampHigh, [In] int ATimeStampLow, [In] int AFrameNumber, [In] int AWidth, [In] int AHeight, [In] int ABitsPerPixel, [In] int ABytesPerLine, [In] int ABytesPerFrame, [In] CAVPixelFormat APixelFormat);
        /// <summary>
        /// UnmanagedType.Struct marshals object as a VARIANT, and In/Out with ref lets the handler
        /// hand a changed VARIANT back to the caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        [DispId(0xdc)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int OnInFrameReadFrameData([In] int ATaskIndex, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object AData, [In] int ATimeStampHigh, [In] int ATimeStampLow, [In] int AFrameNumber, [In] int AWidth, [In] int AHeight, [In] int ABitsPerPixel, [In] int ABytesPerLine, [In] int ABytesPerFrame, [In] CAVPixelFormat APixelFormat);
        [return: MarshalAs(UnmanagedType.I4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xdd)]
        int OnInFrameReadFrameDC([In] int ATaskIndex, [In] int ADC, [In] int ATimeStampHigh, [In] int ATimeStampLow, [In] int AFrameNumber, [In] int AWidth, [In] int AHeight, [In] int ABitsPerPixel, [In] int ABytesPerLine, [In] int ABytesPerFrame, [In] CAVPixelFormat APixelFormat);
        [return: MarshalAs(UnmanagedType.I4)]
        [DispId(0xde)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int OnInFrameReadFrameYUV([In] int ATaskIndex, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object AData, [In] int ATimeStampHigh, [In] int ATimeStampLow, [In] int AFrameNumber, [In] int AWidth, [In] int AHeight, [In] int ABitsPerPixel, [In] int ABytesPerLine, [In] int ABytesPerFrame, [In] CAVPixelFormat APixelFormat);
        [DispId(0xd9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnInFrameReadHeader([In] int ATaskIndex);
        /// <summary>
        /// Keyed by AThreadID rather than a task index, so log lines are not tied to a task through
        /// this signature.
        /// </summary>
        [DispId(0xd8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnLog([In] int AThreadID, [In] CLogLevel ALogLevel, [In, MarshalAs(UnmanagedType.BStr)] string ALogMsg);
        /// <summary>
        /// Here the split PTS arrives Low first, the opposite order from the frame-read events. The
        /// result is a VARIANT_BOOL because of PreserveSig with VariantBool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xe2)]
        bool OnAudioHook([In] int ATaskIndex, [In] int APTSLow, [In] int APTSHigh, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object ASample, [In] int ASize, [In] int ASampleRate, [In] int AChannels, [In] CSampleFormat ASampleFormat);
        [DispId(0xe0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnOutFrameWriteClose([In] int ATaskIndex);
        /// <summary>
        /// AData is in-only, so changes the handler makes to it are not passed back. The PTS halves
        /// arrive High before Low.
        /// </summary>
        [DispId(0xe1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnOutFrameWriteFrame([In] int ATaskIndex, [In] CAVPixelFormat APixelFormat, [In] int AWidth, [In] int AHeight, [In] int AFrameNumber, [In] int APTSHigh, [In] int APTSLow, [In, MarshalAs(UnmanagedType.Struct)] object AData, [In] int ASize, [In] int AStreamIndex, [In] int AFlags, [In] CTOutFrameType AFrameType);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xdf)]
        void OnOutFrameWriteHeader([In] int ATaskIndex);
        [DispId(0xcd)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamInClose([In] int ATaskIndex);
        /// <summary>
        /// The handler fills the by-ref Buffer VARIANT with up to Count bytes and reports a count
        /// through Ret.
        /// </summary>
        [DispId(0xce)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamInRead([In] int ATaskIndex, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Buffer, [In] int Count, ref int Ret);
        /// <summary>
        /// The requested offset is OffsetHigh&lt;&lt;32 plus the unsigned OffsetLow; for example,
        /// High=1 and Low=16 give 4294967312. The resulting position goes back split the same way
        /// into RetLow and RetHigh.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xd0)]
        void OnStreamInSeek([In] int ATaskIndex, [In] int OffsetLow, [In] int OffsetHigh, [In] CTSeekOrigin Origin, ref int RetLow, ref int RetHigh);
        /// <summary>
        /// Buff is passed in only, and Ret carries the handler's count back to the caller.
        /// </summary>
        [DispId(0xcf)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamInWrite([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.Struct)] object Buff, [In] int Count, ref int Ret);
        /// <summary>
        /// APrivateData carries the string that was given when the stream task was added, and Ret
        /// reports whether the open succeeded.
        /// </summary>
        [DispId(0xcc)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamInOpen([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string APrivateData, [In] int AFlags, ref bool Ret);
        /// <summary>
        /// DispId 210 is decimal; it equals 0xd2 and falls between OnStreamOutOpen (0xd1) and
        /// OnStreamOutRead (0xd3).
        /// </summary>
        [DispId(210)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamOutClose([In] int ATaskIndex);
        [DispId(0xd3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamOutRead([In] int ATaskIndex, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Buffer, [In] int Count, ref int Ret);
        [DispId(0xd5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamOutSeek([In] int ATaskIndex, [In] int OffsetLow, [In] int OffsetHigh, [In] CTSeekOrigin Origin, ref int RetLow, ref int RetHigh);
        [DispId(0xd4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamOutWrite([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.Struct)] object Buffer, [In] int Count, ref int Ret);
        [DispId(0xd1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStreamOutOpen([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string APrivateData, [In] int AFlags, ref bool Ret);
        /// <summary>
        /// ABitmapData is an in/out VARIANT, and AStopHook is a by-ref bool that the handler can
        /// set to pass a flag back. The PTS halves arrive Low first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xe3)]
        bool OnVideoInputHook([In] int ATaskIndex, [In] int AFrameNumber, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object ABitmapData, [In] int ABitmapWidth, [In] int ABitmapHeight, [In] int ABitmapSize, [In] int APTSLow, [In] int APTSHigh, [In] bool AUpdate, [In, Out] ref bool AStopHook);
        /// <summary>
        /// Has the same signature as OnVideoInputHook and differs only by DispId 0xe4.
        /// </summary>
        [DispId(0xe4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool OnVideoOutputHook([In] int ATaskIndex, [In] int AFrameNumber, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object ABitmapData, [In] int ABitmapWidth, [In] int ABitmapHeight, [In] int ABitmapSize, [In] int APTSLow, [In] int APTSHigh, [In] bool AUpdate, [In, Out] ref bool AStopHook);
        /// <summary>
        /// Three 64-bit values arrive split Low then High: current duration, current size and total
        /// duration. Each value is rebuilt as High&lt;&lt;32 plus the unsigned Low.
        /// </summary>
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnProgressInfo([In] int ATaskIndex, [In] float ABitrate, [In] int ACurrentDurationLow, [In] int ACurrentDurationHigh, [In] int ACurrentSizeLow, [In] int ACurrentSizeHigh, [In] int AFileIndex, [In] int AFPS, [In] int AFrameNumber, [In] float AQuality, [In] int ATotalDurationLow, [In] int ATotalDurationHigh);
        /// <summary>
        /// AException and AExceptionMsg describe an error, and AFinished is a separate flag, so
        /// both can be reported in the same call.
        /// </summary>
        [DispId(0xca)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnTerminateInfo([In] int ATaskIndex, [In] bool AException, [In, MarshalAs(UnmanagedType.BStr)] string AExceptionMsg, [In] bool AFinished);
    }
}
