using Excel = Microsoft.Office.Interop.Excel;

namespace BelraRio
{
    /// <summary>
    /// An inserted table that follows its count cell
    /// </summary>
    internal class RangeData
    {
        public RangeData(Excel.Range i_countRange, Excel.Range i_dataRange, int i_rowCount, string i_formula,
            string[] i_fields, bool i_includeColumnNames, bool i_isChunked, string i_workbookGUID, string i_dataName, int i_lastRow)
        {
            CountRange = i_countRange;
            DataRange = i_dataRange;
            RowCount = i_rowCount;
            Formula = i_formula;
            Fields = i_fields;
            InculdeColumnNames = i_includeColumnNames;
            IsChunked = i_isChunked;
            WorkbookGUID = i_workbookGUID;
            DataName = i_dataName;
            LastRow = i_lastRow;
        }

        /// <summary>
        /// The cell that holds the count formula
        /// </summary>
        public Excel.Range CountRange { get; }

        public Excel.Range DataRange { get; set; }

        /// <summary>
        /// The data rows written, without the names of the columns
        /// </summary>
        public int RowCount { get; set; }

        public int ColumnCount
        {
            get { return Fields.Length; }
        }

        public string Formula { get; }

        public string[] Fields { get; }

        public bool InculdeColumnNames { get; }

        /// <summary>
        /// True for order data, which is fetched in chunks
        /// </summary>
        public bool IsChunked { get; }

        /// <summary>
        /// The GUID of the workbook that holds the table
        /// </summary>
        public string WorkbookGUID { get; }

        public string DataName { get; }

        /// <summary>
        /// For chunked data, the next row to fetch; -1 otherwise
        /// </summary>
        public int LastRow { get; }
    }
}
