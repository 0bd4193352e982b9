// Stand-in for Excel and its interop assembly (Microsoft.Office.Interop.Excel), which this machine
// lacks. It keeps one workbook of sheets of cells in memory and offers only the members that the
// toolset calls. Formulas are kept as text and never computed; Run calls the automation add-ins that
// the host loaded, and Undo runs the macro that OnUndo recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Raised with the sheet and the newly selected range.
    /// </summary>
    public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);

    /// <summary>
    /// Raised with the sheet after a calculation.
    /// </summary>
    public delegate void AppEvents_SheetCalculateEventHandler(object Sh);

    public enum XlReferenceStyle
    {
        xlR1C1 = -4150,
        xlA1 = 1
    }

    public enum XlCalculation
    {
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
        xlCalculationSemiautomatic = 2
    }

    public enum XlSheetVisibility
    {
        xlSheetVisible = -1,
        xlSheetHidden = 0,
        xlSheetVeryHidden = 2
    }

    /// <summary>
    /// A property that the interop indexes with one or two arguments, such as Range[cell1, cell2]
    /// or Resize[rows, columns].
    /// </summary>
    public sealed class Indexed<T>
    {
        private readonly Func<object, object, T> m_get;

        internal Indexed(Func<object, object, T> i_get)
        {
            m_get = i_get;
        }

        public T this[object First, object Second = null]
        {
            get { return m_get(First, Second); }
        }
    }

    /// <summary>
    /// Range.Address[RowAbsolute, ColumnAbsolute, ...].
    /// </summary>
    public sealed class AddressIndexer
    {
        private readonly Range m_range;

        internal AddressIndexer(Range i_range)
        {
            m_range = i_range;
        }

        public string this[object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null]
        {
            get { return m_range.get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo); }
        }
    }

    /// <summary>
    /// Range.Rows and Range.Columns: only their Count is read.
    /// </summary>
    public sealed class Dimension
    {
        internal Dimension(int i_count)
        {
            Count = i_count;
        }

        public int Count { get; }
    }

    public class Application
    {
        private readonly List<object> m_addIns = new List<object>();
        private string m_undoProcedure;
        private readonly Worksheet m_activeSheet;
        private Range m_selection;

        public Application()
        {
            ActiveWorkbook = new Workbook(this);
            m_activeSheet = (Worksheet)ActiveWorkbook.Sheets.Add();
            m_selection = (Range)m_activeSheet.Cells[1, 1];
            WorksheetFunction = new WorksheetFunction();
        }

        public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;

        public event AppEvents_SheetCalculateEventHandler SheetCalculate;

        public Workbook ActiveWorkbook { get; }

        public dynamic ActiveSheet
        {
            get { return m_activeSheet; }
        }

        public dynamic Selection
        {
            get { return m_selection; }
        }

        /// <summary>
        /// The handle of the window that stands for Excel's main window; the host sets it.
        /// </summary>
        public int Hwnd { get; set; }

        public XlCalculation Calculation { get; set; } = XlCalculation.xlCalculationAutomatic;

        public bool EnableEvents { get; set; } = true;

        public WorksheetFunction WorksheetFunction { get; }

        public Indexed<Range> Range
        {
            get { return new Indexed<Range>((cell1, cell2) => get_Range(cell1, cell2)); }
        }

        /// <summary>
        /// A reference such as B2, $B$2:$D$5 or Sheet1!A1, or two corner cells, on the active sheet
        /// unless the text names another.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            return Worksheet.RangeOn(m_activeSheet, Cell1, Cell2);
        }

        /// <summary>
        /// Loads an automation add-in object, whose public methods Run can then call.
        /// </summary>
        public void LoadAutomationAddIn(object i_addIn)
        {
            m_addIns.Add(i_addIn);
        }

        /// <summary>
        /// Calls the public method named Macro on a loaded add-in, with the trailing missing
        /// arguments dropped.
        /// </summary>
        public object Run(object Macro, params object[] Args)
        {
            int count = Args.Length;
            while (count > 0 && (Args[count - 1] is Missing || Args[count - 1] == null))
                count--;
            object[] args = Args.Take(count).ToArray();
            foreach (object addIn in m_addIns)
            {
                MethodInfo method = addIn.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == Convert.ToString(Macro) && m.GetParameters().Length == count);
                if (method != null)
                    return method.Invoke(addIn, args);
            }
            throw new COMException("Cannot run the macro '" + Macro + "'.");
        }

        public void OnUndo(string Text, string Procedure)
        {
            m_undoProcedure = Procedure;
        }

        /// <summary>
        /// Runs the macro that the last OnUndo recorded, once.
        /// </summary>
        public void Undo()
        {
            string procedure = m_undoProcedure;
            m_undoProcedure = null;
            if (procedure != null)
                Run(procedure);
        }

        public void Calculate()
        {
            if (EnableEvents && SheetCalculate != null)
                SheetCalculate(m_activeSheet);
        }

        internal void Select(Range i_range)
        {
            m_selection = i_range;
            if (EnableEvents && SheetSelectionChange != null)
                SheetSelectionChange(i_range.Worksheet, i_range);
        }
    }

    public class WorksheetFunction
    {
        /// <summary>
        /// Counts the filled cells of the ranges given, and each other value that is not missing.
        /// </summary>
        public double CountA(params object[] Args)
        {
            double count = 0;
            foreach (object arg in Args)
            {
                Range range = arg as Range;
                if (range != null)
                    count += range.FilledCells().Count();
                else if (arg != null && !(arg is Missing))
                    count++;
            }
            return count;
        }
    }

    public class Workbook
    {
        internal Workbook(Application i_application)
        {
            Sheets = new Sheets(i_application);
        }

        public Sheets Sheets { get; }
    }

    public class Sheets
    {
        private readonly Application m_application;
        private readonly List<Worksheet> m_sheets = new List<Worksheet>();

        internal Sheets(Application i_application)
        {
            m_application = i_application;
        }

        /// <summary>
        /// A sheet by name or by 1-based position; throws when there is none.
        /// </summary>
        public object this[object Index]
        {
            get
            {
                Worksheet sheet = Index is int
                    ? m_sheets.ElementAtOrDefault((int)Index - 1)
                    : m_sheets.FirstOrDefault(s => String.Equals(s.Name, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase));
                if (sheet == null)
                    throw new COMException("Invalid index.");
                return sheet;
            }
        }

        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            Worksheet sheet = new Worksheet(m_application, "Sheet" + (m_sheets.Count + 1));
            m_sheets.Add(sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        private const int MaxRows = 1048576;
        private const int MaxColumns = 16384;
        private static readonly Regex s_reference = new Regex(
            @"^(?:(?:'(?<sheet>[^']+)'|(?<sheet>[^'!:$]+))!)?\$?(?<c1>[A-Za-z]{1,3})\$?(?<r1>[0-9]{1,7})(?::\$?(?<c2>[A-Za-z]{1,3})\$?(?<r2>[0-9]{1,7}))?$");

        internal readonly Dictionary<Tuple<int, int>, Cell> m_cells = new Dictionary<Tuple<int, int>, Cell>();

        internal Worksheet(Application i_application, string i_name)
        {
            Application = i_application;
            Name = i_name;
        }

        public Application Application { get; }

        public string Name { get; set; }

        public XlSheetVisibility Visible { get; set; } = XlSheetVisibility.xlSheetVisible;

        public Range Cells
        {
            get { return new Range(this, 1, 1, MaxRows, MaxColumns); }
        }

        public Indexed<Range> Range
        {
            get { return new Indexed<Range>((cell1, cell2) => RangeOn(this, cell1, cell2)); }
        }

        /// <summary>
        /// The smallest range that holds every filled cell, A1 on an empty sheet.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                if (m_cells.Count == 0)
                    return new Range(this, 1, 1, 1, 1);
                int top = m_cells.Keys.Min(k => k.Item1), left = m_cells.Keys.Min(k => k.Item2);
                return new Range(this, top, left, m_cells.Keys.Max(k => k.Item1) - top + 1, m_cells.Keys.Max(k => k.Item2) - left + 1);
            }
        }

        internal static Range RangeOn(Worksheet i_sheet, object i_cell1, object i_cell2)
        {
            Range first = i_cell1 as Range ?? parse(i_sheet, i_cell1 as string);
            Range second = i_cell2 is Missing || i_cell2 == null ? first : i_cell2 as Range ?? parse(i_sheet, i_cell2 as string);
            int top = Math.Min(first.Row, second.Row), left = Math.Min(first.Column, second.Column);
            int bottom = Math.Max(first.Row + first.Rows.Count, second.Row + second.Rows.Count);
            int right = Math.Max(first.Column + first.Columns.Count, second.Column + second.Columns.Count);
            return new Range(first.Worksheet, top, left, bottom - top, right - left);
        }

        private static Range parse(Worksheet i_sheet, string i_reference)
        {
            Match match = s_reference.Match((i_reference ?? "").Trim());
            if (!match.Success)
                throw new COMException("Exception from HRESULT: 0x800A03EC");
            Worksheet sheet = match.Groups["sheet"].Success
                ? (Worksheet)i_sheet.Application.ActiveWorkbook.Sheets[match.Groups["sheet"].Value]
                : i_sheet;
            int r1 = int.Parse(match.Groups["r1"].Value), c1 = columnNumber(match.Groups["c1"].Value);
            int r2 = match.Groups["r2"].Success ? int.Parse(match.Groups["r2"].Value) : r1;
            int c2 = match.Groups["c2"].Success ? columnNumber(match.Groups["c2"].Value) : c1;
            if (Math.Min(r1, r2) < 1 || Math.Max(r1, r2) > MaxRows || Math.Max(c1, c2) > MaxColumns)
                throw new COMException("Exception from HRESULT: 0x800A03EC");
            return new Range(sheet, Math.Min(r1, r2), Math.Min(c1, c2), Math.Abs(r2 - r1) + 1, Math.Abs(c2 - c1) + 1);
        }

        private static int columnNumber(string i_letters)
        {
            return i_letters.ToUpperInvariant().Aggregate(0, (n, c) => n * 26 + (c - 'A' + 1));
        }

        internal static string ColumnLetters(int i_column)
        {
            string letters = "";
            for (; i_column > 0; i_column = (i_column - 1) / 26)
                letters = (char)('A' + (i_column - 1) % 26) + letters;
            return letters;
        }
    }

    /// <summary>
    /// One filled cell: a formula (kept as text) or a value.
    /// </summary>
    internal sealed class Cell
    {
        public string Formula;
        public object Value;
    }

    public class Range
    {
        internal Range(Worksheet i_sheet, int i_row, int i_column, int i_rows, int i_columns)
        {
            Worksheet = i_sheet;
            Row = i_row;
            Column = i_column;
            Rows = new Dimension(i_rows);
            Columns = new Dimension(i_columns);
        }

        public Worksheet Worksheet { get; }

        public Application Application
        {
            get { return Worksheet.Application; }
        }

        public int Row { get; }

        public int Column { get; }

        public Dimension Rows { get; }

        public Dimension Columns { get; }

        public Range Cells
        {
            get { return this; }
        }

        /// <summary>
        /// The cell at a 1-based row and column from this range's top-left; setting it sets its value.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(Worksheet, Row + Convert.ToInt32(RowIndex) - 1, Column + Convert.ToInt32(ColumnIndex) - 1, 1, 1); }
            set { ((Range)this[RowIndex, ColumnIndex]).Value2 = value; }
        }

        public Indexed<Range> Resize
        {
            get
            {
                return new Indexed<Range>((rows, columns) => new Range(Worksheet, Row, Column,
                    rows is Missing || rows == null ? Rows.Count : Convert.ToInt32(rows),
                    columns is Missing || columns == null ? Columns.Count : Convert.ToInt32(columns)));
            }
        }

        public AddressIndexer Address
        {
            get { return new AddressIndexer(this); }
        }

        /// <summary>
        /// The A1 address, absolute unless told otherwise; External adds the sheet's name.
        /// </summary>
        public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null)
        {
            bool rowAbsolute = !(RowAbsolute is bool) || (bool)RowAbsolute;
            bool columnAbsolute = !(ColumnAbsolute is bool) || (bool)ColumnAbsolute;
            Func<int, int, string> cell = (row, column) =>
                (columnAbsolute ? "$" : "") + Worksheet.ColumnLetters(column) + (rowAbsolute ? "$" : "") + row;
            string address = cell(Row, Column);
            if (Rows.Count > 1 || Columns.Count > 1)
                address += ":" + cell(Row + Rows.Count - 1, Column + Columns.Count - 1);
            return External is bool && (bool)External ? "'" + Worksheet.Name + "'!" + address : address;
        }

        public object Value
        {
            get { return Value2; }
            set { Value2 = value; }
        }

        /// <summary>
        /// The top-left cell's value; setting it stores the value in every cell.
        /// </summary>
        public object Value2
        {
            get { return cell(Row, Column)?.Value; }
            set { setAll(null, value); }
        }

        /// <summary>
        /// The top-left cell's formula, or its value as text; setting text that starts with = stores
        /// a formula in every cell, other text a value.
        /// </summary>
        public object Formula
        {
            get
            {
                Cell c = cell(Row, Column);
                return c == null ? "" : c.Formula ?? Convert.ToString(c.Value, CultureInfo.CurrentCulture);
            }
            set
            {
                string text = Convert.ToString(value, CultureInfo.CurrentCulture);
                if (text.StartsWith("="))
                    setAll(text, null);
                else
                    setAll(null, value);
            }
        }

        public object FormulaArray
        {
            get { return Formula; }
            set { setAll(Convert.ToString(value, CultureInfo.CurrentCulture), null); }
        }

        /// <summary>
        /// True when every cell holds a formula.
        /// </summary>
        public bool HasFormula
        {
            get { return allCells().All(key => cell(key.Item1, key.Item2)?.Formula != null); }
        }

        public string Text
        {
            get { return Convert.ToString(Value2, CultureInfo.CurrentCulture) ?? ""; }
        }

        public object Clear()
        {
            return ClearContents();
        }

        public object ClearContents()
        {
            setAll(null, null);
            return true;
        }

        public object Select()
        {
            Application.Select(this);
            return true;
        }

        /// <summary>
        /// The stand-in keeps no active cell apart from the selection.
        /// </summary>
        public object Activate()
        {
            return true;
        }

        internal IEnumerable<Cell> FilledCells()
        {
            return Worksheet.m_cells.Where(pair => contains(pair.Key)).Select(pair => pair.Value);
        }

        private bool contains(Tuple<int, int> i_cell)
        {
            return i_cell.Item1 >= Row && i_cell.Item1 < Row + Rows.Count
                && i_cell.Item2 >= Column && i_cell.Item2 < Column + Columns.Count;
        }

        private IEnumerable<Tuple<int, int>> allCells()
        {
            for (int row = Row; row < Row + Rows.Count; row++)
                for (int column = Column; column < Column + Columns.Count; column++)
                    yield return Tuple.Create(row, column);
        }

        private Cell cell(int i_row, int i_column)
        {
            Cell c;
            return Worksheet.m_cells.TryGetValue(Tuple.Create(i_row, i_column), out c) ? c : null;
        }

        private void setAll(string i_formula, object i_value)
        {
            bool empty = i_formula == null && (i_value == null || "".Equals(i_value));
            if (empty)
            {
                foreach (var key in Worksheet.m_cells.Keys.Where(contains).ToList())
                    Worksheet.m_cells.Remove(key);
                return;
            }
            foreach (var key in allCells())
                Worksheet.m_cells[key] = new Cell { Formula = i_formula, Value = i_value };
        }
    }
}
