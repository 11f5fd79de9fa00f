/*
 * Fixed-size layouts for values and objects exchanged with native code, where only the byte size
 * declared in StructLayout matters to callers. The five interface structs are eight bytes each and
 * are handled only through pointers held by the handle classes; DbTimestamp is read as a raw
 * 64-bit microsecond count by TimestampConverter.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DuckDB.Native
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 96)]
	[UnsafeValueType]
	internal struct Struct
	{
		private long _data;
	}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct IStatement
	{
		/// <summary>
		/// One eight-byte field matching the declared Size of 8.
		/// </summary>
		private long _vtable;
	}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct IResultSet
	{
		private long _vtable;
	}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct IConnection
	{
		private long _vtable;
	}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct IAppender
	{
		private long _vtable;
	}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	public struct IDatabase
	{
		private long _vtable;
	}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct DoubleBlock32
	{
		private double _value;
	}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct FloatBlock16
	{
		private float _value;
	}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct DbTimestamp
	{
		/// <summary>
		/// Microseconds counted from the Unix epoch, as consumed by TimestampConverter.
		/// </summary>
		private long _micros;
	}
}
