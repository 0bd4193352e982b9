// Host example: does Excel's and the add-in runtime's part for BelraRio, on the stand-ins in stubs/.
// It creates the Excel stand-in with a workbook, loads XLSpecialUDF as the automation add-in, hands the
// application to ThisAddIn and starts it, and shows one window standing in for Excel: the ribbon's
// buttons, the active sheet's cells (formula or value; type into a cell to set it), Calculate and Undo.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelraRio;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    static class Program
    {
        /// <summary>
        /// Windows Forms runs its window and controls on a single-threaded apartment thread, which
        /// this attribute gives the main thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            var excel = new Excel.Application();
            // The add-in is loaded before the window is built, so it is already there when
            // ThisAddIn starts up in the window's constructor. Application.Run can then find the
            // add-in's public methods by name and argument count.
            excel.LoadAutomationAddIn(new PelvoDor.XLSpecialUDF());
            System.Windows.Forms.Application.Run(new HostWindow(excel));
        }
    }

    class HostWindow : Form
    {
        /// <summary>
        /// The grid shows A1:L30. The address method writes a single letter per column, so Columns
        /// must stay at 26 or below.
        /// </summary>
        private const int Rows = 30, Columns = 12;
        private readonly Excel.Application m_excel;
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersWidth = 50 };
        private readonly FlowLayoutPanel m_ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        /// <summary>
        /// True while refreshCells writes into the grid, so that selectInExcel ignores any
        /// SelectionChanged raised by those writes.
        /// </summary>
        private bool m_refreshing;

        public HostWindow(Excel.Application i_excel)
        {
            m_excel = i_excel;
            Text = "Excel (host example)";
            ClientSize = new Size(1000, 640);
            for (int column = 1; column <= Columns; column++)
                m_grid.Columns.Add(((char)('A' + column - 1)).ToString(), ((char)('A' + column - 1)).ToString());
            foreach (DataGridViewColumn column in m_grid.Columns)
                column.Width = 75;
            m_grid.Rows.Add(Rows);
            for (int row = 0; row < Rows; row++)
                m_grid.Rows[row].HeaderCell.Value = (row + 1).ToString();
            m_grid.CellEndEdit += (s, e) =>
            {
                // Passing the same cell as both corners gives a one-cell range: row 0, column 1
                // gives "B1:B1". Text starting with = is stored as a formula, other text as a
                // value, and empty text removes the cell.
                m_excel.get_Range(address(e.RowIndex, e.ColumnIndex, e.RowIndex, e.ColumnIndex)).Formula = Convert.ToString(m_grid[e.ColumnIndex, e.RowIndex].Value) ?? "";
                refreshCells();
            };
            m_grid.SelectionChanged += (s, e) => selectInExcel();
            var tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            tools.Controls.Add(button("Calculate", () => m_excel.Calculate()));
            tools.Controls.Add(button("Undo", () => m_excel.Undo()));
            // Docked controls added later are docked first, so the ribbon goes at the very top,
            // the tools below it, and the grid fills the rest.
            Controls.Add(m_grid);
            Controls.Add(tools);
            Controls.Add(m_ribbon);

            // Reading Handle creates the window handle, so Excel's Hwnd is set before the add-in
            // starts.
            m_excel.Hwnd = Handle.ToInt32();
            var factory = new RibbonFactory();
            // Each RibbonBase built with the factory adds itself to factory.Ribbons, so after
            // Startup that list holds the ribbons the add-in made.
            new ThisAddIn(m_excel, factory).Startup();
            foreach (RibbonBase ribbon in factory.Ribbons)
            {
                // Only RibbonButton items get a window button. The Tag keeps the ribbon button, so
                // clicks and refreshRibbon can reach it.
                foreach (RibbonButton ribbonButton in ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>())
                    m_ribbon.Controls.Add(new Button { Tag = ribbonButton, AutoSize = true });
                ribbon.RibbonUI.Invalidated += (s, e) => refreshRibbon();
                // The Invalidated handler is attached before Load is raised, so an Invalidate made
                // during Load already updates the buttons.
                ribbon.PerformLoad();
            }
            foreach (Button ribbonButton in m_ribbon.Controls)
                ribbonButton.Click += (s, e) => { ((RibbonButton)((Button)s).Tag).PerformClick(); refreshCells(); };
            refreshRibbon();
            // This Windows Forms timer ticks on the window's thread and redraws the cells, picking
            // up sheet changes that arrive without a click or an edit.
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) => refreshCells();
            timer.Start();
        }

        private Button button(string i_text, Action i_action)
        {
            var result = new Button { Text = i_text, AutoSize = true };
            result.Click += (s, e) => { i_action(); refreshCells(); };
            return result;
        }

        private void refreshRibbon()
        {
            foreach (Button button in m_ribbon.Controls)
            {
                var ribbonButton = (RibbonButton)button.Tag;
                button.Text = ribbonButton.Label;
                button.Enabled = ribbonButton.Enabled;
                button.Visible = ribbonButton.Visible;
            }
        }

        /// <summary>
        /// Shows each cell's formula, or its value
        /// </summary>
        private void refreshCells()
        {
            // While a cell is being edited, a refresh would overwrite the text being typed, so the
            // refresh is skipped.
            if (m_grid.IsCurrentCellInEditMode)
                return;
            m_refreshing = true;
            Excel.Range cells = m_excel.ActiveSheet.Cells;
            for (int row = 0; row < Rows; row++)
                for (int column = 0; column < Columns; column++)
                {
                    Excel.Range cell = cells[row + 1, column + 1];
                    m_grid[column, row].Value = cell.HasFormula ? cell.Formula : cell.Text;
                }
            m_refreshing = false;
        }

        /// <summary>
        /// Cells selected in the grid are selected in the sheet
        /// </summary>
        private void selectInExcel()
        {
            if (m_refreshing || m_grid.SelectedCells.Count == 0)
                return;
            var cells = m_grid.SelectedCells.Cast<DataGridViewCell>().ToList();
            // Selects the bounding rectangle of the selected cells, so B2 and D5 together select
            // "B2:D5".
            m_excel.get_Range(address(cells.Min(c => c.RowIndex), cells.Min(c => c.ColumnIndex),
                cells.Max(c => c.RowIndex), cells.Max(c => c.ColumnIndex))).Select();
        }

        /// <summary>
        /// Turns 0-based grid indices into an A1 range: (0, 1, 2, 3) gives "B1:D3".
        /// </summary>
        private static string address(int i_top, int i_left, int i_bottom, int i_right)
        {
            return (char)('A' + i_left) + (i_top + 1).ToString() + ":" + (char)('A' + i_right) + (i_bottom + 1).ToString();
        }
    }
}
