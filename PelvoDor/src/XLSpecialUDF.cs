/*
 * Saves the contents of Excel's current selection and writes them back later, exposed to COM so
 * Excel can call it. CQGXLSaveRange must run first: it stores the application, the selection's
 * address and each cell's formula or value, plus a separate value for the active cell.
 * CQGXLLoadRange then clears that address, rewrites each cell and finally puts the separate value
 * into the top-left cell. The register and unregister functions add and remove the Programmable
 * key under the class's CLSID, which marks it as an automation add-in for Excel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32;

namespace PelvoDor
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("FF50D832-1278-431F-B549-C8FC15CD2152")]
    [ProgId("PelvoDor.XLSpecialUDF")]
    [ComVisible(true)]
    public class XLSpecialUDF
    {
        public XLSpecialUDF() { }

        private string m_sOldAddress = null;
        /// <summary>
        /// Indexed zero-based [row, col]; each pair holds a cell's content and true when that
        /// content is a formula.
        /// </summary>
        private KeyValuePair<Object, bool>[,] m_savedValues = null;
        /// <summary>
        /// Set on every save from the caller's arguments and written into the top-left cell after a
        /// restore.
        /// </summary>
        private KeyValuePair<Object, bool> m_activeCellValue;
        private Microsoft.Office.Interop.Excel.Application m_applicationObject = null;

        public int CQGXLSaveRange(Object i_app, Object i_value, Object i_isFormula)
        {
            m_applicationObject = (Microsoft.Office.Interop.Excel.Application)i_app;
            // The cast throws InvalidCastException unless i_isFormula is a boxed bool.
            m_activeCellValue = new KeyValuePair<object, bool>(i_value, (bool)i_isFormula);
            Microsoft.Office.Interop.Excel.Range oRange = ((Microsoft.Office.Interop.Excel.Range)m_applicationObject.Selection);
            // The address is kept relative and in A1 style, and is resolved later through the
            // application rather than a stored Range; it names its sheet, so the restore lands on
            // the saved sheet whichever sheet is active then.
            m_sOldAddress = oRange.get_Address(false, false, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, true, Type.Missing);
            m_savedValues = new KeyValuePair<object, bool>[oRange.Rows.Count, oRange.Columns.Count];

            for (int row = 0; row < oRange.Rows.Count; row++)
            {
                for (int col = 0; col < oRange.Columns.Count; col++)
                {
                    Microsoft.Office.Interop.Excel.Range oCell = (Microsoft.Office.Interop.Excel.Range)oRange.Cells[row + 1, col + 1];
                    // Formulas are kept as their text. Other cells use Value2, which gives dates
                    // and currency as plain numbers.
                    if (oCell.HasFormula)
                        m_savedValues[row, col] = new KeyValuePair<object, bool>(oCell.Formula, true);
                    else
                        m_savedValues[row, col] = new KeyValuePair<object, bool>(oCell.Value2, false);
                }
            }
            return 0;
        }

        public int CQGXLLoadRange()
        {
            // Before any save this does nothing and still returns 0.
            if (m_savedValues != null && m_savedValues.Length > 0 && m_applicationObject != null)
            {
                Microsoft.Office.Interop.Excel.Range oRange = m_applicationObject.Range[m_sOldAddress, Type.Missing];
                // Clear removes formatting as well as contents, so only formulas and values come
                // back. The loop walks the resolved range, whose size matches the saved array
                // because the address is the same.
                oRange.Clear();

                for (int row = 0; row < oRange.Rows.Count; row++)
                {
                    for (int col = 0; col < oRange.Columns.Count; col++)
                    {
                        Microsoft.Office.Interop.Excel.Range oCell = (Microsoft.Office.Interop.Excel.Range)oRange.Cells[row + 1, col + 1];
                        if (m_savedValues[row, col].Value == true)
                            oCell.Formula = m_savedValues[row, col].Key;
                        else
                            oCell.Value2 = m_savedValues[row, col].Key;
                    }
                }

                // This runs after the loop, so the separately passed value replaces whatever was
                // restored into the first cell.
                Microsoft.Office.Interop.Excel.Range activeCell = (Microsoft.Office.Interop.Excel.Range)oRange.Cells[1, 1];
                if (m_activeCellValue.Value == true)
                    activeCell.Formula = m_activeCellValue.Key;
                else
                    activeCell.Value2 = m_activeCellValue.Key;
            }
            return 0;
        }

        [ComRegisterFunction()]
        public static void RegisterFunction(Type type)
        {
            Registry.ClassesRoot.CreateSubKey(GetSubKeyName(type, "Programmable")).Close();
            // Sets the default value of the InprocServer32 key to the full mscoree.dll path in the
            // system directory.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(GetSubKeyName(type, "InprocServer32"), true);

            key.SetValue("",
                System.Environment.SystemDirectory + @"\mscoree.dll",
                RegistryValueKind.String);
            key.Close();
        }

        [ComUnregisterFunction()]
        public static void UnregisterFunction(Type type)
        {
            // With false, no exception is raised if the key is already gone. Only the Programmable
            // key is removed here.
            Registry.ClassesRoot.DeleteSubKey(
                GetSubKeyName(type, "Programmable"),
                false);
        }

        private static string GetSubKeyName(Type type, string subKeyName)
        {
            StringBuilder s = new StringBuilder();
            s.Append(@"CLSID\{");
            // The GUID is upper-cased inside braces; for this class the result is
            // CLSID\{FF50D832-1278-431F-B549-C8FC15CD2152}\ followed by the subkey name.
            s.Append(type.GUID.ToString().ToUpper());
            s.Append(@"}\");
            s.Append(subKeyName);

            return s.ToString();
        }
    }
}
