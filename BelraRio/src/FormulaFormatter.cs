/*
 * Builds Excel worksheet formula text for the CQGXL functions (contract, DOM, account, position,
 * order and HMS data). Arguments are joined with the list separator of the current culture, so the
 * formulas parse under the user's locale settings. Each builder is a standalone static method, and
 * all of them read the shared SEP. Field carries an abbreviation, name and description, set only
 * through its constructor.
 */
namespace BelraRio
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    static class FormulaFormatter
    {
        /// <summary>
        /// Read once, when the type is first initialized, e.g. "," under en-US and ";" in many
        /// European cultures; later culture changes are not picked up.
        /// </summary>
        public static String SEP = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
        public static string GetContractDataFormula(string i_field, string i_contract, bool i_isAddress)
        {
            // When i_isAddress is true the field is written unquoted, as a cell reference;
            // otherwise it is a quoted literal. The contract is never quoted, e.g. "A1" and
            // "LastTrade" with "," give =CQGXLContractData(A1, "LastTrade").
            if (i_isAddress)
                return String.Format("=CQGXLContractData({0}" + SEP + " {1})", i_contract, i_field);
            else
                return String.Format("=CQGXLContractData({0}" + SEP + " \"{1}\")", i_contract, i_field);
        }

        public static string GetDomDataFormula(string i_contract, string i_fields, string i_countAsks, string i_countBids)
        {
            // The depth argument is "asks:bids" when both are given, e.g. "5:3". Bids alone become
            // "-3", asks alone stay "5", and with neither the argument is left out.
            if (!String.IsNullOrEmpty(i_countBids) && !String.IsNullOrEmpty(i_countAsks))
                return String.Format("=CQGXLDOMData({0}" + SEP + " \"{1}\"" + SEP + " \"{2}:{3}\")", i_contract, i_fields, i_countAsks, i_countBids);
            else if (!String.IsNullOrEmpty(i_countAsks))
                return String.Format("=CQGXLDOMData({0}" + SEP + " \"{1}\"" + SEP + " \"{2}\")", i_contract, i_fields, i_countAsks);
            else if (!String.IsNullOrEmpty(i_countBids))
                return String.Format("=CQGXLDOMData({0}" + SEP + " \"{1}\"" + SEP + " \"-{2}\")", i_contract, i_fields, i_countBids);
            else
                return String.Format("=CQGXLDOMData({0}" + SEP + " \"{1}\")", i_contract, i_fields);
        }

        public static string GetAccountDataFormula(string i_fields, bool brokerageBit, bool salesSeriesBit, bool accountBit)
        {
            // The filter always has two pipes: brokerage and account give "B||A", and no flags
            // give "||".
            String filter = String.Format("{0}|{1}|{2}", brokerageBit ? "B" : String.Empty, salesSeriesBit ? "S" : String.Empty, accountBit ? "A" : String.Empty);
            return String.Format("=IFERROR(CQGXLAccountData(\"{0}\"" + SEP + " \"{1}\")" + SEP + "\"\")", i_fields, filter);
        }

        public static string GetAccountSummaryFormula(string i_field, string i_accountID, bool i_isAddress)
        {
            if (i_isAddress)
                return String.Format("=CQGXLAccountSummary({0}" + SEP + " {1})", i_accountID, i_field);
            else
                return String.Format("=CQGXLAccountSummary({0}" + SEP + " \"{1}\")", i_accountID, i_field);
        }

        public static string GetPositionDataFormula(string i_field, string i_accountID)
        {
            return String.Format("=IFERROR(CQGXLPositionData({0}" + SEP + " \"{1}\")" + SEP + "\"\")", i_accountID, i_field);
        }

        public static string GetOrderDataFormula(string i_field, String i_id, string i_side, string i_status, bool includeTransactions, string publicationType, string start = "", string end = "")
        {
            // Empty side or status still add a separator so later arguments keep their positions.
            // With side "Buy" and SEP "," the result is ,"Buy",,, and the slot added after status
            // is always blank.
            string sideFilter = !String.IsNullOrEmpty(i_side) ? SEP + "\"" + i_side + "\"" : SEP;
            sideFilter += !String.IsNullOrEmpty(i_status) ? SEP + "\"" + i_status + "\"" : SEP;
            sideFilter += SEP;
            sideFilter += includeTransactions ? SEP + "\"T\"" : SEP;

            // Start and end are unquoted and blank by default. IFERROR makes any error show as an
            // empty cell.
            return String.Format("=IFERROR(CQGXLOrderData({0}" + SEP + " \"{1}\"{2}" + SEP + "\"{3}\"" + SEP + "{4}" + SEP + "{5})" + SEP + "\"\")", i_id, i_field, sideFilter, publicationType, start, end);
        }

        public static string GetHMSDataFormula(string i_product, string i_location, string i_field, string i_dealType)
        {
            // All four arguments are quoted string literals.
            return "=CQGXLHMSData(\"" + i_product + "\"" + SEP + "\"" + i_location + "\"" + SEP + "\"" + i_field + "\"" + SEP + "\"" + i_dealType + "\")";
        }
    }

    /// <summary>
    /// Holds one field's abbreviation, display name and description.
    /// </summary>
    public struct Field
    {
        public Field(String abbreviation, String name, String description)
        {
            Abbreviation = abbreviation;
            Name = name;
            Description = description;
        }

        public String Abbreviation { get; }

        public String Name { get; }

        public String Description { get; }
    }
}
