// Parts of the COM interop of the ActiveX video library that the other files name but that were missing:
// the player interfaces, the coclass interfaces, the event delegates and the .NET event interfaces with
// their implementation in the event providers. Written from their callers (sink helpers, providers, classes).
namespace AVEditLibOcx
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>The player's own interface: the members of CAVPlayerClass. No caller names its interface id.</summary>
    public interface ICAVPlayer
    {
        /// <summary>
        /// The three library members return a bool. LoadAVLib's path is marshalled as a BSTR, the
        /// COM string type, and [In] marks it as passed only from the caller to the player.
        /// </summary>
        bool AVLibLoaded();
        bool LoadAVLib([In()] [MarshalAs(UnmanagedType.BStr)] string APath);
        bool UnloadAVLib();
        /// <summary>
        /// Open takes a file name, an int screen handle and a flag for starting paused.
        /// </summary>
        bool Open([In()] [MarshalAs(UnmanagedType.BStr)] string AFileName, [In()] int AScreenHandle, [In()] bool APaused);
        /// <summary>
        /// AWaitForStop chooses whether Stop waits; Pause, Resume, TogglePause, ToggleAudioDisplay
        /// and StepToNextFrame take no arguments.
        /// </summary>
        void Stop([In()] bool AWaitForStop);
        void Pause();
        void Resume();
        void TogglePause();
        void ToggleAudioDisplay();
        void StepToNextFrame();
        /// <summary>
        /// Seek takes a 64-bit absolute position and SeekRelative a double offset. Both take
        /// CSeekFlag flags; this declaration does not fix the unit of either value.
        /// </summary>
        void Seek([In()] long APTS, [In()] CSeekFlag ASeekFlags);
        void SeekRelative([In()] double ADelta, [In()] CSeekFlag ASeekFlags);
        /// <summary>
        /// UpdateScreenPosition takes no arguments and relies on the player's own state.
        /// </summary>
        void UpdateScreenPosition();
        /// <summary>
        /// The seed comes first and the key second. Both are BSTR strings.
        /// </summary>
        void SetLicenseKey([In()] [MarshalAs(UnmanagedType.BStr)] string ASeed, [In()] [MarshalAs(UnmanagedType.BStr)] string ALicenseKey);
        /// <summary>
        /// SetLogPath and SaveCurrentFrame each take a single file name as a BSTR.
        /// </summary>
        void SetLogPath([In()] [MarshalAs(UnmanagedType.BStr)] string AFileName);
        void SaveCurrentFrame([In()] [MarshalAs(UnmanagedType.BStr)] string AFileName);
        /// <summary>
        /// OpenStream takes the same handle and paused flag as Open, but a data string in place of
        /// a file name.
        /// </summary>
        bool OpenStream([In()] [MarshalAs(UnmanagedType.BStr)] string APrivateData, [In()] int AScreenHandle, [In()] bool APaused);
    }

    /// <summary>Interface id as ICAVPlayerEvents_EventProvider.Init looks it up.</summary>
    [ComImport, Guid("DD7936E1-23C4-4ED4-BEBF-E2FA4564C3ED"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICAVPlayerEvents
    {
        /// <summary>
        /// Because this is an IDispatch interface, the player calls these sink methods through
        /// dispatch. A ref parameter lets the handler hand a value back, and the matching delegates
        /// declare those parameters as out.
        /// </summary>
        void OnFileOpen(int arg1, int arg2, int arg3, int arg4, ref int result1, ref int result2);
        /// <summary>
        /// OnPosition and OnState only deliver values and return nothing.
        /// </summary>
        void OnPosition(int arg1, int arg2);
        void OnState(CTPlayState state);
        /// <summary>
        /// OnLog passes a numeric code, a CLogLevel and the message text. The converter's OnLog
        /// delegate has the same shape with an Index in front.
        /// </summary>
        void OnLog(int code, CLogLevel level, string message);
        /// <summary>
        /// OnStreamOpen returns its success through the ref bool.
        /// </summary>
        void OnStreamOpen(string path, int mode, ref bool success);
        /// <summary>
        /// OnStreamClose has no parameters.
        /// </summary>
        void OnStreamClose();
        /// <summary>
        /// OnStreamRead takes the buffer and the count it reports back by ref. OnStreamWrite takes
        /// its buffer by value and reports its count through ref.
        /// </summary>
        void OnStreamRead(ref object buffer, int size, ref int bytesRead);
        void OnStreamWrite(object buffer, int size, ref int bytesWritten);
        /// <summary>
        /// OnStreamSeek passes two ints and a CTSeekOrigin and returns two ints through ref.
        /// </summary>
        void OnStreamSeek(int arg1, int arg2, CTSeekOrigin origin, ref int result1, ref int result2);
        /// <summary>
        /// The two hooks are the only sink members with a return value, and both take the buffer by
        /// ref.
        /// </summary>
        bool OnAudioHook(int arg1, int arg2, ref object buffer, int arg4, int arg5, int arg6);
        /// <summary>
        /// OnVideoHook also reports a ref bool handled back to the player.
        /// </summary>
        bool OnVideoHook(ref object buffer, int arg2, int arg3, int arg4, int arg5, int arg6, ref bool handled);
    }

    /// <summary>
    /// ComVisible(false) keeps these converter delegates out of the COM type view, and each one
    /// receives an int Index first. OnProgressInfo delivers percent and quality as floats, splits
    /// elapsed and remaining time into seconds, minutes and hours, and adds frame rate, file size
    /// and a send count.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnProgressInfoEventHandler(int Index, float Percent, int ElapsedSec, int ElapsedMin, int ElapsedHour, int RemainSec, int RemainMin, int RemainHour, int FrameRate, float Quality, int FileSize, int VideoSendNum);
    /// <summary>
    /// The Successful and Aborted flags arrive together with Path, so a handler reads both flags to
    /// judge the end of a run.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnTerminateInfoEventHandler(int Index, bool Successful, string Path, bool Aborted);
    /// <summary>
    /// The open delegates return their result through out bool Ret, and C# requires every handler
    /// to assign it before returning.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamInOpenEventHandler(int Index, string Url, int Flags, out bool Ret);
    /// <summary>
    /// The close delegates for input and output take only Index.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamInCloseEventHandler(int Index);
    /// <summary>
    /// Read handlers get PData by ref, so they can replace the buffer object, and must assign
    /// RetSize.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamInReadEventHandler(int Index, ref object PData, int Size, out int RetSize);
    /// <summary>
    /// Write handlers get PData by value and must assign RetSize.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamInWriteEventHandler(int Index, object PData, int Size, out int RetSize);
    /// <summary>
    /// Seek handlers receive Offset, Whence and a CTSeekOrigin, and must assign both RetPos and
    /// RetSize.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamInSeekEventHandler(int Index, int Offset, int Whence, CTSeekOrigin SeekOrigin, out int RetPos, out int RetSize);
    /// <summary>
    /// The output stream delegates repeat the input set with the same signatures, so one handler
    /// method can serve both the input and the output event.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamOutOpenEventHandler(int Index, string Url, int Flags, out bool Ret);
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamOutCloseEventHandler(int Index);
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamOutReadEventHandler(int Index, ref object PData, int Size, out int RetSize);
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamOutWriteEventHandler(int Index, object PData, int Size, out int RetSize);
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnStreamOutSeekEventHandler(int Index, int Offset, int Whence, CTSeekOrigin SeekOrigin, out int RetPos, out int RetSize);
    /// <summary>
    /// The converter's OnLog has no numeric code; it passes Index, level and text.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnLogEventHandler(int Index, CLogLevel Level, string Msg);
    /// <summary>
    /// The frame-read header and close delegates take only Index.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnInFrameReadHeaderEventHandler(int Index);
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnInFrameReadCloseEventHandler(int Index);
    /// <summary>
    /// The four OnInFrameReadFrame delegates share one parameter tail (width, height, data type,
    /// length, line size, time stamp, duration, key frame, pixel format) and return an int. This
    /// one receives the frame as an IPictureDisp by ref.
    /// </summary>
    [ComVisible(false)] public delegate int ICAVConverterEvents_OnInFrameReadFrameCanvasEventHandler(int Index, ref stdole.IPictureDisp Image, int Width, int Height, int VideoDataType, int VideoDataLen, int LineSize, int TimeStamp, int Duration, int KeyFram, CAVPixelFormat PixelFormat);
    /// <summary>
    /// The Data variant takes a pixel object by ref.
    /// </summary>
    [ComVisible(false)] public delegate int ICAVConverterEvents_OnInFrameReadFrameDataEventHandler(int Index, ref object PixelBits, int Width, int Height, int VideoDataType, int VideoDataLen, int LineSize, int TimeStamp, int Duration, int KeyFram, CAVPixelFormat PixelFormat);
    /// <summary>
    /// The DC variant takes an int device-context value and has no ref parameter.
    /// </summary>
    [ComVisible(false)] public delegate int ICAVConverterEvents_OnInFrameReadFrameDCEventHandler(int Index, int DC, int Width, int Height, int VideoDataType, int VideoDataLen, int LineSize, int TimeStamp, int Duration, int KeyFram, CAVPixelFormat PixelFormat);
    /// <summary>
    /// The YUV variant has the same signature as the Data variant, so the event name alone tells
    /// the two apart.
    /// </summary>
    [ComVisible(false)] public delegate int ICAVConverterEvents_OnInFrameReadFrameYUVEventHandler(int Index, ref object PixelBits, int Width, int Height, int VideoDataType, int VideoDataLen, int LineSize, int TimeStamp, int Duration, int KeyFram, CAVPixelFormat PixelFormat);
    /// <summary>
    /// The write-side header and close delegates also take only Index.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnOutFrameWriteHeaderEventHandler(int Index);
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnOutFrameWriteCloseEventHandler(int Index);
    /// <summary>
    /// OnOutFrameWriteFrame receives PixelBits by value, orders its parameters differently from the
    /// read side, adds a CTOutFrameType and returns nothing.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVConverterEvents_OnOutFrameWriteFrameEventHandler(int Index, CAVPixelFormat PixelFormat, int Width, int Height, int TimeStamp, int Duration, int KeyFram, object PixelBits, int VideoDataType, int VideoDataLen, int LineSize, CTOutFrameType FrameType);
    /// <summary>
    /// The audio hook returns bool, takes the sample buffer by ref and describes it by channel
    /// count, sample size, sample count and CSampleFormat.
    /// </summary>
    [ComVisible(false)] public delegate bool ICAVConverterEvents_OnAudioHookEventHandler(int Index, int PacketIndex, int StreamIndex, ref object ByteBuffer, int ChannleCount, int SampleSize, int SampleCount, CSampleFormat SampleFormat);
    /// <summary>
    /// The video hooks return bool, take the frame by ref, receive IsComplete by value and hand
    /// back a ref bool IsUsed.
    /// </summary>
    [ComVisible(false)] public delegate bool ICAVConverterEvents_OnVideoInputHookEventHandler(int Index, int FrameType, ref object VideoFrame, int Width, int Height, int LineSize, int KeyFrame, int TimeStamp, bool IsComplete, ref bool IsUsed);
    [ComVisible(false)] public delegate bool ICAVConverterEvents_OnVideoOutputHookEventHandler(int Index, int FrameType, ref object VideoFrame, int Width, int Height, int LineSize, int KeyFrame, int TimeStamp, bool IsComplete, ref bool IsUsed);

    /// <summary>
    /// The player delegates match ICAVPlayerEvents one to one. Where the sink passes result1,
    /// result2, success, bytesRead or bytesWritten by ref, the delegate uses out, so every handler
    /// must assign them.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnFileOpenEventHandler(int arg1, int arg2, int arg3, int arg4, out int result1, out int result2);
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnPositionEventHandler(int arg1, int arg2);
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnStateEventHandler(CTPlayState state);
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnLogEventHandler(int code, CLogLevel level, string message);
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnStreamOpenEventHandler(string path, int mode, out bool success);
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnStreamCloseEventHandler();
    /// <summary>
    /// buffer stays ref here, so a read handler can set the object the player then receives.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnStreamReadEventHandler(ref object buffer, int size, out int bytesRead);
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnStreamWriteEventHandler(object buffer, int size, out int bytesWritten);
    /// <summary>
    /// A seek handler must assign both out ints.
    /// </summary>
    [ComVisible(false)] public delegate void ICAVPlayerEvents_OnStreamSeekEventHandler(int arg1, int arg2, CTSeekOrigin origin, out int result1, out int result2);
    /// <summary>
    /// The hooks keep ref for their buffers and, for the video hook, for handled, so the handler
    /// both sees and may change those values.
    /// </summary>
    [ComVisible(false)] public delegate bool ICAVPlayerEvents_OnAudioHookEventHandler(int arg1, int arg2, ref object buffer, int arg4, int arg5, int arg6);
    [ComVisible(false)] public delegate bool ICAVPlayerEvents_OnVideoHookEventHandler(ref object buffer, int arg2, int arg3, int arg4, int arg5, int arg6, ref bool handled);

    /// <summary>
    /// CAVConverter inherits this .NET event view of the converter, so code holding a CAVConverter
    /// reference attaches handlers with += and removes them with -=. ComVisible(false) keeps it out
    /// of COM.
    /// </summary>
    [ComVisible(false)]
    public interface ICAVConverterEvents_Event
    {
        event ICAVConverterEvents_OnProgressInfoEventHandler OnProgressInfo;
        event ICAVConverterEvents_OnTerminateInfoEventHandler OnTerminateInfo;
        event ICAVConverterEvents_OnStreamInOpenEventHandler OnStreamInOpen;
        event ICAVConverterEvents_OnStreamInCloseEventHandler OnStreamInClose;
        event ICAVConverterEvents_OnStreamInReadEventHandler OnStreamInRead;
        event ICAVConverterEvents_OnStreamInWriteEventHandler OnStreamInWrite;
        event ICAVConverterEvents_OnStreamInSeekEventHandler OnStreamInSeek;
        event ICAVConverterEvents_OnStreamOutOpenEventHandler OnStreamOutOpen;
        event ICAVConverterEvents_OnStreamOutCloseEventHandler OnStreamOutClose;
        event ICAVConverterEvents_OnStreamOutReadEventHandler OnStreamOutRead;
        event ICAVConverterEvents_OnStreamOutWriteEventHandler OnStreamOutWrite;
        event ICAVConverterEvents_OnStreamOutSeekEventHandler OnStreamOutSeek;
        event ICAVConverterEvents_IsInStreamedEventHandler IsInStreamed;
        event ICAVConverterEvents_IsOutStreamedEventHandler IsOutStreamed;
        event ICAVConverterEvents_OnLogEventHandler OnLog;
        event ICAVConverterEvents_OnInFrameReadHeaderEventHandler OnInFrameReadHeader;
        event ICAVConverterEvents_OnInFrameReadCloseEventHandler OnInFrameReadClose;
        event ICAVConverterEvents_OnInFrameReadFrameCanvasEventHandler OnInFrameReadFrameCanvas;
        event ICAVConverterEvents_OnInFrameReadFrameDataEventHandler OnInFrameReadFrameData;
        event ICAVConverterEvents_OnInFrameReadFrameDCEventHandler OnInFrameReadFrameDC;
        event ICAVConverterEvents_OnInFrameReadFrameYUVEventHandler OnInFrameReadFrameYUV;
        event ICAVConverterEvents_OnOutFrameWriteHeaderEventHandler OnOutFrameWriteHeader;
        event ICAVConverterEvents_OnOutFrameWriteCloseEventHandler OnOutFrameWriteClose;
        event ICAVConverterEvents_OnOutFrameWriteFrameEventHandler OnOutFrameWriteFrame;
        event ICAVConverterEvents_OnAudioHookEventHandler OnAudioHook;
        event ICAVConverterEvents_OnVideoInputHookEventHandler OnVideoInputHook;
        event ICAVConverterEvents_OnVideoOutputHookEventHandler OnVideoOutputHook;
    }

    internal sealed partial class ICAVConverterEvents_EventProvider
    {
        /// <summary>
        /// Each event is an explicit implementation of ICAVConverterEvents_Event, so it is
        /// reachable only through an interface-typed reference. The accessor forwards value
        /// unchanged to the provider's add_ or remove_ method of the same name, so += on the
        /// interface and a direct add_ call register a handler the same way.
        /// </summary>
        event ICAVConverterEvents_OnProgressInfoEventHandler ICAVConverterEvents_Event.OnProgressInfo { add { add_OnProgressInfo(value); } remove { remove_OnProgressInfo(value); } }
        event ICAVConverterEvents_OnTerminateInfoEventHandler ICAVConverterEvents_Event.OnTerminateInfo { add { add_OnTerminateInfo(value); } remove { remove_OnTerminateInfo(value); } }
        event ICAVConverterEvents_OnStreamInOpenEventHandler ICAVConverterEvents_Event.OnStreamInOpen { add { add_OnStreamInOpen(value); } remove { remove_OnStreamInOpen(value); } }
        event ICAVConverterEvents_OnStreamInCloseEventHandler ICAVConverterEvents_Event.OnStreamInClose { add { add_OnStreamInClose(value); } remove { remove_OnStreamInClose(value); } }
        event ICAVConverterEvents_OnStreamInReadEventHandler ICAVConverterEvents_Event.OnStreamInRead { add { add_OnStreamInRead(value); } remove { remove_OnStreamInRead(value); } }
        event ICAVConverterEvents_OnStreamInWriteEventHandler ICAVConverterEvents_Event.OnStreamInWrite { add { add_OnStreamInWrite(value); } remove { remove_OnStreamInWrite(value); } }
        event ICAVConverterEvents_OnStreamInSeekEventHandler ICAVConverterEvents_Event.OnStreamInSeek { add { add_OnStreamInSeek(value); } remove { remove_OnStreamInSeek(value); } }
        event ICAVConverterEvents_OnStreamOutOpenEventHandler ICAVConverterEvents_Event.OnStreamOutOpen { add { add_OnStreamOutOpen(value); } remove { remove_OnStreamOutOpen(value); } }
        event ICAVConverterEvents_OnStreamOutCloseEventHandler ICAVConverterEvents_Event.OnStreamOutClose { add { add_OnStreamOutClose(value); } remove { remove_OnStreamOutClose(value); } }
        event ICAVConverterEvents_OnStreamOutReadEventHandler ICAVConverterEvents_Event.OnStreamOutRead { add { add_OnStreamOutRead(value); } remove { remove_OnStreamOutRead(value); } }
        event ICAVConverterEvents_OnStreamOutWriteEventHandler ICAVConverterEvents_Event.OnStreamOutWrite { add { add_OnStreamOutWrite(value); } remove { remove_OnStreamOutWrite(value); } }
        event ICAVConverterEvents_OnStreamOutSeekEventHandler ICAVConverterEvents_Event.OnStreamOutSeek { add { add_OnStreamOutSeek(value); } remove { remove_OnStreamOutSeek(value); } }
        /// <summary>
        /// IsInStreamed and IsOutStreamed forward like the other events; renaming an event means
        /// renaming the interface member and its add_/remove_ pair together.
        /// </summary>
        event ICAVConverterEvents_IsInStreamedEventHandler ICAVConverterEvents_Event.IsInStreamed { add { add_IsInStreamed(value); } remove { remove_IsInStreamed(value); } }
        event ICAVConverterEvents_IsOutStreamedEventHandler ICAVConverterEvents_Event.IsOutStreamed { add { add_IsOutStreamed(value); } remove { remove_IsOutStreamed(value); } }
        event ICAVConverterEvents_OnLogEventHandler ICAVConverterEvents_Event.OnLog { add { add_OnLog(value); } remove { remove_OnLog(value); } }
        event ICAVConverterEvents_OnInFrameReadHeaderEventHandler ICAVConverterEvents_Event.OnInFrameReadHeader { add { add_OnInFrameReadHeader(value); } remove { remove_OnInFrameReadHeader(value); } }
        event ICAVConverterEvents_OnInFrameReadCloseEventHandler ICAVConverterEvents_Event.OnInFrameReadClose { add { add_OnInFrameReadClose(value); } remove { remove_OnInFrameReadClose(value); } }
        event ICAVConverterEvents_OnInFrameReadFrameCanvasEventHandler ICAVConverterEvents_Event.OnInFrameReadFrameCanvas { add { add_OnInFrameReadFrameCanvas(value); } remove { remove_OnInFrameReadFrameCanvas(value); } }
        event ICAVConverterEvents_OnInFrameReadFrameDataEventHandler ICAVConverterEvents_Event.OnInFrameReadFrameData { add { add_OnInFrameReadFrameData(value); } remove { remove_OnInFrameReadFrameData(value); } }
        event ICAVConverterEvents_OnInFrameReadFrameDCEventHandler ICAVConverterEvents_Event.OnInFrameReadFrameDC { add { add_OnInFrameReadFrameDC(value); } remove { remove_OnInFrameReadFrameDC(value); } }
        event ICAVConverterEvents_OnInFrameReadFrameYUVEventHandler ICAVConverterEvents_Event.OnInFrameReadFrameYUV { add { add_OnInFrameReadFrameYUV(value); } remove { remove_OnInFrameReadFrameYUV(value); } }
        event ICAVConverterEvents_OnOutFrameWriteHeaderEventHandler ICAVConverterEvents_Event.OnOutFrameWriteHeader { add { add_OnOutFrameWriteHeader(value); } remove { remove_OnOutFrameWriteHeader(value); } }
        event ICAVConverterEvents_OnOutFrameWriteCloseEventHandler ICAVConverterEvents_Event.OnOutFrameWriteClose { add { add_OnOutFrameWriteClose(value); } remove { remove_OnOutFrameWriteClose(value); } }
        event ICAVConverterEvents_OnOutFrameWriteFrameEventHandler ICAVConverterEvents_Event.OnOutFrameWriteFrame { add { add_OnOutFrameWriteFrame(value); } remove { remove_OnOutFrameWriteFrame(value); } }
        event ICAVConverterEvents_OnAudioHookEventHandler ICAVConverterEvents_Event.OnAudioHook { add { add_OnAudioHook(value); } remove { remove_OnAudioHook(value); } }
        event ICAVConverterEvents_OnVideoInputHookEventHandler ICAVConverterEvents_Event.OnVideoInputHook { add { add_OnVideoInputHook(value); } remove { remove_OnVideoInputHook(value); } }
        /// <summary>
        /// The interface has 27 events and each has one forwarding line here. Adding an event to
        /// the interface without adding a line here stops the class from compiling, because every
        /// interface member needs an implementation.
        /// </summary>
        event ICAVConverterEvents_OnVideoOutputHookEventHandler ICAVConverterEvents_Event.OnVideoOutputHook { add { add_OnVideoOutputHook(value); } remove { remove_OnVideoOutputHook(value); } }
    }

    /// <summary>
    /// The player's event view has 11 events, named after the ICAVPlayerEvents sink methods and
    /// declared in the same order; CAVPlayer inherits it.
    /// </summary>
    [ComVisible(false)]
    public interface ICAVPlayerEvents_Event
    {
        event ICAVPlayerEvents_OnFileOpenEventHandler OnFileOpen;
        event ICAVPlayerEvents_OnPositionEventHandler OnPosition;
        event ICAVPlayerEvents_OnStateEventHandler OnState;
        event ICAVPlayerEvents_OnLogEventHandler OnLog;
        event ICAVPlayerEvents_OnStreamOpenEventHandler OnStreamOpen;
        event ICAVPlayerEvents_OnStreamCloseEventHandler OnStreamClose;
        event ICAVPlayerEvents_OnStreamReadEventHandler OnStreamRead;
        event ICAVPlayerEvents_OnStreamWriteEventHandler OnStreamWrite;
        event ICAVPlayerEvents_OnStreamSeekEventHandler OnStreamSeek;
        event ICAVPlayerEvents_OnAudioHookEventHandler OnAudioHook;
        event ICAVPlayerEvents_OnVideoHookEventHandler OnVideoHook;
    }

    internal sealed partial class ICAVPlayerEvents_EventProvider
    {
        /// <summary>
        /// Forwarding works as in the converter provider, with the player delegate types.
        /// </summary>
        event ICAVPlayerEvents_OnFileOpenEventHandler ICAVPlayerEvents_Event.OnFileOpen { add { add_OnFileOpen(value); } remove { remove_OnFileOpen(value); } }
        event ICAVPlayerEvents_OnPositionEventHandler ICAVPlayerEvents_Event.OnPosition { add { add_OnPosition(value); } remove { remove_OnPosition(value); } }
        event ICAVPlayerEvents_OnStateEventHandler ICAVPlayerEvents_Event.OnState { add { add_OnState(value); } remove { remove_OnState(value); } }
        event ICAVPlayerEvents_OnLogEventHandler ICAVPlayerEvents_Event.OnLog { add { add_OnLog(value); } remove { remove_OnLog(value); } }
        event ICAVPlayerEvents_OnStreamOpenEventHandler ICAVPlayerEvents_Event.OnStreamOpen { add { add_OnStreamOpen(value); } remove { remove_OnStreamOpen(value); } }
        event ICAVPlayerEvents_OnStreamCloseEventHandler ICAVPlayerEvents_Event.OnStreamClose { add { add_OnStreamClose(value); } remove { remove_OnStreamClose(value); } }
        event ICAVPlayerEvents_OnStreamReadEventHandler ICAVPlayerEvents_Event.OnStreamRead { add { add_OnStreamRead(value); } remove { remove_OnStreamRead(value); } }
        event ICAVPlayerEvents_OnStreamWriteEventHandler ICAVPlayerEvents_Event.OnStreamWrite { add { add_OnStreamWrite(value); } remove { remove_OnStreamWrite(value); } }
        event ICAVPlayerEvents_OnStreamSeekEventHandler ICAVPlayerEvents_Event.OnStreamSeek { add { add_OnStreamSeek(value); } remove { remove_OnStreamSeek(value); } }
        event ICAVPlayerEvents_OnAudioHookEventHandler ICAVPlayerEvents_Event.OnAudioHook { add { add_OnAudioHook(value); } remove { remove_OnAudioHook(value); } }
        /// <summary>
        /// The two hooks forward like the stream events, so a handler's bool result passes through
        /// this layer untouched.
        /// </summary>
        event ICAVPlayerEvents_OnVideoHookEventHandler ICAVPlayerEvents_Event.OnVideoHook { add { add_OnVideoHook(value); } remove { remove_OnVideoHook(value); } }
    }

    /// <summary>
    /// The probe's event view has only the five input-stream events; CAVPrope inherits it.
    /// </summary>
    [ComVisible(false)]
    public interface ICAVPropeEvents_Event
    {
        event ICAVPropeEvents_OnStreamInOpenEventHandler OnStreamInOpen;
        event ICAVPropeEvents_OnStreamInCloseEventHandler OnStreamInClose;
        event ICAVPropeEvents_OnStreamInReadEventHandler OnStreamInRead;
        event ICAVPropeEvents_OnStreamInWriteEventHandler OnStreamInWrite;
        event ICAVPropeEvents_OnStreamInSeekEventHandler OnStreamInSeek;
    }

    internal sealed partial class ICAVPropeEvents_EventProvider
    {
        /// <summary>
        /// Each accessor forwards to the matching add_ or remove_ method of the provider.
        /// </summary>
        event ICAVPropeEvents_OnStreamInOpenEventHandler ICAVPropeEvents_Event.OnStreamInOpen { add { add_OnStreamInOpen(value); } remove { remove_OnStreamInOpen(value); } }
        event ICAVPropeEvents_OnStreamInCloseEventHandler ICAVPropeEvents_Event.OnStreamInClose { add { add_OnStreamInClose(value); } remove { remove_OnStreamInClose(value); } }
        event ICAVPropeEvents_OnStreamInReadEventHandler ICAVPropeEvents_Event.OnStreamInRead { add { add_OnStreamInRead(value); } remove { remove_OnStreamInRead(value); } }
        event ICAVPropeEvents_OnStreamInWriteEventHandler ICAVPropeEvents_Event.OnStreamInWrite { add { add_OnStreamInWrite(value); } remove { remove_OnStreamInWrite(value); } }
        event ICAVPropeEvents_OnStreamInSeekEventHandler ICAVPropeEvents_Event.OnStreamInSeek { add { add_OnStreamInSeek(value); } remove { remove_OnStreamInSeek(value); } }
    }

    public partial class CAVConverterClass
    {
        /// <summary>
        /// extern leaves these accessors without a C# body, and virtual allows a subclass to
        /// override them. The names, delegate types and order match ICAVConverterEvents_Event event
        /// for event.
        /// </summary>
        public virtual extern event ICAVConverterEvents_OnProgressInfoEventHandler OnProgressInfo;
        public virtual extern event ICAVConverterEvents_OnTerminateInfoEventHandler OnTerminateInfo;
        public virtual extern event ICAVConverterEvents_OnStreamInOpenEventHandler OnStreamInOpen;
        public virtual extern event ICAVConverterEvents_OnStreamInCloseEventHandler OnStreamInClose;
        public virtual extern event ICAVConverterEvents_OnStreamInReadEventHandler OnStreamInRead;
        public virtual extern event ICAVConverterEvents_OnStreamInWriteEventHandler OnStreamInWrite;
        public virtual extern event ICAVConverterEvents_OnStreamInSeekEventHandler OnStreamInSeek;
        public virtual extern event ICAVConverterEvents_OnStreamOutOpenEventHandler OnStreamOutOpen;
        public virtual extern event ICAVConverterEvents_OnStreamOutCloseEventHandler OnStreamOutClose;
        public virtual extern event ICAVConverterEvents_OnStreamOutReadEventHandler OnStreamOutRead;
        public virtual extern event ICAVConverterEvents_OnStreamOutWriteEventHandler OnStreamOutWrite;
        public virtual extern event ICAVConverterEvents_OnStreamOutSeekEventHandler OnStreamOutSeek;
        public virtual extern event ICAVConverterEvents_IsInStreamedEventHandler IsInStreamed;
        public virtual extern event ICAVConverterEvents_IsOutStreamedEventHandler IsOutStreamed;
        /// <summary>
        /// OnLog uses the converter delegate, which has an Index and no numeric code, unlike the
        /// player's OnLog.
        /// </summary>
        public virtual extern event ICAVConverterEvents_OnLogEventHandler OnLog;
        public virtual extern event ICAVConverterEvents_OnInFrameReadHeaderEventHandler OnInFrameReadHeader;
        public virtual extern event ICAVConverterEvents_OnInFrameReadCloseEventHandler OnInFrameReadClose;
        public virtual extern event ICAVConverterEvents_OnInFrameReadFrameCanvasEventHandler OnInFrameReadFrameCanvas;
        public virtual extern event ICAVConverterEvents_OnInFrameReadFrameDataEventHandler OnInFrameReadFrameData;
        public virtual extern event ICAVConverterEvents_OnInFrameReadFrameDCEventHandler OnInFrameReadFrameDC;
        public virtual extern event ICAVConverterEvents_OnInFrameReadFrameYUVEventHandler OnInFrameReadFrameYUV;
        public virtual extern event ICAVConverterEvents_OnOutFrameWriteHeaderEventHandler OnOutFrameWriteHeader;
        public virtual extern event ICAVConverterEvents_OnOutFrameWriteCloseEventHandler OnOutFrameWriteClose;
        public virtual extern event ICAVConverterEvents_OnOutFrameWriteFrameEventHandler OnOutFrameWriteFrame;
        public virtual extern event ICAVConverterEvents_OnAudioHookEventHandler OnAudioHook;
        public virtual extern event ICAVConverterEvents_OnVideoInputHookEventHandler OnVideoInputHook;
        /// <summary>
        /// The last three are the hook events, whose bool-returning handlers can change buffers by
        /// ref.
        /// </summary>
        public virtual extern event ICAVConverterEvents_OnVideoOutputHookEventHandler OnVideoOutputHook;
    }

    public partial class CAVPlayerClass
    {
        /// <summary>
        /// These are the same 11 events as ICAVPlayerEvents_Event, also declared extern and
        /// virtual.
        /// </summary>
        public virtual extern event ICAVPlayerEvents_OnFileOpenEventHandler OnFileOpen;
        public virtual extern event ICAVPlayerEvents_OnPositionEventHandler OnPosition;
        public virtual extern event ICAVPlayerEvents_OnStateEventHandler OnState;
        public virtual extern event ICAVPlayerEvents_OnLogEventHandler OnLog;
        public virtual extern event ICAVPlayerEvents_OnStreamOpenEventHandler OnStreamOpen;
        public virtual extern event ICAVPlayerEvents_OnStreamCloseEventHandler OnStreamClose;
        public virtual extern event ICAVPlayerEvents_OnStreamReadEventHandler OnStreamRead;
        public virtual extern event ICAVPlayerEvents_OnStreamWriteEventHandler OnStreamWrite;
        public virtual extern event ICAVPlayerEvents_OnStreamSeekEventHandler OnStreamSeek;
        public virtual extern event ICAVPlayerEvents_OnAudioHookEventHandler OnAudioHook;
        /// <summary>
        /// OnVideoHook is the last player event, matching the sink's final member.
        /// </summary>
        public virtual extern event ICAVPlayerEvents_OnVideoHookEventHandler OnVideoHook;
    }

    public partial class CAVPropeClass
    {
        /// <summary>
        /// These are the five input-stream events of the probe, declared like those of the
        /// converter.
        /// </summary>
        public virtual extern event ICAVPropeEvents_OnStreamInOpenEventHandler OnStreamInOpen;
        public virtual extern event ICAVPropeEvents_OnStreamInCloseEventHandler OnStreamInClose;
        public virtual extern event ICAVPropeEvents_OnStreamInReadEventHandler OnStreamInRead;
        public virtual extern event ICAVPropeEvents_OnStreamInWriteEventHandler OnStreamInWrite;
        public virtual extern event ICAVPropeEvents_OnStreamInSeekEventHandler OnStreamInSeek;
    }

    /// <summary>
    /// ComImport with a Guid and CoClass lets C# code write new CAVConverter(), which creates a
    /// CAVConverterClass. The interface joins the converter's methods with its .NET events.
    /// </summary>
    [ComImport, Guid("C4AE432E-C4C8-42C9-B95F-69A81F4CBA11"), CoClass(typeof(CAVConverterClass))]
    public interface CAVConverter : ICAVConverter, ICAVConverterEvents_Event { }

    /// <summary>
    /// The same arrangement for the probe: new CAVPrope() creates a CAVPropeClass.
    /// </summary>
    [ComImport, Guid("7A7B5655-CC42-43EB-A6FF-A94004E21A5C"), CoClass(typeof(CAVPropeClass))]
    public interface CAVPrope : ICAVPrope, ICAVPropeEvents_Event { }

    /// <summary>
    /// CAVPlayer joins ICAVPlayer and ICAVPlayerEvents_Event under the coclass CAVPlayerClass.
    /// Unlike the interfaces around it, it carries no ComImport or Guid, and ICAVPlayer carries
    /// none either.
    /// </summary>
    [CoClass(typeof(CAVPlayerClass))]
    public interface CAVPlayer : ICAVPlayer, ICAVPlayerEvents_Event { }

    /// <summary>
    /// The option interfaces have no events; they only link the interface to its coclass so that
    /// new works.
    /// </summary>
    [ComImport, Guid("E946541D-2FE1-46C0-B9CF-1DFE8C377E3F"), CoClass(typeof(CInputOptionsClass))]
    public interface CInputOptions : ICInputOptions { }

    /// <summary>
    /// COutputOptions is linked to COutputOptionsClass the same way that CInputOptions is linked to
    /// its class.
    /// </summary>
    [ComImport, Guid("89782670-298C-496B-AFA9-6F2702836992"), CoClass(typeof(COutputOptionsClass))]
    public interface COutputOptions : ICOutputOptions { }
}
