/*
 * Delegate for IsOutStreamed handlers, each of which must assign Ret.
 */
namespace AVEditLibOcx
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ICAVConverterEvents_IsOutStreamedEventHandler([In] int ATaskIndex, [Out] out bool Ret);
}
