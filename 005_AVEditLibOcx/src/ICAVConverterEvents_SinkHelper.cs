/*
 * Receives ICAVConverterEvents callbacks and relays each one to the delegate stored in the field
 * of the matching name, so managed code handles converter events by assigning delegates rather
 * than implementing the interface itself. Every callback follows one pattern: if its field is null
 * the call does nothing, leaving ref arguments as the caller passed them, and value-returning
 * callbacks give back 0 or false. Otherwise the arguments go through unchanged and the delegate's
 * result is returned. The constructor is internal, so only this assembly creates instances, while
 * the public fields let any code attach, swap or clear handlers at any time.
 */
using System;
using System.Runtime.InteropServices;
namespace AVEditLibOcx
{
    #region DLL导出

    #region ICAVConverterEvents_SinkHelper

    /// <summary>
    /// ClassInterface None stops COM interop from generating a class interface, so COM callers
    /// reach this object only through ICAVConverterEvents. FHidden marks the type as hidden in the
    /// exported type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class ICAVConverterEvents_SinkHelper : ICAVConverterEvents
    {
        /// <summary>
        /// The constructor sets this to 0, and none of the callbacks here read or write it. Its
        /// value is whatever the code holding the instance stores in it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Each delegate field backs the callback of the same name below. Leaving a field null
        /// makes that event a no-op, so a handler can be detached by assigning null.
        /// </summary>
        public ICAVConverterEvents_OnProgressInfoEventHandler m_OnProgressInfoDelegate;

        public ICAVConverterEvents_OnTerminateInfoEventHandler m_OnTerminateInfoDelegate;

        public ICAVConverterEvents_OnStreamInOpenEventHandler m_OnStreamInOpenDelegate;

        public ICAVConverterEvents_OnStreamInCloseEventHandler m_OnStreamInCloseDelegate;

        public ICAVConverterEvents_OnStreamInReadEventHandler m_OnStreamInReadDelegate;

        public ICAVConverterEvents_OnStreamInWriteEventHandler m_OnStreamInWriteDelegate;

        public ICAVConverterEvents_OnStreamInSeekEventHandler m_OnStreamInSeekDelegate;

        public ICAVConverterEvents_OnStreamOutOpenEventHandler m_OnStreamOutOpenDelegate;

        public ICAVConverterEvents_OnStreamOutCloseEventHandler m_OnStreamOutCloseDelegate;

        public ICAVConverterEvents_OnStreamOutReadEventHandler m_OnStreamOutReadDelegate;

        public ICAVConverterEvents_OnStreamOutWriteEventHandler m_OnStreamOutWriteDelegate;

        public ICAVConverterEvents_OnStreamOutSeekEventHandler m_OnStreamOutSeekDelegate;

        public ICAVConverterEvents_IsInStreamedEventHandler m_IsInStreamedDelegate;

        public ICAVConverterEvents_IsOutStreamedEventHandler m_IsOutStreamedDelegate;

        public ICAVConverterEvents_OnLogEventHandler m_OnLogDelegate;

        public ICAVConverterEvents_OnInFrameReadHeaderEventHandler m_OnInFrameReadHeaderDelegate;

        public ICAVConverterEvents_OnInFrameReadCloseEventHandler m_OnInFrameReadCloseDelegate;

        public ICAVConverterEvents_OnInFrameReadFrameCanvasEventHandler m_OnInFrameReadFrameCanvasDelegate;

        public ICAVConverterEvents_OnInFrameReadFrameDataEventHandler m_OnInFrameReadFrameDataDelegate;

        public ICAVConverterEvents_OnInFrameReadFrameDCEventHandler m_OnInFrameReadFrameDCDelegate;

        public ICAVConverterEvents_OnInFrameReadFrameYUVEventHandler m_OnInFrameReadFrameYUVDelegate;

        public ICAVConverterEvents_OnOutFrameWriteHeaderEventHandler m_OnOutFrameWriteHeaderDelegate;

        public ICAVConverterEvents_OnOutFrameWriteCloseEventHandler m_OnOutFrameWriteCloseDelegate;

        public ICAVConverterEvents_OnOutFrameWriteFrameEventHandler m_OnOutFrameWriteFrameDelegate;

        public ICAVConverterEvents_OnAudioHookEventHandler m_OnAudioHookDelegate;

        public ICAVConverterEvents_OnVideoInputHookEventHandler m_OnVideoInputHookDelegate;

        public ICAVConverterEvents_OnVideoOutputHookEventHandler m_OnVideoOutputHookDelegate;
        
        /// <summary>
        /// The elapsed and remaining times arrive already split into hours, minutes and seconds,
        /// and they are forwarded as given without being combined.
        /// </summary>
        public void OnProgressInfo(int Index, float Percent, int ElapsedSec, int ElapsedMin, int ElapsedHour, int RemainSec, int RemainMin, int RemainHour, int FrameRate, float Quality, int FileSize, int VideoSendNum)
        {
            if (m_OnProgressInfoDelegate != null)
            {
                this.m_OnProgressInfoDelegate(Index, Percent, ElapsedSec, ElapsedMin, ElapsedHour, RemainSec, RemainMin, RemainHour, FrameRate, Quality, FileSize, VideoSendNum);
                return;
            }
        }
        
        public void OnTerminateInfo(int Index, bool Successful, string Path, bool Aborted)
        {
            if (m_OnTerminateInfoDelegate != null)
            {
                this.m_OnTerminateInfoDelegate(Index, Successful, Path, Aborted);
                return;
            }
        }
        
        /// <summary>
        /// Ret is ref on the interface but out on the delegate, so an attached handler must assign
        /// it, and that value replaces whatever the caller passed in. With no handler, the caller
        /// gets its own value back. The same rule applies to every RetSize and RetPos below.
        /// </summary>
        public void OnStreamInOpen(int Index, string Url, int Flags, ref bool Ret)
        {
            if (m_OnStreamInOpenDelegate != null)
            {
                this.m_OnStreamInOpenDelegate(Index, Url, Flags, out Ret);
                return;
            }
        }
        
        public void OnStreamInClose(int Index)
        {
            if (m_OnStreamInCloseDelegate != null)
            {
                this.m_OnStreamInCloseDelegate(Index);
                return;
            }
        }
        
        /// <summary>
        /// PData is passed by ref, so a handler may substitute a different buffer object, and the
        /// caller sees the replacement. RetSize must be set by the handler.
        /// </summary>
        public void OnStreamInRead(int Index, ref object PData, int Size, ref int RetSize)
        {
            if (m_OnStreamInReadDelegate != null)
            {
                this.m_OnStreamInReadDelegate(Index, ref PData, Size, out RetSize);
                return;
            }
        }
        
        /// <summary>
        /// Unlike the read callback, PData goes by value here, so a handler cannot replace the
        /// caller's object. It still has to assign RetSize.
        /// </summary>
        public void OnStreamInWrite(int Index, object PData, int Size, ref int RetSize)
        {
            if (m_OnStreamInWriteDelegate != null)
            {
                this.m_OnStreamInWriteDelegate(Index, PData, Size, out RetSize);
                return;
            }
        }
        
        /// <summary>
        /// Offset, Whence and SeekOrigin are forwarded side by side with no translation between
        /// them. Both RetPos and RetSize are out on the delegate, so a handler must set both, even
        /// if only one matters to it.
        /// </summary>
        public void OnStreamInSeek(int Index, int Offset, int Whence, CTSeekOrigin SeekOrigin, ref int RetPos, ref int RetSize)
        {
            if (m_OnStreamInSeekDelegate != null)
            {
                this.m_OnStreamInSeekDelegate(Index, Offset, Whence, SeekOrigin, out RetPos, out RetSize);
                return;
            }
        }
        
        /// <summary>
        /// The output-stream callbacks from here to OnStreamOutSeek mirror the input-stream ones
        /// exactly, including which parameters are out and which are ref.
        /// </summary>
        public void OnStreamOutOpen(int Index, string Url, int Flags, ref bool Ret)
        {
            if (m_OnStreamOutOpenDelegate != null)
            {
                this.m_OnStreamOutOpenDelegate(Index, Url, Flags, out Ret);
                return;
            }
        }
        
        public void OnStreamOutClose(int Index)
        {
            if (m_OnStreamOutCloseDelegate != null)
            {
                this.m_OnStreamOutCloseDelegate(Index);
                return;
            }
        }
        
        public void OnStreamOutRead(int Index, ref object PData, int Size, ref int RetSize)
        {
            if (m_OnStreamOutReadDelegate != null)
            {
                this.m_OnStreamOutReadDelegate(Index, ref PData, Size, out RetSize);
                return;
            }
        }
        
        public void OnStreamOutWrite(int Index, object PData, int Size, ref int RetSize)
        {
            if (m_OnStreamOutWriteDelegate != null)
            {
                this.m_OnStreamOutWriteDelegate(Index, PData, Size, out RetSize);
                return;
            }
        }
        
        public void OnStreamOutSeek(int Index, int Offset, int Whence, CTSeekOrigin SeekOrigin, ref int RetPos, ref int RetSize)
        {
            if (m_OnStreamOutSeekDelegate != null)
            {
                this.m_OnStreamOutSeekDelegate(Index, Offset, Whence, SeekOrigin, out RetPos, out RetSize);
                return;
            }
        }
        
        /// <summary>
        /// With no handler, Ret keeps the caller's initial value, so that value acts as the default
        /// answer. For example, a caller passing false with the field null gets false back.
        /// </summary>
        public void IsInStreamed(int Index, ref bool Ret)
        {
            if (m_IsInStreamedDelegate != null)
            {
                this.m_IsInStreamedDelegate(Index, out Ret);
                return;
            }
        }
        
        public void IsOutStreamed(int Index, ref bool Ret)
        {
            if (m_IsOutStreamedDelegate != null)
            {
                this.m_IsOutStreamedDelegate(Index, out Ret);
                return;
            }
        }
        
        /// <summary>
        /// Level and Msg are passed straight through. Any filtering by level is left to the
        /// handler.
        /// </summary>
        public void OnLog(int Index, CLogLevel Level, string Msg)
        {
            if (m_OnLogDelegate != null)
            {
                this.m_OnLogDelegate(Index, Level, Msg);
                return;
            }
        }
        
        /// <summary>
        /// Header and close notifications for frame reading carry only the Index, so a handler that
        /// needs per-index state has to track it itself.
        /// </summary>
        public void OnInFrameReadHeader(int Index)
        {
            if (m_OnInFrameReadHeaderDelegate != null)
            {
                this.m_OnInFrameReadHeaderDelegate(Index);
                return;
            }
        }
        
        public void OnInFrameReadClose(int Index)
        {
            if (m_OnInFrameReadCloseDelegate != null)
            {
                this.m_OnInFrameReadCloseDelegate(Index);
                return;
            }
        }
        
        /// <summary>
        /// Returns 0 when no handler is attached. Image is ref, so a handler may hand back a
        /// different picture object to the caller.
        /// </summary>
        public int OnInFrameReadFrameCanvas(int Index, ref stdole.IPictureDisp Image, int Width, int Height, int VideoDataType, int VideoDataLen, int LineSize, int TimeStamp, int Duration, int KeyFram, CAVPixelFormat PixelFormat)
        {
            if (m_OnInFrameReadFrameCanvasDelegate != null)
            {
                return this.m_OnInFrameReadFrameCanvasDelegate(Index, ref Image, Width, Height, VideoDataType, VideoDataLen, LineSize, TimeStamp, Duration, KeyFram, PixelFormat);
            }
            else
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Same contract as the canvas variant, but the frame arrives as PixelBits, a ref object
        /// that the handler may replace. The result is 0 when unhandled.
        /// </summary>
        public int OnInFrameReadFrameData(int Index, ref object PixelBits, int Width, int Height, int VideoDataType, int VideoDataLen, int LineSize, int TimeStamp, int Duration, int KeyFram, CAVPixelFormat PixelFormat)
        {
            if (m_OnInFrameReadFrameDataDelegate != null)
            {
                return this.m_OnInFrameReadFrameDataDelegate(Index, ref PixelBits, Width, Height, VideoDataType, VideoDataLen, LineSize, TimeStamp, Duration, KeyFram, PixelFormat);
            }
            else
            {
                return 0;
            }
        }
        
        /// <summary>
        /// DC arrives as a plain int and is forwarded unchanged. Nothing is returned by ref here,
        /// so only the int result flows back, and that result is 0 without a handler.
        /// </summary>
        public int OnInFrameReadFrameDC(int Index, int DC, int Width, int Height, int VideoDataType, int VideoDataLen, int LineSize, int TimeStamp, int Duration, int KeyFram, CAVPixelFormat PixelFormat)
        {
            if (m_OnInFrameReadFrameDCDelegate != null)
            {
                return this.m_OnInFrameReadFrameDCDelegate(Index, DC, Width, Height, VideoDataType, VideoDataLen, LineSize, TimeStamp, Duration, KeyFram, PixelFormat);
            }
            else
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Same shape as OnInFrameReadFrameData, differing only in the delegate it calls. An
        /// unhandled call likewise yields 0.
        /// </summary>
        public int OnInFrameReadFrameYUV(int Index, ref object PixelBits, int Width, int Height, int VideoDataType, int VideoDataLen, int LineSize, int TimeStamp, int Duration, int KeyFram, CAVPixelFormat PixelFormat)
        {
            if (m_OnInFrameReadFrameYUVDelegate != null)
            {
                return this.m_OnInFrameReadFrameYUVDelegate(Index, ref PixelBits, Width, Height, VideoDataType, VideoDataLen, LineSize, TimeStamp, Duration, KeyFram, PixelFormat);
            }
            else
            {
                return 0;
            }
        }
        
        /// <summary>
        /// With no handler, the write header and close notifications are dropped.
        /// </summary>
        public void OnOutFrameWriteHeader(int Index)
        {
            if (m_OnOutFrameWriteHeaderDelegate != null)
            {
                this.m_OnOutFrameWriteHeaderDelegate(Index);
                return;
            }
        }
        
        public void OnOutFrameWriteClose(int Index)
        {
            if (m_OnOutFrameWriteCloseDelegate != null)
            {
                this.m_OnOutFrameWriteCloseDelegate(Index);
                return;
            }
        }
        
        /// <summary>
        /// The parameter order here differs from the read callbacks, with PixelFormat second and
        /// PixelBits in the middle. The delegate takes the same order as the interface, so
        /// arguments are passed positionally with no reordering. PixelBits is by value, so the
        /// handler cannot replace it.
        /// </summary>
        public void OnOutFrameWriteFrame(int Index, CAVPixelFormat PixelFormat, int Width, int Height, int TimeStamp, int Duration, int KeyFram, object PixelBits, int VideoDataType, int VideoDataLen, int LineSize, CTOutFrameType FrameType)
        {
            if (m_OnOutFrameWriteFrameDelegate != null)
            {
                this.m_OnOutFrameWriteFrameDelegate(Index, PixelFormat, Width, Height, TimeStamp, Duration, KeyFram, PixelBits, VideoDataType, VideoDataLen, LineSize, FrameType);
                return;
            }
        }
        
        /// <summary>
        /// Returns false when no handler is attached. ByteBuffer is ref, so a handler may swap in
        /// another buffer. If several handlers are combined into one multicast delegate, each sees
        /// the buffer as the previous one left it, and only the last handler's bool is returned.
        /// </summary>
        public bool OnAudioHook(int Index, int PacketIndex, int StreamIndex, ref object ByteBuffer, int ChannleCount, int SampleSize, int SampleCount, CSampleFormat SampleFormat)
        {
            if (m_OnAudioHookDelegate != null)
            {
                return this.m_OnAudioHookDelegate(Index, PacketIndex, StreamIndex, ref ByteBuffer, ChannleCount, SampleSize, SampleCount, SampleFormat);
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// IsUsed is ref on the delegate too, not out, so a handler may leave it untouched and the
        /// caller's value then stands. This differs from the Ret parameters above, which a handler
        /// must always assign. The method returns false when no handler is attached.
        /// </summary>
        public bool OnVideoInputHook(int Index, int FrameType, ref object VideoFrame, int Width, int Height, int LineSize, int KeyFrame, int TimeStamp, bool IsComplete, ref bool IsUsed)
        {
            if (m_OnVideoInputHookDelegate != null)
            {
                return this.m_OnVideoInputHookDelegate(Index, FrameType, ref VideoFrame, Width, Height, LineSize, KeyFrame, TimeStamp, IsComplete, ref IsUsed);
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Mirrors OnVideoInputHook, with the same ref handling for VideoFrame and IsUsed and the
        /// same false result when unhandled.
        /// </summary>
        public bool OnVideoOutputHook(int Index, int FrameType, ref object VideoFrame, int Width, int Height, int LineSize, int KeyFrame, int TimeStamp, bool IsComplete, ref bool IsUsed)
        {
            if (m_OnVideoOutputHookDelegate != null)
            {
                return this.m_OnVideoOutputHookDelegate(Index, FrameType, ref VideoFrame, Width, Height, LineSize, KeyFrame, TimeStamp, IsComplete, ref IsUsed);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The explicit assignments match the fields' default values. A new instance therefore
        /// starts with no handlers, and every callback takes its no-op, 0 or false branch until a
        /// field is set.
        /// </summary>
        internal ICAVConverterEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnProgressInfoDelegate = null;
            this.m_OnTerminateInfoDelegate = null;
            this.m_OnStreamInOpenDelegate = null;
            this.m_OnStreamInCloseDelegate = null;
            this.m_OnStreamInReadDelegate = null;
            this.m_OnStreamInWriteDelegate = null;
            this.m_OnStreamInSeekDelegate = null;
            this.m_OnStreamOutOpenDelegate = null;
            this.m_OnStreamOutCloseDelegate = null;
            this.m_OnStreamOutReadDelegate = null;
            this.m_OnStreamOutWriteDelegate = null;
            this.m_OnStreamOutSeekDelegate = null;
            this.m_IsInStreamedDelegate = null;
            this.m_IsOutStreamedDelegate = null;
            this.m_OnLogDelegate = null;
            this.m_OnInFrameReadHeaderDelegate = null;
            this.m_OnInFrameReadCloseDelegate = null;
            this.m_OnInFrameReadFrameCanvasDelegate = null;
            this.m_OnInFrameReadFrameDataDelegate = null;
            this.m_OnInFrameReadFrameDCDelegate = null;
            this.m_OnInFrameReadFrameYUVDelegate = null;
            this.m_OnOutFrameWriteHeaderDelegate = null;
            this.m_OnOutFrameWriteCloseDelegate = null;
            this.m_OnOutFrameWriteFrameDelegate = null;
            this.m_OnAudioHookDelegate = null;
            this.m_OnVideoInputHookDelegate = null;
            this.m_OnVideoOutputHookDelegate = null;
        }

    }
    #endregion

#endregion
}
