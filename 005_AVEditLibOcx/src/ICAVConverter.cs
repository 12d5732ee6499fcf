/*
 * Declares the imported COM dual interface through which .NET code drives the native converter
 * object. Callers load or query a library, build a list of conversion tasks that combine file,
 * stream and frame inputs and outputs, adjust each task by its integer index, and then start,
 * pause, resume, stop or wait on the work. Every member is a runtime-implemented stub whose call
 * goes straight to the COM object, so the GUID, the member order (vtable slots) and the DispIds
 * must match the native type library. Methods marked PreserveSig return the native value
 * unchanged, while the rest turn a failing HRESULT into a .NET exception.
 */
namespace AVEditLibOcx
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType 0x1040 is FDual (0x40) plus FDispatchable (0x1000), so the interface can be
    /// bound either through its vtable or through IDispatch by DispId.
    /// </summary>
    [Guid("C4AE432E-C4C8-42C9-B95F-69A81F4CBA11")]
    [ComImport]
    [TypeLibType((short) 0x1040)]
    public interface ICAVConverter
    {
        /// <summary>
        /// VariantBool marshals the COM VARIANT_BOOL, where -1 means true and 0 means false, to a
        /// .NET bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0xc9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AVLibLoaded();
        /// <summary>
        /// Like the other Add…Task methods, this one is PreserveSig and returns a plain int, so no
        /// HRESULT check or exception happens on this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xef)]
        int AddFileToFrameTask([In, MarshalAs(UnmanagedType.BStr)] string AIFileName, [In] CAVPixelFormat APixelFormat, [In] CTOutFrameType AFrameType);
        /// <summary>
        /// The frame rate is passed as two ints, AFrameRateNum and AFrameRateDen, instead of a
        /// single number.
        /// </summary>
        [DispId(0xf2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddFrameToFileTask([In] CTInFrameType AInFrameType, [In] int AFrameRateNum, [In] int AFrameRateDen, [In] int AFrameSizeWidth, [In] int AFrameSizeHeight, [In] int ABitsPerPixel, [In] CAVPixelFormat APixelFormat, [In, MarshalAs(UnmanagedType.BStr)] string AOFileName);
        /// <summary>
        /// Unlike the other frame-input variants, this method takes both an input and an output
        /// pixel format, because frames come in and go out.
        /// </summary>
        [DispId(0xf1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddFrameToFrameTask([In] CTInFrameType AInFrameType, [In] int AFrameRateNum, [In] int AFrameRateDen, [In] int AFrameSizeWidth, [In] int AFrameSizeHeight, [In] int ABitsPerPixel, [In] CAVPixelFormat AInPixelFormat, [In] CAVPixelFormat AOutPixelFormat, [In] CTOutFrameType AOutFrameType);
        [DispId(0xf3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddFrameToStreamTask([In] CTInFrameType AInFrameType, [In] int AFrameRateNum, [In] int AFrameRateDen, [In] int AFrameSizeWidth, [In] int AFrameSizeHeight, [In] int ABitsPerPixel, [In] CAVPixelFormat APixelFormat, [In, MarshalAs(UnmanagedType.BStr)] string AOutPrivateData);
        [DispId(0xeb)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddFileToStreamTask([In, MarshalAs(UnmanagedType.BStr)] string AIFileName, [In, MarshalAs(UnmanagedType.BStr)] string AOutPrivateData);
        /// <summary>
        /// Returns a VARIANT_BOOL converted to bool, so the caller must test the result because no
        /// exception is raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0xe6)]
        bool AddInputFile([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xf0)]
        int AddStreamToFrameTask([In, MarshalAs(UnmanagedType.BStr)] string AInPrivateData, [In] CAVPixelFormat APixelFormat, [In] CTOutFrameType AFrameType);
        [DispId(0xee)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddStreamToFileTask([In, MarshalAs(UnmanagedType.BStr)] string AInPrivateData, [In, MarshalAs(UnmanagedType.BStr)] string AOFileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xec)]
        int AddStreamToStreamTask([In, MarshalAs(UnmanagedType.BStr)] string AInPrivateData, [In, MarshalAs(UnmanagedType.BStr)] string AOutPrivateData);
        [DispId(0xcc)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddTask([In, MarshalAs(UnmanagedType.BStr)] string AIFileName, [In, MarshalAs(UnmanagedType.BStr)] string AOFileName);
        /// <summary>
        /// DispId 210 is decimal; it equals 0xd2 and sits between AddTask (0xcc) and Exchange
        /// (0xd3). Because this method has no PreserveSig, a failing HRESULT surfaces as an
        /// exception.
        /// </summary>
        [DispId(210)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ClearTasks();
        [DispId(0xf4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool EncoderExisted([In, MarshalAs(UnmanagedType.BStr)] string AEncoderName);
        /// <summary>
        /// Takes two task indexes, ATaskIndex1 and ATaskIndex2, within the same task list.
        /// </summary>
        [DispId(0xd3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Exchange([In] int ATaskIndex1, [In] int ATaskIndex2);
        /// <summary>
        /// PreserveSig, so a failed load comes back in the bool result and not as an exception.
        /// </summary>
        [DispId(0xca)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool LoadAVLib([In, MarshalAs(UnmanagedType.BStr)] string APath);
        [DispId(0xd6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Pause();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xd4)]
        void RemoveTask([In] int ATaskIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xd7)]
        void Resume();
        [DispId(0xce)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetLicenseKey([In, MarshalAs(UnmanagedType.BStr)] string ASeed, [In, MarshalAs(UnmanagedType.BStr)] string ALiscenseKey);
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [DispId(0xe7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool SetOutputFile([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AFileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xed)]
        bool SetOutputFrame([In] int ATaskIndex, [In] CAVPixelFormat APixelFormat, [In] CTOutFrameType AFrameType);
        [DispId(0xea)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool SetOutputStream([In] int ATaskIndex, [In, MarshalAs(UnmanagedType.BStr)] string AOutPrivateData);
        [DispId(0xd8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Stop([In] bool AWaitFor);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xe4)]
        void StartAndWait();
        /// <summary>
        /// DefaultParameterValue(1) writes a default thread count of 1 into the metadata for this
        /// parameter.
        /// </summary>
        [DispId(0xd5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Start([In, DefaultParameterValue(1)] int AThreadCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0xcb)]
        void UnloadAVLib();
        /// <summary>
        /// DispId 220 is decimal; it equals 0xdc.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(220)]
        void Wait([In] int WaitTime);
        /// <summary>
        /// This method and set_TerminateInfo share DispId 0xe5 and carry SpecialName, which makes
        /// them the get and put halves of a single COM property indexed by ATaskIndex. C# can only
        /// declare default indexers, so the property appears here as accessor methods.
        /// </summary>
        [DispId(0xe5)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        CTTerminateInfo get_TerminateInfo([In] int ATaskIndex);
        /// <summary>
        /// Put half of the indexed TerminateInfo property. It takes the same task index as the
        /// getter plus the new value.
        /// </summary>
        [DispId(0xe5)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_TerminateInfo([In] int ATaskIndex, [In] CTTerminateInfo Value);
    }
}
