using System.Linq;

namespace BelraRio
{
    partial class FillingEvents
    {
        private ThisAddIn m_connect;

        /// <summary>
        /// True while the tables are being refreshed, whose own fills calculate again
        /// </summary>
        private bool m_isRefreshing;

        /// <summary>
        /// After a calculation, each table of the active workbook whose count cell shows another
        /// number follows it: a plain table is resized, chunked order data fetches the rows past
        /// what is written.
        /// </summary>
        public void OnSheetCalculate(object i_sheet)
        {
            if (m_isRefreshing || m_connect.DataRanges.Count == 0)
                return;
            m_isRefreshing = true;
            try
            {
                string guid = getGUIDForWorkbook();
                foreach (RangeData rng in m_connect.DataRanges.Where(r => r.WorkbookGUID == guid).ToList())
                {
                    int count;
                    if (!int.TryParse(rng.CountRange.Text, out count) || count <= 0)
                        continue;
                    if (rng.IsChunked)
                    {
                        if (count != rng.LastRow - 1)
                            GetNextChunk(rng, count, m_connect.DataRanges.IndexOf(rng));
                    }
                    else if (count != rng.RowCount)
                    {
                        rng.RowCount = count;
                        OnRangeChange(rng);
                    }
                }
            }
            finally
            {
                m_isRefreshing = false;
            }
        }
    }
}
