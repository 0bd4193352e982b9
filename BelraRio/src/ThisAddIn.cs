using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace BelraRio
{
    /// <summary>
    /// The add-in object: the add-in runtime creates it with Excel's application and starts it.
    /// </summary>
    public partial class ThisAddIn
    {
        private readonly RibbonFactory m_ribbonFactory;

        /// <summary>
        /// Create the add-in for the Excel application
        /// </summary>
        /// <param name="i_app">A reference to Excel application</param>
        /// <param name="i_ribbonFactory">The runtime's ribbon factory</param>
        public ThisAddIn(Excel.Application i_app, RibbonFactory i_ribbonFactory)
        {
            Application = i_app;
            m_ribbonFactory = i_ribbonFactory;
        }

        public Excel.Application Application { get; }

        internal FillingEvents FillingEvents { get; private set; }

        internal ExcelWindow ExcelWindow { get; private set; }

        /// <summary>
        /// The tables that follow their count cell after a calculation
        /// </summary>
        internal List<RangeData> DataRanges { get; } = new List<RangeData>();

        /// <summary>
        /// The active cell's content when an insertion starts - its formula when it has one, else
        /// its value - with that flag
        /// </summary>
        internal KeyValuePair<object, bool> ActiveCellValue { get; private set; }

        /// <summary>
        /// Start the add-in: its window, its fill handlers and its ribbon
        /// </summary>
        public void Startup()
        {
            Globals.ThisAddIn = this;
            Globals.Factory = m_ribbonFactory;
            ExcelWindow = new ExcelWindow(Application);
            FillingEvents = new FillingEvents(this, Application);
            Application.SheetCalculate += FillingEvents.OnSheetCalculate;
            Globals.Ribbons = new ThisRibbonCollection(m_ribbonFactory);
            new CQGXLRibbon();
        }

        /// <summary>
        /// Remember the active cell's content, which undo puts back
        /// </summary>
        internal void SaveSelection()
        {
            Excel.Range activeCell = Application.Selection.Cells[1, 1];
            ActiveCellValue = activeCell.HasFormula
                ? new KeyValuePair<object, bool>(activeCell.Formula, true)
                : new KeyValuePair<object, bool>(activeCell.Value2, false);
        }

        /// <summary>
        /// Tell the user, before a table that sizes itself is inserted, that it follows its count
        /// </summary>
        internal void ShowNotificationMessageBox()
        {
            MessageBox.Show(ExcelWindow, "The table follows its count: after a calculation it is resized to the rows counted.", "QUAREVIA XL");
        }
    }
}
