/*
 * Writes data formulas into an Excel worksheet when one of several dialogs is confirmed. Each
 * public handler follows the same sequence: it reads the target range and options from the dialog,
 * builds formula text with FormulaFormatter, and sizes the range through resizeRange. It then runs
 * the save macro, stops if checkOutputRange finds existing content, writes through one of the
 * fillRange overloads, and registers an undo macro. Counted tables first place a count formula in
 * a column and take the data height from that cell's displayed number. They also record RangeData
 * entries in m_connect.DataRanges, which OnRangeChange and GetNextChunk later use to redraw the
 * block; order data is written one row chunk at a time.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Excel=Microsoft.Office.Interop.Excel;

namespace BelraRio
{
    partial class FillingEvents
    {
        /// <summary>
        /// Signature shared by FormulaFormatter.GetContractDataFormula and
        /// GetAccountSummaryFormula; fillRange passes true as the last argument when the first
        /// argument is a cell address rather than a field name.
        /// </summary>
        private delegate string funcStringFormula(string i_field, string i_str1, bool i_isAddress);

        /// <summary>
        /// Format string for the message shown when a target range already holds data; {0} receives
        /// the data name, such as "contract data".
        /// </summary>
        private const string OutputRangeError = "Cannot display {0}. It would overwrite existing data on the sheet.";
        /// <summary>
        /// Serves both as the label written above count cells and as the field argument that makes
        /// the formatters build a count formula instead of a data formula.
        /// </summary>
        private const string Count = "Count";
        /// <summary>
        /// Name of the very hidden sheet whose A1 cell holds the workbook identifier returned by
        /// getGUIDForWorkbook.
        /// </summary>
        private const string GUIDName = "GUID";
        private Excel.Application applicationObject;
        /// <summary>
        /// The text and macro name passed to Application.OnUndo, so Excel's Undo command runs the
        /// load macro after an insertion.
        /// </summary>
        private const string m_undoMessage = "Cancel insertion by ribbon";
        private const string m_undoMacrosName = "CQGXLLoadRange";
        /// <summary>
        /// Macro run by saveRange before each write.
        /// </summary>
        private const string m_saveMacrosName = "CQGXLSaveRange";

        /// <summary>
        /// Rows of data per order chunk; with 1, divideRoundingUp always yields a zero remainder
        /// and one chunk per row.
        /// </summary>
        private const int ChunkSize = 1;

        public FillingEvents(ThisAddIn i_connect, Excel.Application i_app)
        {
            this.m_connect = i_connect;
            this.applicationObject = i_app;
        }

        /// <summary>
        /// Fills one cell per field, optionally next to a label. Afterwards it selects the 2-by-1
        /// or 1-by-2 block just past the inserted fields and stores it in the dialog, so the next
        /// insertion lands there.
        /// </summary>
        public void OnContractDataFill(ContractDataDialog dialog)
        {
            m_connect.SaveSelection();
            Excel.Range outputRange = dialog.OutputRange;
            if (outputRange == null)
            {
                MessageBox.Show("Incorrect output range", "Error", MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                return;
            }
            // Orientation is taken from the shape of the user's selection before it is resized; a
            // square or single-cell selection counts as vertical.
            bool isHorisontal = outputRange.Columns.Count > outputRange.Rows.Count;
            int fieldsCount = dialog.Fields.Length;
            int dataRow = dialog.IsInsertLabel ? 2 : 1;
            // Columns and rows are passed as (dataRow, fieldsCount), so 3 fields with labels give
            // 3 rows by 2 columns vertically, or 2 rows by 3 columns when the selection was wider.
            resizeRange(ref outputRange, dataRow, fieldsCount);
            saveRange();
            if (!checkOutputRange(String.Format(OutputRangeError, "contract data"), outputRange))
                return;


            fillRange(FormulaFormatter.GetContractDataFormula, outputRange, dialog.Fields, dialog.Contract, dialog.IsInsertLabel, isHorisontal);
            outputRange.Cells[fieldsCount + 1, 1].Select();
            int outputRangeRowshift = 2, outputRangeColShift = 1;
            if (isHorisontal)
            {
                outputRangeRowshift = 1;
                outputRangeColShift = 2;
                outputRange.Cells[1, fieldsCount + 1].Select();
            }
            // The new selection is read back and grown to two rows (vertical) or two columns
            // (horizontal), matching one label-and-value pair.
            outputRange = applicationObject.Selection;
            outputRange = outputRange.Resize[outputRangeRowshift, outputRangeColShift];
            outputRange.Select();
            outputRange.Activate();
            dialog.OutputRange = outputRange;
            applicationObject.OnUndo(m_undoMessage, m_undoMacrosName);
            // Runs only after a successful fill; the early returns above leave the filter as it
            // was.
            dialog.ClearFilter();
        }

        public void OnDOMDataFill(DOMDataDialog dialog)
        {
            m_connect.SaveSelection();
            Excel.Range range = dialog.OutputRange;
            if (range == null)
            {
                MessageBox.Show("Incorrect output range", "Error", MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                return;
            }
            string formula = FormulaFormatter.GetDomDataFormula(dialog.Contract, dialog.Fields, dialog.CountAsks > 0 ? dialog.CountAsks.ToString() : string.Empty, dialog.CountBids > 0 ? dialog.CountBids.ToString() : string.Empty);
            int columns = dialog.Fields.Split(new char[] { ',' }).Length;
            // When an ask or bid count is set the height is their sum, one row a level.
            // Otherwise a single row is used.
            int rows = (dialog.CountAsks != 0 || dialog.CountBids != 0) ? (dialog.CountAsks + dialog.CountBids) : 1;
            // Width is the field count and height the level count; a wide selection swaps these
            // and returns true. For example, fields "Price,Volume" with 5 asks and 5 bids give 10
            // rows by 2 columns, or 2 by 10 when wide.
            bool isHorisontal = resizeRange(ref range, columns, rows);
            saveRange();
            if (!checkOutputRange(String.Format(OutputRangeError, "DOM data"), range))
                return;
            // Written as one array formula, wrapped in TRANSPOSE when the layout is horizontal.
            fillRange(range, formula, true, isHorisontal);
            applicationObject.OnUndo(m_undoMessage, m_undoMacrosName);
        }

        public void OnHMSDataFill(HMSDataDialog dialog)
        {
            // A row count of 0 sends onDataFill down the default path, which sizes the block from
            // a count formula.
            m_connect.ShowNotificationMessageBox();
            onDataFill(dialog.OutputRange,
                       0,
                       dialog.InsertTitleRow,
                       dialog.CountFormula,
                       dialog.Formula,
                       dialog.FieldsNames,
                       "HMS data");
        }


        public void OnAccountDataFill(AccountDataDialog dialog)
        {
            // The same formatter is called with Count as the field list to get the formula that
            // reports how many rows exist.
            string countFormula = FormulaFormatter.GetAccountDataFormula(Count, dialog.BrokerageBit, dialog.SalesSeriesBit, dialog.AccountBit);
            string formula = FormulaFormatter.GetAccountDataFormula(dialog.Fields, dialog.BrokerageBit, dialog.SalesSeriesBit, dialog.AccountBit);
            // The comma-split field names serve as the header labels and set the block's width.
            string[] names = dialog.Fields.Split(new char[] { ',' });
            m_connect.ShowNotificationMessageBox();
            onDataFill(dialog.OutputRange,
                       dialog.AccountCount,
                       dialog.InsertNamesOfColumns,
                       countFormula,
                       formula,
                       names,
                       "account data");
        }

        /// <summary>
        /// Follows the same steps as OnContractDataFill but formats with the account ID and does
        /// not clear a dialog filter.
        /// </summary>
        public void OnAccountSummaryFill(AccountSummaryDialog dialog)
        {
            m_connect.SaveSelection();
            Excel.Range outputRange = dialog.OutputRange;
            if (outputRange == null)
            {
                MessageBox.Show("Incorrect output range", "Error", MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                return;
            }
            // As in the contract data fill, orientation is taken from the user's selection before
            // the resize.
            bool isHorisontal = outputRange.Columns.Count > outputRange.Rows.Count;
            int fieldsCount = dialog.Fields.Length;
            int dataRow = dialog.IsInsertLabel ? 2 : 1;
            resizeRange(ref outputRange, dataRow, fieldsCount);
            saveRange();
            if (!checkOutputRange(String.Format(OutputRangeError, "account summary"), outputRange))
                return;

            // The formatter receives the account ID where the contract data fill passes the
            // contract.
            fillRange(FormulaFormatter.GetAccountSummaryFormula, outputRange, dialog.Fields, dialog.AccountID, dialog.IsInsertLabel, isHorisontal);
            outputRange.Cells[fieldsCount + 1, 1].Select();
            int outputRangeRowshift = 2, outputRangeColShift = 1;
            if (isHorisontal)
            {
                outputRangeRowshift = 1;
                outputRangeColShift = 2;
                outputRange.Cells[1, fieldsCount + 1].Select();
            }
            outputRange = applicationObject.Selection;
            outputRange = outputRange.Resize[outputRangeRowshift, outputRangeColShift];
            outputRange.Select();
            outputRange.Activate();
            dialog.OutputRange = outputRange;
            applicationObject.OnUndo(m_undoMessage, m_undoMacrosName);
        }

        public void OnPositionsDataFill(PositionsDataDialog dialog)
        {
            // A nonzero PositionsCount makes onDataFill use it as the height and skip the count
            // cell and its registration.
            string countFormula = FormulaFormatter.GetPositionDataFormula(Count, dialog.AccountID);
            string formula = FormulaFormatter.GetPositionDataFormula(dialog.Fields, dialog.AccountID);
            string[] names = dialog.Fields.Split(new char[] { ',' });
            m_connect.ShowNotificationMessageBox();
            onDataFill(dialog.OutputRange,
                       dialog.PositionsCount,
                       dialog.InsertNamesOfColumns,
                       countFormula,
                       formula,
                       names,
                       "position data");
        }

        /// <summary>
        /// Writes order rows one chunk at a time below a count cell. If a cell below a chunk is
        /// occupied, it stops and records how far it got, so GetNextChunk can continue from there.
        /// </summary>
        public void OnOrderDataFill(OrdersDataDialog dialog)
        {
            // The two empty strings stand for the row bounds, so the count formula is not limited
            // to a slice of rows.
            string countFormula = FormulaFormatter.GetOrderDataFormula(Count, dialog.Account, dialog.Side, dialog.Status, dialog.IncludeTransactions, dialog.PublicationType, "", "");
            m_connect.ShowNotificationMessageBox();
            m_connect.SaveSelection();
            if (dialog.OutputRange == null)
            {
                MessageBox.Show("Incorrect output range", "Error", MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                return;
            }
            var dataRow = 2;
            Excel.Range countRange = dialog.OutputRange.Cells[dataRow, 1];

            if (!checkOutputRange(String.Format(OutputRangeError, "order count"),
                dialog.OutputRange.Cells[1, 1]))
            {
                return;
            }
            dialog.OutputRange.Cells[1, 1] = Count;
            if (!checkOutputRange(String.Format(OutputRangeError, "order count"), countRange))
            {
                return;
            }
            var startRow = 0;
            // The height comes from the number the count cell already shows; if that text is not a
            // nonzero integer, dataRow stays 2.
            int.TryParse(countRange.Text, out startRow);
            if (startRow != 0)
            {
                dataRow = startRow;
            }

            // Data begins one column to the right of the count column.
            dialog.OutputRange = dialog.OutputRange.Cells[1, 2];

            var fieldsNames = dialog.FieldsNames;
            var curRange = dialog.OutputRange;
            var curRows = 0;
            var prevRows = 0;

            int Quotient, Remainder;
            // With ChunkSize 1, Quotient equals dataRow and Remainder is 0; for example, a count
            // of 3 gives three passes.
            divideRoundingUp(dataRow, ChunkSize, out Quotient, out Remainder);

            var curFormula = string.Empty;
            var curInclude = false;
            var curChunkSize = ChunkSize;

            for (var idx = 0; idx < Quotient; idx++)
            {
                prevRows = idx;
                curRows = idx + 1;
                // Each chunk's formula is bounded by the rows idx to idx+1, so a count of 3
                // produces the slices 0-1, 1-2 and 2-3.
                curFormula = FormulaFormatter.GetOrderDataFormula(dialog.Fields, dialog.Account, dialog.Side, dialog.Status, dialog.IncludeTransactions, dialog.PublicationType, prevRows.ToString(), curRows.ToString());
                // Only the first chunk (prevRows 0) gets a header row, which makes it one row
                // taller than the others.
                curInclude = prevRows == 0;
                // The last chunk shrinks to the remainder when the count does not divide evenly.
                curChunkSize = (idx == (Quotient - 1) && Remainder != 0) ? Remainder : ChunkSize;
                fillNextChunk(ref curRange, curFormula, curInclude, fieldsNames, "order data", curChunkSize);

                if (idx == (Quotient - 1))
                {
                    // Adjusts curRows to the true last row when the final chunk is partial; the
                    // value is later stored as curRows + 1.
                    if (Remainder != 0)
                        curRows = curRows - 1 + Remainder;
                    break;
                }

                // The next chunk starts in the first cell below the block that fillNextChunk just
                // resized.
                Excel.Range range = curRange.Cells[curRange.Cells.Rows.Count + 1, 1];
                if (!checkOutputRange(String.Format(OutputRangeError, "order data"), range))
                {
                    // Blocked by existing data: the last written chunk is recorded, with curRows +
                    // 1 as its last row, so that writing can later resume.
                    m_connect.DataRanges.Add(new RangeData(countRange,
                                                           curRange,
                                                           curChunkSize,
                                                           curFormula,
                                                           fieldsNames,
                                                           curInclude,
                                                           true,
                                                           getGUIDForWorkbook(),
                                                           "order data",
                                                           (curRows + 1)));
                    return;
                }

                curRange = range;
            }

            // After the final chunk the record holds that chunk's range, its formula and curRows +
            // 1; a count of 3 stores 4.
            m_connect.DataRanges.Add(new RangeData(countRange,
                                                        curRange,
                                                        curChunkSize,
                                                        curFormula,
                                                        fieldsNames,
                                                        curInclude,
                                                        true,
                                                        getGUIDForWorkbook(),
                                                        "order data",
                                                        (curRows + 1)));
            // The count formula is written only after the chunks, so the row count read above came
            // from the cell's earlier content.
            fillRange(countRange, countFormula, true, true);
        }     

        /// <summary>
        /// Clears the range passed in, grows it from its top-left cell to the field count by
        /// chunkSize rows (plus a header row if asked), and fills it. The caller's range variable
        /// ends up as the resized block, which the caller uses to find the next starting cell.
        /// </summary>
        private void fillNextChunk(ref Excel.Range range, string formula, bool insertNamesOfColumns, string[] fields, string dataName, int chunkSize)
        {
            try
            {
                // Clearing happens before the resize, so only the old extent of the range is
                // emptied.
                range.ClearContents();
                resizeRange(ref range, fields.Length, insertNamesOfColumns ? chunkSize + 1 : chunkSize,true);
                saveRange();
                if (!checkOutputRange(String.Format(OutputRangeError, dataName), range))
                    return;
                fillRange(range, formula, insertNamesOfColumns, fields);

                applicationObject.OnUndo(m_undoMessage, m_undoMacrosName);
            }
            catch (Exception e)
            {
                // Any failure during the chunk is reported in a message box and not rethrown, so
                // the calling loop continues.
                System.Windows.Forms.MessageBox.Show("Error displaying order data. Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Redraws a recorded block: it clears the old cells, resizes from the same top-left cell
        /// to the recorded row count, and writes the stored formula again.
        /// </summary>
        public void OnRangeChange(RangeData rng)
        {
            rng.DataRange.ClearContents();
            // A header row adds one to the height; for example, 5 rows with names become 6.
            int count = rng.InculdeColumnNames ? rng.RowCount + 1 : rng.RowCount;
            Excel.Range range = rng.DataRange;
            resizeRange(ref range, rng.ColumnCount, count,true);
            // The resized range is written back into the record so the next change clears the
            // correct cells.
            rng.DataRange = range;
            saveRange();
            if (checkOutputRange(String.Format(OutputRangeError, rng.DataName), rng.DataRange))
            {
                fillRange(rng.DataRange, rng.Formula, rng.InculdeColumnNames, rng.Fields);
            }
        }

        /// <summary>
        /// Extends a chunked block recorded by OnOrderDataFill or by an earlier call, up to row
        /// nextRow. It removes the record at index and, like OnOrderDataFill, adds a fresh one at
        /// the end when it finishes or stops early.
        /// </summary>
        public void GetNextChunk(RangeData rng, int nextRow, int index)
        {
            int StartQuotient, Remainder;
            // The chunk index to restart from is one before the recorded last row's chunk. For
            // example, LastRow 4 gives 3 and then 2, so the last stored chunk (rows 2-3) is
            // rewritten first.
            divideRoundingUp(rng.LastRow - 1, ChunkSize, out StartQuotient, out Remainder);
            if (StartQuotient > 0)
                StartQuotient--;
            // The stored formula is cut at its third-from-last separator to keep the fixed leading
            // part in res. The tail, starting one character before the last separator, is kept as
            // secpart, and new row bounds are spliced in between.
            var idxFormula = rng.Formula.LastIndexOf(FormulaFormatter.SEP);
            var secpart = rng.Formula.Substring(idxFormula - 1, rng.Formula.Length - idxFormula + 1);
            var res = rng.Formula.Substring(0, idxFormula);
            idxFormula = res.LastIndexOf(FormulaFormatter.SEP);
            res = res.Substring(0, idxFormula);
            idxFormula = res.LastIndexOf(FormulaFormatter.SEP);
            res = res.Substring(0, idxFormula);
            Excel.Range curRange = rng.DataRange;
            // The old record is removed before writing; new records are appended, so indexes held
            // by callers no longer match after this call.
            m_connect.DataRanges.RemoveAt(index);

            var prevRows = 0;
            var curRows = 0;

            int Quotient;
            divideRoundingUp(nextRow, ChunkSize, out Quotient, out Remainder);
            // Counts only the chunks from StartQuotient onward. For example, nextRow 5 with
            // StartQuotient 2 gives 3 chunks, bounded 2-3, 3-4 and 4-5.
            Quotient = Quotient - StartQuotient;

            // These defaults are stored unchanged when Quotient is zero or less and the loop does
            // not run.
            var curFormula = rng.Formula;
            var inculdeColumnsNames = rng.InculdeColumnNames;
            var curChunkSize = ChunkSize;

            for (var idx = 0; idx < Quotient; idx++)
            {
                prevRows = idx + StartQuotient;
                curRows = idx + StartQuotient + 1;
                curFormula = res + FormulaFormatter.SEP + prevRows.ToString() + FormulaFormatter.SEP + curRows.ToString() + secpart;
                // A header is written only if the restart reaches back to the first chunk.
                inculdeColumnsNames = prevRows == 0;
                curChunkSize = (idx == (Quotient - 1) && Remainder != 0) ? Remainder : ChunkSize;
                fillNextChunk(ref curRange, curFormula, inculdeColumnsNames, rng.Fields, rng.DataName, curChunkSize);

                if (idx == (Quotient - 1))
                    break;

                // Stops at occupied cells exactly as OnOrderDataFill does, recording the last
                // written chunk.
                Excel.Range range = curRange.Cells[curRange.Cells.Rows.Count + 1, 1];
                if (!checkOutputRange(String.Format(OutputRangeError, rng.DataName), range))
                {
                    m_connect.DataRanges.Add(new RangeData(rng.CountRange,
                                                           curRange,
                                                           curChunkSize,
                                                           curFormula,
                                                           rng.Fields,
                                                           inculdeColumnsNames,
                                                           true,
                                                           getGUIDForWorkbook(),
                                                           rng.DataName,
                                                           (curRows + 1)));
                    return;
                }

                curRange = range;
            }

            // On normal completion the last row is stored as nextRow + 1, independent of how many
            // chunks actually ran.
            m_connect.DataRanges.Add(new RangeData(rng.CountRange,
                                                        curRange,
                                                        curChunkSize,
                                                        curFormula,
                                                        rng.Fields,
                                                        inculdeColumnsNames,
                                                        true,
                                                        getGUIDForWorkbook(),
                                                        rng.DataName,
                                                        (nextRow + 1)));
        }

        /// <summary>
        /// Writes either an array formula or, when i_isArray is false, the string as a plain cell
        /// value. Calculation is switched to manual while the formula is set and restored
        /// afterwards even if setting it throws; then one recalculation is forced.
        /// </summary>
        private void fillRange(Excel.Range i_range, string i_str, bool i_isArray, bool i_isHorizontalFill)
        {
            if (i_isArray)
            {
                Excel.XlCalculation old = applicationObject.Calculation;
                applicationObject.Calculation = Excel.XlCalculation.xlCalculationManual;
                try
                {
                    // The first character of the formula, expected to be '=', is dropped so the
                    // rest can be wrapped in TRANSPOSE, turning a vertical result into a row.
                    var arrFormula = i_isHorizontalFill ? "=TRANSPOSE(" + i_str.Substring(1) + ")" : i_str;
                    i_range.FormulaArray = arrFormula;
                }
                finally
                {
                    applicationObject.Calculation = old;
                }
                applicationObject.Calculate();
            }
            else
                i_range.Value2 = i_str;
        }

        /// <summary>
        /// Writes one array formula over the range. With headers, the field names go into the first
        /// row and the formula covers only the rows below.
        /// </summary>
        private void fillRange(Excel.Range i_range, string i_str, bool i_insertNamesOfColumns, string[] fields)
        {
            var firstcell = i_range;
            if (i_insertNamesOfColumns)
            {
                // Builds the sub-range from the second row to the bottom-right cell, using the
                // active sheet; resizeRange has just selected the range there.
                firstcell = applicationObject.ActiveSheet.Range[i_range.Cells[2, 1], i_range.Cells[i_range.Rows.Count, i_range.Columns.Count]];
                for (var idx = 0; idx < fields.Length; idx++)
                {
                    i_range.Cells[1, idx + 1] = fields[idx];
                }

                // A range with only the header row gets no formula, because there are no data
                // rows.
                if (i_range.Rows.Count == 1)
                    return;
            }

            var old = applicationObject.Calculation;
            applicationObject.Calculation = Excel.XlCalculation.xlCalculationManual;
            try
            {
                firstcell.FormulaArray = i_str;
            }
            finally
            {
                applicationObject.Calculation = old;
            }
            applicationObject.Calculate();
        }

        /// <summary>
        /// Writes one cell formula per field, advancing along the layout. It stops at the smaller
        /// of the field count and the range's longer side.
        /// </summary>
        private void fillRange(funcStringFormula i_formatter,
         Excel.Range i_range, string[] i_fields, string i_contract, bool i_needLabel, bool i_isHorizontal)
        {
            Excel.Range firstCell, secondCell;
            int row = 1, col = 1;
            // The longer side of the resized range equals the field count, so every field normally
            // gets a cell.
            int maxCount = Math.Max(i_range.Columns.Count, i_range.Rows.Count);
            for (int idx = 0; idx < maxCount && idx < i_fields.Length; idx++)
            {
                firstCell = i_range.Cells[row, col];
                if (i_needLabel)
                {
                    if (i_isHorizontal)
                    {
                        firstCell = i_range.Cells[1, idx + 1];
                        secondCell = i_range.Cells[2, idx + 1];
                    }
                    else
                    {
                        firstCell = i_range.Cells[idx + 1, 1];
                        secondCell = i_range.Cells[idx + 1, 2];
                    }
                    // With labels, the formula refers to the label cell by its relative address
                    // (for example "A1") rather than by the field text. Editing the label then
                    // changes what the formula fetches.
                    string formula = i_formatter(firstCell.Address[false, false], i_contract, true);
                    firstCell.Value2 = i_fields[idx];
                    secondCell.Formula = formula;
                }
                else
                {
                    // Without labels, the field name itself goes into the formula and row/col walk
                    // one cell at a time.
                    string formula = i_formatter(i_fields[idx], i_contract, false);
                    firstCell.Formula = formula;
                }

                increaseNumber(i_isHorizontal, ref row, ref col);
            }
        }

        /// <summary>
        /// Shared routine for counted tables. With rowCount 0 it writes a count formula in the
        /// first column, reads back the count it shows, and places the data block starting one
        /// column to the right. Only that default case is recorded in m_connect.DataRanges.
        /// </summary>
        protected void onDataFill(Excel.Range outputRange,
                               int rowCount,
                               bool insertNamesOfColumns,
                               string countFormula,
                               string formula,
                               string[] fields,
                               string dataName)
        {
            m_connect.SaveSelection();
            Excel.Range outputRangeTemp = outputRange;
            if (outputRangeTemp == null)
            {
                MessageBox.Show("Incorrect output range", "Error", MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
                return;
            }
            // A nonzero rowCount fixes the height and the data block starts at the output range's
            // own top-left cell.
            bool isDefaultRange = (rowCount == 0);
            int dataRow = isDefaultRange ?
                (insertNamesOfColumns ? 2 : 1) : rowCount;

            // The count cell sits under the optional label, so it is the second row with names and
            // the first row without.
            Excel.Range countRange = outputRangeTemp.Cells[dataRow, 1];
            if (isDefaultRange)
            {
                if (insertNamesOfColumns)
                {
                    if (!checkOutputRange(String.Format(OutputRangeError, dataName),
                                      outputRangeTemp.Cells[1, 1]))
                        return;
                    outputRangeTemp.Cells[1, 1] = Count;
                }
                if (!checkOutputRange(String.Format(OutputRangeError, dataName),
                                      countRange))
                    return;
                // The count formula is written as an array formula and calculated immediately, so
                // its Text can be read on the next line.
                fillRange(countRange, countFormula, true, true);
                var startRow = 0;
                // If the count is not a nonzero integer, dataRow keeps its default. With names
                // that gives 3 rows below, because one is added for the header.
                int.TryParse(countRange.Text, out startRow);
                if (startRow != 0)
                {
                    dataRow = startRow;
                }
                outputRangeTemp = outputRange.Cells[1, 2];
            }

            // The orientation is fixed: the block is always as wide as the field list and as tall
            // as the data rows plus an optional header row.
            resizeRange(ref outputRangeTemp, fields.Length,
                insertNamesOfColumns ? dataRow + 1 : dataRow,true);
            saveRange();
            if (!checkOutputRange(String.Format(OutputRangeError, dataName), outputRangeTemp))
                return;

            fillRange(outputRangeTemp, formula, insertNamesOfColumns, fields);

            applicationObject.OnUndo(m_undoMessage, m_undoMacrosName);
            // The record keeps the count cell, data range, row count and formula, with -1 as its
            // last row; OnRangeChange redraws a block from such a record.
            if (isDefaultRange)
                m_connect.DataRanges.Add(new RangeData(countRange,
                                                 outputRangeTemp,
                                                 dataRow,
                                                 formula,
                                                 fields,
                                                 insertNamesOfColumns,
                                                 false,
                                               getGUIDForWorkbook(),
                                                 dataName,
                                                 -1));
        }

        /// <summary>
        /// Returns the identifier kept in A1 of the active workbook's GUID sheet, creating the
        /// sheet and a new Guid the first time.
        /// </summary>
        private string getGUIDForWorkbook()
        {
            Excel.Worksheet sh=null;
            try
            {
                // Looking up a sheet name that does not exist throws, and any exception here is
                // treated as "sheet missing".
                sh = (Excel.Worksheet)applicationObject.ActiveWorkbook.Sheets[GUIDName];
            }
            catch (Exception)
            {             
                Excel.Workbook currentWorkbook = applicationObject.ActiveWorkbook;
                sh = (Excel.Worksheet)currentWorkbook.Sheets.Add(Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                sh.Name = GUIDName;
                sh.Cells[1, 1].Value = Guid.NewGuid().ToString();
                // Very hidden sheets cannot be unhidden from Excel's own sheet menu, so the
                // identifier stays out of the user's view.
                sh.Visible = Excel.XlSheetVisibility.xlSheetVeryHidden;
            }
            // Reads A1 as text; a GUID sheet whose A1 cell is empty would make ToString fail here.
            return sh.Cells[1, 1].Value.ToString();
            
        }

        /// <summary>
        /// Resizes the range from its top-left cell and selects it. Returns true when a
        /// wider-than-tall selection made it swap columns and rows; useFixedSize keeps the given
        /// orientation.
        /// </summary>
        private bool resizeRange(ref Excel.Range i_range, int i_columns, int i_rows, bool useFixedSize = false)
        {
            // A zero size leaves the range untouched and reports vertical layout.
            if (i_columns==0 || i_rows == 0)
            {
                return false;
            }
            // Worksheet events are suspended while the selection changes and switched back on
            // afterwards.
            applicationObject.EnableEvents = false;
            bool isHorizontalFill = false;
            if (i_range.Columns.Count > i_range.Rows.Count && !useFixedSize)
            {
                isHorizontalFill = true;
                i_range = i_range.Resize[i_columns, i_rows];
            }
            else
            {
                // Range.Resize takes rows first, so the vertical case passes i_rows before
                // i_columns.
                i_range = i_range.Resize[i_rows, i_columns];
            }
            i_range.Select();
            applicationObject.EnableEvents = true;
            return isHorizontalFill;
        }

        /// <summary>
        /// Moves to the next column in horizontal layout or the next row otherwise.
        /// </summary>
        private void increaseNumber(bool isHorisontal, ref int row, ref int col)
        {
            if (isHorisontal)
                col++;
            else
                row++;
        }

        /// <summary>
        /// Runs the save macro with the application object and the key and value of
        /// m_connect.ActiveCellValue. Application.Run takes up to 30 arguments after the macro
        /// name, and the rest are filled with Missing.Value.
        /// </summary>
        private void saveRange()
        {
            object missing = Missing.Value;
            applicationObject.Run(m_saveMacrosName, applicationObject,
                                    m_connect.ActiveCellValue.Key,
                                    m_connect.ActiveCellValue.Value,
                                    missing, missing, missing, missing, missing, missing, missing, missing,
                                    missing, missing, missing, missing, missing, missing, missing, missing,
                                    missing, missing, missing, missing, missing, missing, missing, missing,
                                    missing, missing, missing);
        }

        /// <summary>
        /// Returns true only when CountA finds at least two non-empty cells; a single filled cell
        /// does not count. The remaining 29 CountA arguments are filled with Missing.Value.
        /// </summary>
        private bool outputRangeNotEmpty(Excel.Range i_range)
        {
            object missing = Missing.Value;
            return applicationObject.WorksheetFunction.CountA(i_range, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing,
                                                                    missing, missing) > 1;
        }
       

        /// <summary>
        /// Shows i_message and returns false when the range is occupied; callers stop writing when
        /// it returns false.
        /// </summary>
        private bool checkOutputRange(string i_message, Excel.Range i_range)
        {
            if (outputRangeNotEmpty(i_range))
            {
                MessageBox.Show(i_message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Integer division rounded up, with the plain remainder. For example, 7 and 3 give 2
        /// remainder 1, then quotient 3; y must not be zero.
        /// </summary>
        private static void divideRoundingUp(int x, int y, out int quotient, out int remainder)
        {
            quotient = Math.DivRem(x, y, out remainder);
            quotient = (remainder == 0) ? quotient : quotient + 1;
        }
    }
}
