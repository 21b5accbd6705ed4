/*
 * COM interop declarations for the Windows IFilter text-extraction interface. A caller calls Init
 * first, then repeatedly calls GetChunk and, for text chunks, GetText until it signals no more
 * text, reading chunk kind and break type from the enums declared here. The structures mirror the
 * native layouts that the marshaller passes to and from the filter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Dralalio.IFilter
{
	public enum CHUNKSTATE
	{
		CHUNK_TEXT = 1,
		/// <summary>
		/// Implicitly 2, so the three states are the distinct bits 1, 2 and 4.
		/// </summary>
		CHUNK_VALUE,
		CHUNK_FILTER_OWNED_VALUE = 4
	}

	public enum CHUNK_BREAKTYPE
	{
		CHUNK_NO_BREAK,
		CHUNK_EOW,
		CHUNK_EOS,
		CHUNK_EOP,
		CHUNK_EOC
	}

	/// <summary>
	/// Sequential layout keeps the three ints in declared order, matching the native FILTERREGION
	/// that BindRegion receives by reference.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct FILTERREGION
	{
		public int idChunk;

		public int cwcStart;

		public int cwcExtent;
	}

	public struct FULLPROPSPEC
	{
		public Guid guidPropSet;

		public PROPSPEC psProperty;
	}

	[Flags]
	internal enum IFILTER_FLAGS
	{
		IFILTER_FLAGS_OLE_PROPERTIES = 1
	}

	[ComImport]
	[Guid("89BCB740-6119-101A-BCB7-00DD010655AF")]
	[SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes")]
	[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Init")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	internal interface IFilter
	{
		/// <summary>
		/// PreserveSig returns the native HRESULT as the return value instead of throwing, so each
		/// caller must check the code itself.
		/// </summary>
		[PreserveSig]
		IFilterReturnCode Init(IFILTER_INIT grfFlags, int cAttributes, IntPtr aAttributes, out IFILTER_FLAGS pdwFlags);

		[PreserveSig]
		IFilterReturnCode GetChunk(out STAT_CHUNK pStat);

		/// <summary>
		/// On entry pcwcBuffer holds the capacity of awcBuffer in characters; on return it holds
		/// how many characters were written.
		/// </summary>
		[PreserveSig]
		IFilterReturnCode GetText(ref uint pcwcBuffer, [Out][MarshalAs(UnmanagedType.LPArray)] char[] awcBuffer);

		[PreserveSig]
		int GetValue(ref IntPtr PropVal);

		[PreserveSig]
		int BindRegion(ref FILTERREGION origPos, ref Guid riid, ref object ppunk);
	}

	/// <summary>
	/// propid and lpwstr share offset 4, so only one is meaningful at a time; ulKind says whether
	/// the property is named by id or by string.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	[SuppressMessage("Microsoft.Interoperability", "CA1815:AvoidNonConstantEquivalentFieldsInStructs", MessageId = "lpwstr")]
	public struct PROPSPEC
	{
		[FieldOffset(0)]
		public int ulKind;

		[FieldOffset(4)]
		public int propid;

		[FieldOffset(4)]
		public IntPtr lpwstr;
	}
}
