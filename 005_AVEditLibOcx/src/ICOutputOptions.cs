/*
 * Declares a dual COM interface whose only member is Init, dispatched as DispId 259.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AVEditLibOcx;

[ComImport]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[Guid("89782670-298C-496B-AFA9-6F2702836992")]
public interface ICOutputOptions
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(259)]
    void Init();
}
