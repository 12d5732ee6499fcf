/*
 * Declares a dual COM interface that loads a native library from a path and opens a source by file
 * name and format, or by a private-data string. It classifies streams by index, seeks and decodes
 * frames, and saves the current frame to a file. Methods marked PreserveSig return the native bool
 * as it is, so a false result raises no exception. The void methods let the runtime turn a failing
 * HRESULT into a COMException.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AVEditLibOcx;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("7A7B5655-CC42-43EB-A6FF-A94004E21A5C")]
public interface ICAVPrope
{
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(201)]
    bool LoadFile([In][MarshalAs(UnmanagedType.BStr)] string AFileName, [In][MarshalAs(UnmanagedType.BStr)] string AFormatName);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(207)]
    bool AVLibLoaded();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(208)]
    bool LoadAVLib([In][MarshalAs(UnmanagedType.BStr)] string APath);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(209)]
    void UnloadAVLib();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(210)]
    void CloseFile();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(211)]
    bool IsAudioStream([In] int AStreamIndex);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(212)]
    bool IsVideoStream([In] int AStreamIndex);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(213)]
    bool IsSubtitleStream([In] int AStreamIndex);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(214)]
    void SetLicenseKey([In][MarshalAs(UnmanagedType.BStr)] string ASeed, [In][MarshalAs(UnmanagedType.BStr)] string ALiscenseKey);

    /// <summary>
    /// The get_ and set_ methods share DispId 222 and carry SpecialName, so in the type library
    /// they form one indexed property, VideoStreamInfos[Index]. From C# the two accessors are
    /// called as plain methods.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(222)]
    CTVideoStreamInfo get_VideoStreamInfos([In] int Index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(222)]
    void set_VideoStreamInfos([In] int Index, [In] CTVideoStreamInfo Value);

    /// <summary>
    /// This get_/set_ pair under DispId 223 forms the indexed SubtitleStreamInfos property in the
    /// same way.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(223)]
    CTSubtitleStreamInfo get_SubtitleStreamInfos([In] int Index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(223)]
    void set_SubtitleStreamInfos([In] int Index, [In] CTSubtitleStreamInfo Value);

    /// <summary>
    /// The position is one 64-bit long here, unlike the low/high int pair used by the stream seek
    /// callback.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(232)]
    bool Seek([In] long APTS, [In] CSeekFlag ASeekFlags);

    /// <summary>
    /// DefaultParameterValue stores -1 as the default stream index in metadata. The same convention
    /// appears on all four decode methods.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(233)]
    bool Decode([In][DefaultParameterValue(-1)] int AStreamIndex);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(234)]
    bool DecodeNextKeyFrame([In][DefaultParameterValue(-1)] int AStreamIndex);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(235)]
    bool DecodePreviousFrame([In][DefaultParameterValue(-1)] int AStreamIndex);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(236)]
    bool DecodePreviousKeyFrame([In][DefaultParameterValue(-1)] int AStreamIndex);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(240)]
    void SaveCurrentFrame([In][MarshalAs(UnmanagedType.BStr)] string AFileName);

    /// <summary>
    /// Takes the same format name as LoadFile, but a private-data string in place of a file name.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(237)]
    bool LoadFileFromStream([In][MarshalAs(UnmanagedType.BStr)] string APrivateData, [In][MarshalAs(UnmanagedType.BStr)] string AFormatName);
}
