/*
 * Declares a dual COM interface with a single Init method, dispatched as DispId 206.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AVEditLibOcx;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("E946541D-2FE1-46C0-B9CF-1DFE8C377E3F")]
public interface ICInputOptions
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(206)]
    void Init();
}
