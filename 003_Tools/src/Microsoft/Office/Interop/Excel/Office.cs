/*
 * Declares, as IDispatch-only COM interfaces, the part of Excel's object model the program drives:
 * Application opens files through Workbooks, a Workbook yields Sheets and a Worksheet, and
 * Worksheet and Range lead on to Font, Interior, Borders, Style and PageSetup for formatting and
 * print setup. InterfaceType 2 means IDispatch, so each property or method is invoked late-bound
 * by its DispId; only the DispId, the parameter order and the VARIANT marshaling must match Excel,
 * and declaration order does not matter. The enums carry only the Excel constants needed, with the
 * numbers Excel expects.
 */
namespace Microsoft.Office.Interop.Excel
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The Guid is the interface id asked for when a COM object is cast to Border; a wrong one
	/// makes the cast fail.
	/// </summary>
	[ComImport, Guid("00020854-0000-0000-C000-000000000046"), InterfaceType((short) 2)]
	public interface Border
	{
		/// <summary>
		/// LineStyle and Weight are typed object and marshaled as VARIANT, so an XlLineStyle or
		/// XlBorderWeight member, or another value Excel accepts, can be set without a matching
		/// enum type.
		/// </summary>
		[DispId(119)]
		object LineStyle
		{
			// Like every accessor in these interfaces it has no managed body; the runtime routes
			// the call through IDispatch using DispId 119.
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
	/// Excel's object is reached through the Guid alone, so no interop assembly is needed at run
	/// time. No type here carries TypeIdentifier: the compiler hides such embedded types from other
	/// assemblies, and the stand-in for Excel (stubs/ExcelStandIn) implements these interfaces.
	/// </summary>
	[ComImport, Guid("00020855-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface Borders : IEnumerable
	{
		/// <summary>
		/// Gets the border for the given XlBordersIndex.
		/// </summary>
		[DispId(170)]
		Border this[[In] XlBordersIndex Index]
		{
			// Returned as a COM interface pointer that the runtime wraps as Border; the index enum
			// travels as its integer value.
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(170)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	/// <summary>
	/// Bold, Color and Italic are VARIANT properties, so a bool or a color number can be set
	/// directly.
	/// </summary>
	[ComImport]
	[Guid("0002084D-0000-0000-C000-000000000046")]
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
		/// DispId 99 is also Interior.Color; DispIds are looked up per interface, so two interfaces
		/// sharing a number is expected.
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

	[ComImport, InterfaceType((short)2), Guid("00020870-0000-0000-C000-000000000046")]
	public interface Interior
	{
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

	/// <summary>
	/// Excel itself (_Application). Only the members ManageExcel uses are declared; as the interface is
	/// IDispatch-only, each is called by its DispId and the others need no placeholder.
	/// </summary>
	[ComImport, Guid("000208D5-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface Application
	{
		/// <summary>
		/// With false, Excel shows no prompts and takes the default answer itself, which lets calls
		/// such as SaveAs and Close return without a user.
		/// </summary>
		[DispId(343)]
		bool DisplayAlerts
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(343)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(343)]
			[param: In]
			set;
		}
		/// <summary>
		/// Visible decides whether the Excel window appears; automation works either way.
		/// </summary>
		[DispId(558)]
		bool Visible
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(558)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(558)]
			[param: In]
			set;
		}
		/// <summary>
		/// Application.Workbooks.Open(path) is the way from Excel to a Workbook.
		/// </summary>
		[DispId(572)]
		Workbooks Workbooks
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(572)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// With DisplayAlerts off, Quit does not stop to offer saving open workbooks.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(302)]
		void Quit();
	}

	/// <summary>
	/// Only Open is declared, with one BStr argument, so the path string is passed as a COM string.
	/// </summary>
	[ComImport, Guid("000208DB-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface Workbooks
	{
		/// <summary>
		/// Excel's other parameters of Open are optional and left out.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1923)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename);
	}

	/// <summary>
	/// The workbook (_Workbook).
	/// </summary>
	[ComImport, Guid("000208DA-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface Workbook
	{
		/// <summary>
		/// Returned as an interface pointer so it can be indexed through the default member of
		/// Sheets.
		/// </summary>
		[DispId(485)]
		Sheets Sheets
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(485)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// Called without SaveChanges: with DisplayAlerts off, Excel closes without saving.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(277)]
		void Close();
		/// <summary>
		/// Filename and FileFormat are VARIANTs, so the path string and a boxed XlFileFormat value
		/// can be passed; Excel's other SaveAs parameters are not declared and take Excel's
		/// defaults.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1925)]
		void SaveAs([In, MarshalAs(UnmanagedType.Struct)] object Filename, [In, MarshalAs(UnmanagedType.Struct)] object FileFormat);
		/// <summary>
		/// From and To stay optional so that OpenAfterPublish can be named after them.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2493)]
		void ExportAsFixedFormat([In] XlFixedFormatType Type, [In, MarshalAs(UnmanagedType.Struct)] object Filename, [In, MarshalAs(UnmanagedType.Struct)] object Quality, [In, MarshalAs(UnmanagedType.Struct)] object IncludeDocProperties, [In, MarshalAs(UnmanagedType.Struct)] object IgnorePrintAreas, [In, Optional, MarshalAs(UnmanagedType.Struct)] object From, [In, Optional, MarshalAs(UnmanagedType.Struct)] object To, [In, Optional, MarshalAs(UnmanagedType.Struct)] object OpenAfterPublish);
	}

	/// <summary>
	/// Sheets holds only its default member, DispId 0, which IDispatch uses for indexing.
	/// </summary>
	[ComImport, Guid("000208D7-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface Sheets
	{
		/// <summary>
		/// Default member: the sheet at a 1-based index or of a name.
		/// </summary>
		[DispId(0)]
		Worksheet this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	/// <summary>
	/// A sheet (_Worksheet).
	/// </summary>
	[ComImport, Guid("000208D8-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface Worksheet
	{
		/// <summary>
		/// UsedRange spans the cells Excel counts as used, formatting included, so its Rows.Count
		/// and Columns.Count give the size of the data block, blank rows and columns inside it
		/// counted.
		/// </summary>
		[DispId(412)]
		Range UsedRange
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(412)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// The accessor of Excel's two-argument Range property, which C# can call but not declare.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(197)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Range get_Range([In, MarshalAs(UnmanagedType.Struct)] object Cell1, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Cell2);
		/// <summary>
		/// All columns of the sheet as one Range, so ColumnWidth can be set on one column or on
		/// many.
		/// </summary>
		[DispId(241)]
		Range Columns
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(241)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// ExportAsFixedFormat lays pages out from these settings, so they must be set before
		/// exporting.
		/// </summary>
		[DispId(998)]
		PageSetup PageSetup
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(998)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface Range
	{
		/// <summary>
		/// Rows and Columns return Ranges again, so Count on them gives row or column counts:
		/// Rows.Count is 3 and Columns.Count is 4 for A1:D3.
		/// </summary>
		[DispId(258)]
		Range Rows
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(258)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(241)]
		Range Columns
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(241)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// On a plain range Count counts cells, 12 for A1:D3, so take it from Rows or Columns when
		/// a row or column count is wanted.
		/// </summary>
		[DispId(118)]
		int Count
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(118)]
			get;
		}
		/// <summary>
		/// A single cell gives its value; several cells give a 1-based object[,]. A 2D array
		/// written fills the range cell by cell. Typed dynamic because it is read into object[,] and
		/// written from string[,] and string[].
		/// </summary>
		[DispId(1388)]
		dynamic Value2
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1388)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1388)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
		/// <summary>
		/// A VARIANT because Excel reports a range with mixed settings as a null value; setting
		/// true wraps every cell of the range.
		/// </summary>
		[DispId(276)]
		object WrapText
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(276)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(276)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
		/// <summary>
		/// Read-only here: the Style object is reached through this getter and changed through its
		/// own properties.
		/// </summary>
		[DispId(260)]
		Style Style
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(260)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// Font and Interior return objects for the whole range, so one property set formats every
		/// cell in it.
		/// </summary>
		[DispId(146)]
		Font Font
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(146)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(129)]
		Interior Interior
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(129)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// Indexed by XlBordersIndex; each Border returned sets one line of the range, an outer
		/// edge or an inner line.
		/// </summary>
		[DispId(435)]
		Borders Borders
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(435)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// Default member: on a set of columns, Columns[i] is the i-th column (1-based).
		/// </summary>
		[DispId(0)]
		Range this[[In, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
		{
			// Called as range[i] with ColumnIndex omitted; the omitted optional object is sent as
			// a missing argument, leaving Excel to read i relative to the range.
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// A VARIANT in Excel's character-width units; a range whose columns differ reads back as
		/// null.
		/// </summary>
		[DispId(242)]
		object ColumnWidth
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(242)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(242)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
	}

	/// <summary>
	/// The named style of a range: a change applies to every cell of that style.
	/// </summary>
	[ComImport, Guid("00020852-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface Style
	{
		/// <summary>
		/// Typed object so an alignment constant can be set as a plain number.
		/// </summary>
		[DispId(137)]
		object VerticalAlignment
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(137)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(137)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
	}

	/// <summary>
	/// The print settings of a sheet, used for the PDF export.
	/// </summary>
	[ComImport, Guid("000208B4-0000-0000-C000-000000000046"), InterfaceType((short)2)]
	public interface PageSetup
	{
		/// <summary>
		/// Orientation and PaperSize use enums that declare one member each, but the value is
		/// carried as an integer, so a cast from another number still reaches Excel and a getter
		/// may return an undeclared value without error.
		/// </summary>
		[DispId(134)]
		XlPageOrientation Orientation
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(134)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(134)]
			[param: In]
			set;
		}
		[DispId(1007)]
		XlPaperSize PaperSize
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1007)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1007)]
			[param: In]
			set;
		}
		/// <summary>
		/// Margins are doubles in points: 1 cm is about 28.35 points (72 / 2.54).
		/// </summary>
		[DispId(1015)]
		double FooterMargin
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1015)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1015)]
			[param: In]
			set;
		}
		[DispId(1016)]
		double HeaderMargin
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1016)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1016)]
			[param: In]
			set;
		}
		[DispId(1002)]
		double BottomMargin
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1002)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1002)]
			[param: In]
			set;
		}
		[DispId(999)]
		double LeftMargin
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(999)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(999)]
			[param: In]
			set;
		}
		[DispId(1000)]
		double RightMargin
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1000)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1000)]
			[param: In]
			set;
		}
		[DispId(1001)]
		double TopMargin
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1001)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1001)]
			[param: In]
			set;
		}
		/// <summary>
		/// Zoom, FitToPagesWide and FitToPagesTall are VARIANTs because Excel accepts false as well
		/// as a number; fitting to pages takes effect only when Zoom is false.
		/// </summary>
		[DispId(663)]
		object Zoom
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(663)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(663)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
		[DispId(1014)]
		object FitToPagesWide
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1014)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1014)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
		[DispId(1013)]
		object FitToPagesTall
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1013)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1013)]
			[param: MarshalAs(UnmanagedType.Struct), In]
			set;
		}
		[DispId(1004)]
		bool PrintGridlines
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1004)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1004)]
			[param: In]
			set;
		}
		/// <summary>
		/// Header and footer texts are COM strings in which Excel reads codes starting with
		/// '&amp;', such as &amp;P for the page number.
		/// </summary>
		[DispId(1026)]
		string RightHeader
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1026)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1026)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(1018)]
		string LeftHeader
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1018)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1018)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(1017)]
		string LeftFooter
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1017)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1017)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(1025)]
		string RightFooter
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1025)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1025)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
	}

	/// <summary>
	/// The outer edges and inner lines of a range. The two diagonals (5, 6) are left out, so every
	/// member here is a line that ManageExcel.SetBorder draws.
	/// </summary>
	public enum XlBordersIndex
	{
		/// <summary>
		/// Values are Excel's own constants and reach it as plain integers, so they must not be
		/// renumbered.
		/// </summary>
		xlEdgeLeft = 7,
		xlEdgeTop = 8,
		xlEdgeBottom = 9,
		xlEdgeRight = 10,
		xlInsideVertical = 11,
		xlInsideHorizontal = 12
	}

	public enum XlLineStyle
	{
		xlContinuous = 1
	}

	public enum XlBorderWeight
	{
		xlThin = 2
	}

	public enum XlFileFormat
	{
		/// <summary>
		/// The OpenXML workbook format; SaveAs receives this number in its FileFormat VARIANT.
		/// </summary>
		xlOpenXMLWorkbook = 51
	}

	public enum XlPageOrientation
	{
		xlLandscape = 2
	}

	public enum XlPaperSize
	{
		xlPaperA4 = 9
	}

	public enum XlHAlign
	{
		/// <summary>
		/// Negative, like many Excel constants; the enum holds it as any int.
		/// </summary>
		xlHAlignCenter = -4108
	}

	public enum XlFixedFormatType
	{
		/// <summary>
		/// Type is the only ExportAsFixedFormat argument typed as an enum, and this member selects
		/// PDF.
		/// </summary>
		xlTypePDF = 0
	}

	public enum XlFixedFormatQuality
	{
		/// <summary>
		/// Standard quality, passed boxed into the Quality VARIANT.
		/// </summary>
		xlQualityStandard = 0
	}
}
