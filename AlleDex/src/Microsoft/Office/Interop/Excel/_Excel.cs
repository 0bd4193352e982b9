/*
 * Declares the part of Excel's COM automation model the program uses: an application object that
 * returns a Range for a cell reference, gives the current selection and has a default value; a
 * Range that reports its address and can be selected; and the handler shape for sheet
 * selection-change events. TypeIdentifier lets each type match Excel's own interop type by
 * identity.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [CompilerGenerated]
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_SheetSelectionChangeEventHandler")]
    public delegate void AppEvents_SheetSelectionChangeEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh, [In][MarshalAs(UnmanagedType.Interface)] Range Target);
    [CompilerGenerated, TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlReferenceStyle")]
    public enum XlReferenceStyle
    {
        xlR1C1 = -4150,
        xlA1 = 1
    }

    [ComImport, CompilerGenerated, TypeIdentifier, Guid("00020846-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : IEnumerable
    {
        /// <summary>
        /// C# sees this as an indexer, but COM sees a property named Address. Every argument may be
        /// left out, and the reference style then defaults to A1.
        /// </summary>
        [IndexerName("Address")]
        [DispId(236)]
        string this[[Optional][In][MarshalAs(UnmanagedType.Struct)] object RowAbsolute, [Optional][In][MarshalAs(UnmanagedType.Struct)] object ColumnAbsolute, [Optional][DefaultParameterValue(XlReferenceStyle.xlA1)][In] XlReferenceStyle ReferenceStyle, [Optional][In][MarshalAs(UnmanagedType.Struct)] object External, [Optional][In][MarshalAs(UnmanagedType.Struct)] object RelativeTo] { [DispId(236), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(235), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Select();
    }

    [ComImport, TypeIdentifier, Guid("000208D5-0000-0000-C000-000000000046")]
    public interface _Application
    {
        /// <summary>
        /// Cell2 may be left out to get the range named by Cell1 alone.
        /// </summary>
        [IndexerName("Range")]
        [DispId(197)]
        Range this[[In][MarshalAs(UnmanagedType.Struct)] object Cell1, [Optional][In][MarshalAs(UnmanagedType.Struct)] object Cell2] { [DispId(197), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Typed as object because the selection need not be a Range, so callers must check or
        /// cast. LCIDConversion(0) has the runtime pass the current locale ID as the first COM
        /// argument.
        /// </summary>
        [DispId(147)]
        object Selection { [DispId(147), LCIDConversion(0)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Dispatch ID 0 is the object's COM default member.
        /// </summary>
        [DispId(0)]
        string _Default { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
