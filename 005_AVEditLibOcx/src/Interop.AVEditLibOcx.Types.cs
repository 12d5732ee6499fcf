/*
 * Declares the managed-side COM types for an ActiveX media library: two event-raising control
 * classes (a player and a stream prober), two option classes, and the enums and structs that cross
 * the COM boundary. Every method is extern with InternalCall/Runtime, so it has no managed body;
 * the runtime dispatches each call to the native COM object by the interface and DispId it maps
 * to. Structs are laid out sequentially with Pack=4, so their field order and types must keep
 * matching the native type library. Strings cross as BSTRs in both directions.
 */
namespace AVEditLibOcx
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [TypeLibType(((short)(34)))]
    [Guid("3A325598-D1BA-41F5-9ABB-876433B2160F")]
    [ComImport()]
    [ComSourceInterfaces("AVEditLibOcx.ICAVPlayerEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class CAVPlayerClass : ICAVPlayer, CAVPlayer, ICAVPlayerEvents_Event {
        
        /// <summary>
        /// PreserveSig makes the native return value come back unchanged as the bool result, so a
        /// failure shows up as false rather than as an exception. The same holds for every bool
        /// method below that carries PreserveSig.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(201)]
        public virtual extern bool AVLibLoaded();
        
        /// <summary>
        /// APath is marshaled as a BSTR that the runtime allocates for the call and frees
        /// afterwards; the caller keeps ownership of the managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(202)]
        public virtual extern bool LoadAVLib([In()] [MarshalAs(UnmanagedType.BStr)] string APath);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(203)]
        public virtual extern bool UnloadAVLib();
        
        /// <summary>
        /// Returns false through PreserveSig when the open fails. AScreenHandle is passed as a
        /// plain 32-bit int, and APaused is passed straight through to the native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(204)]
        public virtual extern bool Open([In()] [MarshalAs(UnmanagedType.BStr)] string AFileName, [In()] int AScreenHandle, [In()] bool APaused);
        
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from this void method is raised by the runtime as
        /// a COMException, so callers should guard calls like this one with try/catch rather than a
        /// return check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(205)]
        public virtual extern void Stop([In()] bool AWaitForStop);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(206)]
        public virtual extern void Pause();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(207)]
        public virtual extern void Resume();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(208)]
        public virtual extern void TogglePause();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(209)]
        public virtual extern void ToggleAudioDisplay();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(210)]
        public virtual extern void StepToNextFrame();
        
        /// <summary>
        /// Takes an absolute position as a 64-bit value. SeekRelative below takes a double offset
        /// instead; both accept the same CSeekFlag values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(211)]
        public virtual extern void Seek([In()] long APTS, [In()] CSeekFlag ASeekFlags);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(212)]
        public virtual extern void SeekRelative([In()] double ADelta, [In()] CSeekFlag ASeekFlags);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(215)]
        public virtual extern void UpdateScreenPosition();
        
        /// <summary>
        /// Both arguments go out as separate BSTRs, in ASeed then ALicenseKey order; swapping them
        /// still compiles because both are strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(216)]
        public virtual extern void SetLicenseKey([In()] [MarshalAs(UnmanagedType.BStr)] string ASeed, [In()] [MarshalAs(UnmanagedType.BStr)] string ALicenseKey);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(266)]
        public virtual extern void SetLogPath([In()] [MarshalAs(UnmanagedType.BStr)] string AFileName);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(267)]
        public virtual extern void SaveCurrentFrame([In()] [MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        /// <summary>
        /// Uses the same screen-handle and paused parameters as Open, but takes a BSTR of private
        /// data in place of a file name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(269)]
        public virtual extern bool OpenStream([In()] [MarshalAs(UnmanagedType.BStr)] string APrivateData, [In()] int AScreenHandle, [In()] bool APaused);
    }

    /// <summary>
    /// Values rise from cllQuiet (0) to cllDebug (7), so a numeric comparison such as level &gt;=
    /// cllInfo selects Info, Verbose and Debug.
    /// </summary>
    [Guid("BBF60239-7ADA-4E7B-8435-B23693C678CD")]
    public enum CLogLevel
    {
        
        cllQuiet = 0,
        
        cllPanic = 1,
        
        cllFatal = 2,
        
        cllError = 3,
        
        cllWarning = 4,
        
        cllInfo = 5,
        
        cllVerbose = 6,
        
        cllDebug = 7,
    }
    
    /// <summary>
    /// Zero is cptUnknown, so a default-initialized CPictureType field, for example in a fresh
    /// CTFrameInfo, reads as unknown.
    /// </summary>
    [Guid("B76FAD2F-68D2-4E1D-9007-4009DE65BEED")]
    public enum CPictureType
    {
        
        cptUnknown = 0,
        
        cptI = 1,
        
        cptP = 2,
        
        cptB = 3,
        
        cptS = 4,
        
        cptSI = 5,
        
        cptSP = 6,
        
        cptBI = 7,
    }
    
    [TypeLibType(((short)(2)))]
    [Guid("32622984-68BB-4577-9A74-4D7B9E724CCB")]
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    public class CInputOptionsClass : ICInputOptions, CInputOptions {
        
        /// <summary>
        /// Unlike the player class, this class declares no event source interface. Its Init is
        /// dispatched as DispId 206, which has no link to the player's DispId 206 because DispIds
        /// are resolved per interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(206)]
        public virtual extern void Init();
    }
    
    /// <summary>
    /// Zero is cntAuto, so an unset field of this type means automatic.
    /// </summary>
    [Guid("219CB1C8-5BF5-4300-85B5-3D794F0E9345")]
    public enum COptionNormType
    {
        
        cntAuto = 0,
        
        cntPAL = 1,
        
        cntNTSC = 2,
    }

    /// <summary>
    /// Zero is cttIgnore, so an unset field of this type selects no target.
    /// </summary>
    [Guid("E6F0E6FC-DA3E-4BB4-AAF9-D43CF1B35B72")]
    public enum COptionTargetType 
    {
        
        cttIgnore = 0,
        
        cttVCD = 1,
        
        cttSVCD = 2,
        
        cttDVD = 3,
    }

    [TypeLibType(((short)(2)))]
    [Guid("19330D9F-9A8F-47CA-A53C-8ACDAE157D8F")]
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    public class COutputOptionsClass : ICOutputOptions, COutputOptions {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(259)]
        public virtual extern void Init();
    }
    
    [TypeLibType(((short)(2)))]
    [Guid("A8345901-4CD7-450D-A0D2-EB77DEEC62CE")]
    [ComImport()]
    [ComSourceInterfaces("AVEditLibOcx.ICAVPropeEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class CAVPropeClass : ICAVPrope, CAVPrope, ICAVPropeEvents_Event {
        
        /// <summary>
        /// AFormatName travels as a second BSTR next to the file name, and the bool result reports
        /// success through PreserveSig. AVLibLoaded and LoadAVLib in this class use DispIds 207 and
        /// 208, not the player's 201 and 202, so copying a declaration between the two classes
        /// without changing its DispId would call the wrong native member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(201)]
        public virtual extern bool LoadFile([In()] [MarshalAs(UnmanagedType.BStr)] string AFileName, [In()] [MarshalAs(UnmanagedType.BStr)] string AFormatName);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(207)]
        public virtual extern bool AVLibLoaded();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(208)]
        public virtual extern bool LoadAVLib([In()] [MarshalAs(UnmanagedType.BStr)] string APath);
        
        /// <summary>
        /// Unlike the player's UnloadAVLib, this one returns void without PreserveSig, so a failure
        /// arrives as a COMException rather than as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(209)]
        public virtual extern void UnloadAVLib();
        
        /// <summary>
        /// A void method without PreserveSig, so a failing HRESULT surfaces as a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(210)]
        public virtual extern void CloseFile();
        
        /// <summary>
        /// Takes a stream index and answers through the bool return; IsVideoStream and
        /// IsSubtitleStream follow the same pattern with their own DispIds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(211)]
        public virtual extern bool IsAudioStream([In()] int AStreamIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(212)]
        public virtual extern bool IsVideoStream([In()] int AStreamIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(213)]
        public virtual extern bool IsSubtitleStream([In()] int AStreamIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(214)]
        public virtual extern void SetLicenseKey([In()] [MarshalAs(UnmanagedType.BStr)] string ASeed, [In()] [MarshalAs(UnmanagedType.BStr)] string ALiscenseKey);
        
        /// <summary>
        /// The get_ and set_ pair share DispId 222 because they are the two accessors of one
        /// indexed dispatch property; the DispId names the property, and the invoke kind selects
        /// getter or setter. The struct is returned by value, so editing the returned copy changes
        /// nothing until it is passed to set_VideoStreamInfos.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(222)]
        public virtual extern CTVideoStreamInfo get_VideoStreamInfos([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(222)]
        public virtual extern void set_VideoStreamInfos([In()] int Index, [In()] CTVideoStreamInfo Value);
        
        /// <summary>
        /// The same indexed-property pattern as VideoStreamInfos, sharing DispId 223 for get and
        /// set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(223)]
        public virtual extern CTSubtitleStreamInfo get_SubtitleStreamInfos([In()] int Index);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(223)]
        public virtual extern void set_SubtitleStreamInfos([In()] int Index, [In()] CTSubtitleStreamInfo Value);
        
        /// <summary>
        /// Unlike the player's void Seek, this Seek returns its result as a bool through
        /// PreserveSig, so a failed seek yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(232)]
        public virtual extern bool Seek([In()] long APTS, [In()] CSeekFlag ASeekFlags);
        
        /// <summary>
        /// The Optional and DefaultParameterValue attributes let C# callers omit the argument, in
        /// which case -1 is passed; the three DecodeNext/Previous methods below use the same
        /// default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(233)]
        public virtual extern bool Decode([In()] [Optional()] [DefaultParameterValue(-1)] int AStreamIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(234)]
        public virtual extern bool DecodeNextKeyFrame([In()] [Optional()] [DefaultParameterValue(-1)] int AStreamIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(235)]
        public virtual extern bool DecodePreviousFrame([In()] [Optional()] [DefaultParameterValue(-1)] int AStreamIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(236)]
        public virtual extern bool DecodePreviousKeyFrame([In()] [Optional()] [DefaultParameterValue(-1)] int AStreamIndex);
        
        /// <summary>
        /// DispId 240 is out of sequence with its neighbours; what matters is that it matches the
        /// native member, not where it sits in the declaration order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(240)]
        public virtual extern void SaveCurrentFrame([In()] [MarshalAs(UnmanagedType.BStr)] string AFileName);
        
        /// <summary>
        /// Like LoadFile, but the first BSTR carries private data instead of a path, mirroring the
        /// player's OpenStream.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig()]
        [DispId(237)]
        public virtual extern bool LoadFileFromStream([In()] [MarshalAs(UnmanagedType.BStr)] string APrivateData, [In()] [MarshalAs(UnmanagedType.BStr)] string AFormatName);
    }
    
    [Guid("AF3B7084-B6D4-4815-883F-49B6FE0F0456")]
    public enum CSampleFormat
    {
        /// <summary>
        /// CSAMPLE_FMT_NONE sits outside the 0 to 4 range of real formats, and CSAMPLE_FMT_NB
        /// equals 5, the count of the values 0 to 4 declared above it.
        /// </summary>
        CSAMPLE_FMT_NONE = -1,
        CSAMPLE_FMT_U8 = 0,
        CSAMPLE_FMT_S16 = 1,
        CSAMPLE_FMT_S32 = 2,
        CSAMPLE_FMT_FLT = 3,
        CSAMPLE_FMT_DBL = 4,
        CSAMPLE_FMT_NB = 5,
    }
    
    [Guid("9FD70044-30F9-4EC3-ABAC-28FAA85D574B")]
    public enum CSeekFlag
    {
        /// <summary>
        /// The enum has no Flags attribute, and csfAny (3) equals csfBackward | csfByte (1 | 2), so
        /// OR-ing those two flags gives a value that compares equal to csfAny.
        /// </summary>
        csfBackward = 1,
        csfByte = 2,
        csfAny = 3,
        csfFrame = 4,
        csfNone = 0,
    }
    
    [Guid("DD07BFC5-283E-4634-8BDB-C4B795288B61")]
    public enum CTAVDiscard
    {
        /// <summary>
        /// Values are ordered from -16 up to 48, so a comparison on the numeric value follows the
        /// declaration order.
        /// </summary>
        CAVDISCARD_NONE = -16,
        CAVDISCARD_DEFAULT = 0,
        CAVDISCARD_NONREF = 8,
        CAVDISCARD_BIDIR = 16,
        CAVDISCARD_NONKEY = 32,
        CAVDISCARD_ALL = 48,
    }
    
    /// <summary>
    /// Pack=4 and the sequential field order fix the native layout, so fields must not be
    /// reordered, added or retyped.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("881D203B-D68D-4E2E-91C1-73609A400D74")]
    public struct CTAVRational {
        
        /// <summary>
        /// den comes first at offset 0 and num at offset 4, the reverse of the usual num/den
        /// reading, so set the fields by name rather than relying on their position.
        /// </summary>
        public int den;
        
        public int num;
    }
    
    [Guid("D17A655A-1EA2-40C1-AE5C-B9D3D5980275")]
    public enum CTAVSyncType
    {
        CAV_SYNC_AUDIO_MASTER = 0,
        CAV_SYNC_VIDEO_MASTER = 1,
        CAV_SYNC_EXTERNAL_CLOCK = 2,
    }
    
    [Guid("00684671-56DF-4A11-804E-994A75AAEEF3")]
    public enum CTAudioDriver
    {
        
        cadDefault = 0,
        
        cadDirectSound = 1,
        
        cadWaveOut = 2,
    }

    /// <summary>
    /// With Pack=4 no field is aligned beyond 4 bytes. On a 32-bit process, Bitrate sits at 0,
    /// Channels at 4, the CodecName pointer at 8, and Duration at 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("D7D3F307-0C87-4E5E-809C-F2CC45E534C9")]
    public struct CTAudioStreamInfo {
        
        public int Bitrate;
        
        public int Channels;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string CodecName;
        
        public long Duration;
        
        public long DurationScaled;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Language;
        
        public CSampleFormat SampleFormat;
        
        public int SampleRate;
        
        public long StartTime;
        
        public long StartTimeScaled;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("6660F679-1642-4C5D-A9DB-E1E44E4E2828")]
    public struct CTFileStreamInfo
    {
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Album;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Author;
        
        public int Bitrate;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Comment;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Copyright;
        
        public long Duration;
        
        public long StartTime;
        
        public long TimeStamp;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Title;
        
        public int Track;
        
        public int Year;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("53A856B3-3683-4B45-8B72-27785C601369")]
    public struct CTFrameInfo {
        
        public int Height;
        
        /// <summary>
        /// A 16-bit short, not a bool, so the field occupies exactly two bytes in the layout; test
        /// it against zero rather than against a specific true value. Ready and the shorts in
        /// CTTerminateInfo follow the same rule.
        /// </summary>
        public short IsKeyFrame;
        
        public long OriginalDTS;
        
        public long OriginalPTS;
        
        public CPictureType PictureType;
        
        public CAVPixelFormat PixFmt;
        
        public long Position;
        
        public long PTS;
        
        public short Ready;
        
        public int StreamIndex;
        
        public int Width;
        
        /// <summary>
        /// An object field marked UnmanagedType.Struct is marshaled as a VARIANT, so the frame
        /// payload arrives in whatever variant form the native side puts into it, and Size travels
        /// separately as the next field.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object Data;
        
        public int Size;
    }
    
    [Guid("E674E815-0265-4BD5-8168-B0D6AAD9E669")]
    public enum CTInFrameType
    {
        
        cifCanvas = 0,
        
        cifData = 1,
        
        cifDC = 2,
        
        cifYUV = 3,
        
        cifUnknown = -1,
    }

    [Guid("3112935F-9953-41DE-BE83-7E5D92D8C068")]
    public enum CTOutFrameType
    {
        
        coftRGB = 0,
        
        coftJPG = 1,
        
        coftYUV = 2,
        
        coftH264 = 3,
        
        coftUnknown = -1,
    }

    [Guid("D36D7D05-794E-4FF0-9EE4-CD6F808DC2A0")]
    public enum CTPlayState {
        
        cpsPlay = 0,
        
        cpsPause = 1,
        
        cpsResume = 2,
        
        cpsStep = 3,
        
        cpsStop = 4,
        
        cpsEnd = 5,
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("4F40053D-4B5E-47C4-9EF9-935665803825")]
    public struct CTProgressInfo {
        
        public float Bitrate;
        
        public long CurrentDuration;
        
        /// <summary>
        /// Each 64-bit counter here is followed by High and Low int fields in the native layout.
        /// All three fields are read as transmitted, and none is derived from the others on the
        /// managed side.
        /// </summary>
        public int CurrentDurationHigh;
        
        public int CurrentDurationLow;
        
        public long CurrentSize;
        
        public int CurrentSizeHigh;
        
        public int CurrentSizeLow;
        
        public int FileIndex;
        
        public int FPS;
        
        public int FrameNumber;
        
        public float Quality;
        
        public int TaskIndex;
        
        public long TotalDuration;
        
        public int TotalDurationHigh;
        
        public int TotalDurationLow;
    }

    [Guid("0E78D221-6152-45FB-92D7-2837DDB80C1E")]
    public enum CTRepeatType
    {
        
        crtNone = 0,
        
        crtStop = 1,
        
        crtLoop = 2,
    }

    [Guid("9089BAED-048A-401D-89C8-56343B57D5C1")]
    public enum CTSeekOrigin 
    {
        
        csoBeginning = 0,
        
        csoCurrent = 1,
        
        csoEnd = 2,
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("DC2DC9D6-8141-4462-85B8-5BC1BFDD056D")]
    public struct CTSubtitleStreamInfo {
        
        /// <summary>
        /// Both fields are BSTRs, so the struct holds only pointers natively and its size depends
        /// on the process bitness.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CodecName;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Language;
    }
    
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("1612FB12-6296-46BD-8C28-86D1487A31A1")]
    public struct CTTerminateInfo {
        
        /// <summary>
        /// Exception and Finished are 16-bit shorts, and ExceptionMsg is a BSTR that is marshaled
        /// as a separate string.
        /// </summary>
        public short Exception;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string ExceptionMsg;
        
        public short Finished;
        
        public int TaskIndex;
    }
    
    [Guid("EEDB2CCC-3016-4B21-9A92-9AA951DEBDB1")]
    public enum CTVideoDriver
    {
        
        cvdDefault = 0,
        
        cvdDirectDraw = 1,
        
        cvdGDI = 2,
    }
    
    /// <summary>
    /// Worked layout on a 32-bit process: AspectRatio sits at 0, Bitrate at 4, the 4-byte CodecName
    /// pointer at 8, and Duration at 12. Pack=4 is what keeps Duration at 12; with 8-byte packing
    /// it would move to 16 and shift every later field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [Guid("8C082745-FB7E-4120-8F1D-73A858585073")]
    public struct CTVideoStreamInfo {
        
        public float AspectRatio;
        
        public int Bitrate;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string CodecName;
        
        public long Duration;
        
        public long DurationScaled;
        
        /// <summary>
        /// CTAVRational is embedded inline as two ints (den, then num), adding 8 bytes here rather
        /// than a pointer.
        /// </summary>
        public CTAVRational FrameRate;
        
        public int Height;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string Language;
        
        public CAVPixelFormat PixFmt;
        
        public long StartTime;
        
        public long StartTimeScaled;
        
        public int Width;
    }
    
    /// <summary>
    /// The values are consecutive from 0 (ctpIdle) to 6 (ctpTimeCritical), so the numeric order
    /// matches the declaration order.
    /// </summary>
    [Guid("B17F1DD0-9B03-4F8B-A73A-43561D5ED546")]
    public enum CThreadPriority
    {
        ctpIdle = 0,
        ctpLowest = 1,
        ctpLower = 2,
        ctpNormal = 3,
        ctpHigher = 4,
        ctpHighest = 5,
        ctpTimeCritical = 6,
    }
}
