namespace Microsoft.Office.Interop.Excel
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// InterfaceType 2 is an IDispatch-only interface, so each member is called late-bound by its
	/// DispId. The Guid and DispIds must match the Excel type library exactly.
	/// </summary>
	[ComImport, Guid("00020854-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType((short) 2)]
	public interface Border
	{
		/// <summary>
		/// Properties typed object are marshalled as VARIANT (UnmanagedType.Struct), so any value
		/// Excel accepts for the line style can be passed.
		/// </summary>
		[DispId(119)]
		object LineStyle
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(119)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(119)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
		/// <summary>
		/// Gets or sets the weight.
		/// </summary>
		/// <value>The weight.</value>
		[DispId(120)]
		object Weight
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(120)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(120)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
	}

	/// <summary>
	/// TypeIdentifier makes this local declaration type-equivalent to the Excel interop type with
	/// the same Guid, so no interop assembly is needed at run time.
	/// </summary>
	[ComImport, Guid("00020855-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType((short)2)]
	public interface Borders : IEnumerable
	{
		/// <summary>
		/// Gets the border for the given XlBordersIndex.
		/// </summary>
		[DispId(170)]
		Border this[[In] XlBordersIndex Index]
		{
			// The index is forwarded as-is. An index outside XlBordersIndex is rejected by Excel
			// and not by this code.
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(170)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("0002084D-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	[InterfaceType((short) 2)]
	public interface Font
	{
		/// <summary>
		/// Gets or sets the bold.
		/// </summary>
		/// <value>The bold.</value>
		[DispId(96)]
		object Bold
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(96)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(96)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
		/// <summary>
		/// Color takes a VARIANT. It uses DispId 99, as Interior.Color does, because dispatch ids
		/// are scoped to each interface.
		/// </summary>
		[DispId(99)]
		object Color
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(99)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(99)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}
		[DispId(101)]
		object Italic
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(101)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(101)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

	[ComImport, InterfaceType((short)2), TypeIdentifier, Guid("00020870-0000-0000-C000-000000000046")]
	public interface Interior
	{
		/// <summary>
		/// Only the fill colour is declared. Other Interior members cannot be reached through this
		/// interface.
		/// </summary>
		[DispId(99)]
		object Color
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(99)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(99)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
	}
}
