/*
 * Exposes a COM automation interface to managed code: the runtime maps each call through this
 * declaration onto the native object's vtable. Member order, signatures and marshaling attributes
 * must therefore match the native interface exactly. Strings cross as BSTRs, and byte buffers
 * cross as SAFEARRAYs of VT_UI1 surfaced as System.Array.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// ComImport with this Guid tells the runtime that a COM object with that IID implements the
/// interface. TypeIdentifier lets the interface be matched by GUID with the same type embedded in
/// other assemblies.
/// </summary>
[ComImport]
[Guid("6FDE2340-E079-44BF-B3E3-7E99F243E27A")]
[TypeIdentifier]
public interface IDocumentAutomation
{
	/// <summary>
	/// DispId values give the dispatch IDs used for late-bound IDispatch calls; they need not be
	/// contiguous, but each must match the native type library.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(2)]
	int GetStatus();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(4)]
	int SetStatus(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(8)]
	int SetDocumentInfo(int p0, int p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.BStr)] string p3);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(10)]
	int RunCommand(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(13)]
	int GetFlag(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(15)]
	int ToggleFlag(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(16)]
	int GetPageBounds(int p0, int p1, int p2, int p3, int p4, out int p5);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(18)]
	int ResetCounter(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(19)]
	int GetRange(int p0, int p1, out int p2);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(21)]
	int GetMargins(int p0, out int p1, out int p2, out int p3, out int p4);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(30)]
	int GetOffset(int p0, out int p1, out int p2);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(33)]
	int SelectItem(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(36)]
	int RemoveItem(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(37)]
	int SetItemOrder(int p0, int p1);

	/// <summary>
	/// The two ref ints are marked In and Out, so their values are marshaled to the callee and
	/// copied back afterward. The array is only an out parameter and is created from the returned
	/// SAFEARRAY.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(39)]
	int ReadBlock(int p0, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] out Array p1, [In][Out] ref int p2, [In][Out] ref int p3, int p4);

	/// <summary>
	/// The array is passed by ref but marked In only, so changes the callee makes to it are not
	/// marshaled back to the caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(42)]
	int WriteBlock(int p0, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] ref Array p1, int p2);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(44)]
	int SetRect(int p0, int p1, int p2, int p3);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(45)]
	int RunCommandFor(int p0, int p1);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(46)]
	int GetFlagsFor(int p0, int p1);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(47)]
	int ToggleFlagsFor(int p0, int p1);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(55)]
	int QueryCommand(int p0, int p1, out int p2);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(57)]
	int ShowDialog(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(58)]
	int SetTriple(int p0, int p1, int p2);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(59)]
	int SetName(int p0, [MarshalAs(UnmanagedType.BStr)] string p1);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(63)]
	int GetValue(int p0, out int p1);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(64)]
	int GetName(int p0, [MarshalAs(UnmanagedType.BStr)] out string p1, int p2);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(66)]
	int Activate(int p0);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(67)]
	int InsertNamed(int p0, [MarshalAs(UnmanagedType.BStr)] string p1, int p2, int p3);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(74)]
	int ResetCounterFor(int p0, int p1);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(75)]
	int GetDefaults(out int p0, out int p1, out int p2);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[DispId(88)]
	int ReadData(int p0, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] out Array p1);
}


