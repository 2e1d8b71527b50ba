namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Embedded interop type: the type library GUID and full name must match the Excel type so the
    /// runtime can unify it with the real interop assembly.
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlRangeValueDataType")]
    public enum XlRangeValueDataType
    {
        /// <summary>
        /// Numeric values are the Excel constants passed through get_Value and set_Value, so they
        /// must keep these numbers.
        /// </summary>
        xlRangeValueDefault = 10,
        xlRangeValueMSPersistXML = 12,
        xlRangeValueXMLSpreadsheet = 11
    }

    /// <summary>
    /// InterfaceType 2 is dispatch-only, so every call goes through IDispatch by DispId and the
    /// declared order of members does not matter.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType((short) 2)]
    public interface Range : IEnumerable
    {
        /// <summary>
        /// DispId 0 is the default member, so Range[row, column] reaches the same property as
        /// indexing the range in Excel.
        /// </summary>
        [IndexerName("_Default"), DispId(0)]
        dynamic this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [param: In, Optional, MarshalAs(UnmanagedType.Struct)]
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }

        /// <summary>
        /// Value is read and written with its data type left out (xlRangeValueDefault), so it is
        /// declared as a plain property; DispId 6 is Excel's Value.
        /// </summary>
        [DispId(6)]
        object Value
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
            set;
        }
    }

    /// <summary>
    /// Only the indexer is declared; Index may be a 1-based position or a sheet name, and the
    /// result is the raw sheet dispatch object, typed dynamic so it converts to Worksheet.
    /// </summary>
    [TypeIdentifier, Guid("000208D7-0000-0000-C000-000000000046"), ComImport]
    public interface Sheets : IEnumerable
    {
        [DispId(0), IndexerName("_Default")]
        dynamic this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
    }

    [ComImport, Guid("000208DB-0000-0000-C000-000000000046"), DefaultMember("_Default"), TypeIdentifier]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// Parameters after Filename are optional and go as missing values when omitted;
        /// LCIDConversion(15) inserts the locale id after the fifteen declared arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [LCIDConversion(15), DispId(0x783), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Workbook Open([In, MarshalAs(UnmanagedType.BStr)] string Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object UpdateLinks, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnly, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object IgnoreReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Origin, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Delimiter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Editable, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Notify, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Converter, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CorruptLoad);
    }

    /// <summary>
    /// The Excel application. `new Application()` creates Excel.Application through COM; where
    /// Excel or COM is missing (as under Mono, which has no ole32), that throws to the caller.
    /// Calls go through IDispatch by DispId, so only the members used are declared.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass)), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        [DispId(0x23c)]
        Workbooks Workbooks
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23c)]
            get;
        }
    }

    /// <summary>
    /// The Excel.Application coclass.
    /// </summary>
    [ComImport, Guid("00024500-0000-0000-C000-000000000046"), ClassInterface(ClassInterfaceType.None)]
    public class ApplicationClass
    {
    }

    /// <summary>
    /// A workbook, as Workbooks.Open returns it; only its sheets are read.
    /// </summary>
    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbook
    {
        [DispId(0x1e5)]
        Sheets Sheets
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1e5)]
            get;
        }
    }

    /// <summary>
    /// A worksheet; Cells[row, column] gives the 1-based cell as a Range.
    /// </summary>
    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Worksheet
    {
        [DispId(0xee)]
        Range Cells
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xee)]
            get;
        }
    }
}
