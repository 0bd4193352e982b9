/*
 * Drives a cascading picker for building an HMS data worksheet formula. Loading the form requests
 * exchanges. Checking exchanges refills the locations from those exchanges' contributors. Checking
 * locations triggers an asynchronous product request. The fields list and the deal type are filled
 * locally. m_clrExchanges is the shared state: the exchange callback writes it and fillLocations
 * reads it. Both server callbacks marshal back to the UI thread before touching controls. On OK,
 * the checked ids and the deal type code are validated against formula length limits and then
 * turned into formulas through FormulaFormatter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using ToolkitBridgeCLR;

namespace BelraRio
{
    public sealed partial class HMSDataDialog : FormulaParamDialog
    {
        /// <summary>
        /// The member order must match the order of the combo box items (Bid, Offer, Bids &amp;
        /// offers, All), because SelectedIndex is cast straight to this enum.
        /// </summary>
        enum DealType
        {
            bid,
            offer,
            bidsAndOffers,
            all
        }

        /// <summary>
        /// Stays null until a successful exchange callback; fillLocations looks up checked exchange
        /// ids here, and those ids can only be checked after that callback has filled the exchanges
        /// list.
        /// </summary>
        private Dictionary<string, CLRExchange> m_clrExchanges = null;

        public HMSDataDialog(Microsoft.Office.Interop.Excel.Application i_app)
            : base(i_app)
        {
            InitializeComponent();

            // Anchoring to the right keeps the OK and Cancel buttons at the right edge when the
            // sizable form is resized.
            btnOK.Anchor = AnchorStyles.Right;
            btnCancel.Anchor = AnchorStyles.Right;

            // The exchange request starts when the form loads, not in the constructor; its result
            // arrives later in onExchangeCallback.
            Load += (s, e) => HMSRequests.RequestExchangesAndContributors(onExchangeCallback);
            // Any change to the checked exchanges rebuilds the locations, and any change to the
            // checked locations re-requests the products, so each list depends on the one before
            // it.
            m_listExchanges.CheckedItemsChanged += (s, e) => fillLocations();
            m_listLocations.CheckedItemsChanged += (s, e) => requestProducts();

            // Each entry holds an abbreviation, a readable name and a description; the
            // abbreviation is the value that ends up in the formula's field list.
            Field[] fields =
            {
                new Field("DS", "DefaultSide", "Used by QUAREVIA Desktop to specify which side is the default in the UI drop down of this security contracts."),
                new Field("HEI", "HedgeExecInstructions", "Execution instructions for hedge orders."),
                new Field("HA", "HostingAccount", "The account to place the hedging order."),
                new Field("IVQP", "IcebergVisibleQtyPercent", "An optional visible quantity percentage for a hedge order."),
                new Field("PRT", "PricingType", "Contract pricing type."),
                new Field("QTL", "QuoteTypeList", "Comma separated list of quote type to be provided."),
                new Field("PFB", "PricingFallBack", "Indicates whether FallToLastTrade algorithm is used."),
                new Field("SPI", "SpinPriceIncrement", "Spin price increment."),
                new Field("TQO", "TradableQuotesOnly", "Indicates whether pre-open and post-close ask and bid quotes should be filtered out."),
                new Field("B", "Basis", "Basis value \"basis\" from input in \"correct\" format (price in contract currency)."),
                new Field("CSID", "ClientSymbolID", "Client side identifier of the record."),
                new Field("CGID", "ClientGroupID", "Client side identifier used to group several contract together."),
                new Field("CT", "CreatedTime", "Time when the contract was created."),
                new Field("LUT", "LastUpdateTime", "Date and time of the last update."),
                new Field("LUU", "LastUpdateUser", "Username of the person who made the last update."),
                new Field("NB", "NetBasis", "Current contract price for Basis pricing style contracts."),
                new Field("NC", "NotifyClients", "Indicates if client of external systems should be notified about contract parameters changes."),
                new Field("P", "Price", "Contract price for flat pricing types."),
                new Field("SN", "SequenceNumber", "Arbitrary value assigned by a client for ordering reasons."),
                new Field("S", "Side", "Contract side (Bid/Offer/Both)."),
                new Field("NN", "NotifyNow", "Specifies time for notification enabled by NotifyClients parameter."),
                new Field("PTO", "PriceTickOffset", "The offset/basis for both ask and bid price in tick of the source contract."),
                new Field("APTO", "AskPriceTickOffset", "Ask basis offset override."),
                new Field("BPTO", "BidPriceTickOffset", "Bid basis offset override."),
                new Field("DI", "Disabled", "Indicates whether product is enabled for trading."),
                new Field("HF", "HedgeFirst", "Indicated whether Hedge first algorithm is used."),
                new Field("UCF", "UnitConversionFactor", "For duplicate quoted commodity, defines how many source units in 1 destination unit."),
                new Field("FFAF", "FFAlwaysFill", "If true, OTC may fill \"Fill first\" orders regardless source contract session state if market price is available."),
                new Field("V", "Visibility", "Specifies visibility restrictions for contracts."),
                new Field("PID", "ProductID", "Product ID."),
                new Field("SEID", "SecurityID", "Security ID."),
                new Field("CFIC", "CFICode", "CFI code."),
                new Field("C", "Currency", "Contract currency."),
                new Field("TS", "TickSize", "Size of a single market tick."),
                new Field("TV", "TickValue", "Symbol's tick money value in the symbol's currency."),
                new Field("PT", "PeriodType", "Describes period value type."),
                new Field("PV", "PeriodValue", "Period value in PeriodType units."),
                new Field("CSIU", "ContractSizeInUnits", "Contract size in the number of units."),
                new Field("CSU", "ContractSizeUnit", "Unit label for the contract size."),
                new Field("SID", "SymbolID", "Symbol identifier."),
                new Field("N", "Name", "Symbol name."),
                new Field("D", "Description", "Symbol description."),
                new Field("LTD", "LastTradingDate", "Last trading date."),
                new Field("MMY", "MaturityMonthYear", "Month letter and 2-digit year identifying the maturity month of the symbol."),
                new Field("IGN", "InstrumentGroupName", "Name of a group of symbols that share the same properties."),
                new Field("PSID", "ParentSymbolID", "ID of the parent symbol."),
            };

            m_listFields.m_listView.Columns.Add(new ColumnHeader { Width = 300 });
            // Each item is passed as an array of abbreviation, display text and description, for
            // example "P", "Price (P)", "Contract price for flat pricing types.".
            m_listFields.SetItems(fields.Select(field => new string[]
            {
                field.Abbreviation,
                field.Name + " (" + field.Abbreviation + ")",
                field.Description
            }));

            // The deal type defaults to All, which SelectedDealType turns into "a".
            m_dealType.SelectedIndex = (int)DealType.all;

            // The dialog size is saved as "Width;Height", for example "760;515", and read back
            // below on the next open.
            FormClosing += (s, e) => { ToolkitBridgeCLR.General.XLSettingWrite("HMSData", "DialogSize", String.Format("{0};{1}", Width, Height)); };

            // Returns null for any piece that is not an integer after trimming, so one bad piece
            // blocks the restore.
            Func<string, int?> str2int = str => { var e = 0; return int.TryParse(str.Trim(), out e) ? (int?)e : null; };
            // A missing setting becomes "", which splits into a single empty piece; that gives a
            // count of 1, so the default size is kept.
            var sublist = ((ToolkitBridgeCLR.General.XLSettingRead("HMSData", "DialogSize") ?? "").Split(';') ?? new string[0]).Select(str2int);
            // The size is applied only when there are exactly two pieces and both parsed;
            // "800;600" becomes 800 x 600, while "800;x" or "800" is ignored.
            if (sublist != null && sublist.Count() == 2 && sublist.All(item => item.HasValue) == true)
            {
                Size = new System.Drawing.Size(sublist.First().Value, sublist.Skip(1).First().Value);
            }
        }

        public string Fields
        {
            // The checked field abbreviations, joined with commas, for example "P,TS".
            get { return String.Join(",", m_listFields.GetCheckedItemIds()); }
        }

        public string[] FieldsNames
        {
            get { return m_listFields.GetCheckedItemNames().ToArray(); }
        }

        public string Locations
        {
            get { return String.Join(",", m_listLocations.GetCheckedItemIds()); }
        }

        public string Products
        {
            get { return String.Join(",", m_listProducts.GetCheckedItemIds()); }
        }

        public string SelectedDealType
        {
            get
            {
                // No selection gives index -1, which matches no case and falls through to "a", the
                // same code as All.
                switch ((DealType)m_dealType.SelectedIndex)
                {
                    case DealType.bid: return "b";
                    case DealType.offer: return "o";
                    case DealType.bidsAndOffers: return "bo";
                    case DealType.all: return "a";
                    default: return "a";
                }
            }
        }

        public Boolean InsertTitleRow
        {
            get { return m_insertTitleRow.Checked; }
        }

        public String Formula
        {
            get { return FormulaFormatter.GetHMSDataFormula(Products, Locations, Fields, SelectedDealType); }
        }

        public String CountFormula
        {
            // Same locations, products and deal type as Formula, but with "Count" in place of the
            // field list, so the fields selection does not affect its length.
            get { return FormulaFormatter.GetHMSDataFormula(Products, Locations, "Count", SelectedDealType); }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void validateControls(CancelEventArgs i_arg)
        {
            // Each checker counts the checked items when it is built, not when it runs. It reports
            // an empty selection, or more than one item when the formula is too long, asking the
            // user to pick fewer.
            Func<SearchListView, string, bool, ValidatingUtils.Checker> makeListViewChecker = (list, itemName, isBigFormula) =>
            {
                int itemCount = list.GetCheckedItemIds().Count();
                return () => {
                    if (itemCount == 0) return "Please select " + itemName + "(s).";
                    if (itemCount > 1 && isBigFormula) return "Resulting formula length exceeds 255 characters. Please select less " + itemName + "s.";
                    return "";
                };
            };
            // Fields appear only in Formula, so only that limit (255) applies to the fields list.
            // Locations and products appear in both formulas, so either limit applies to them.
            // Count uses 244.
            bool isBigFormula = Formula.Length > 255;
            bool isBigCountFormula = CountFormula.Length > 244;
            // Earlier errors are cleared first, so only the problems from this pass are shown.
            m_errorProvider.Clear();
            outputRange_Validating(m_outRefEdit, i_arg);
            // Exchanges are not part of either formula, so this list is only checked for being
            // empty.
            ValidatingUtils.Validate(m_listExchanges.m_listView, i_arg, m_errorProvider, makeListViewChecker(m_listExchanges, "exchange", false));
            ValidatingUtils.Validate(m_listLocations.m_listView, i_arg, m_errorProvider, makeListViewChecker(m_listLocations, "location", isBigCountFormula || isBigFormula));
            ValidatingUtils.Validate(m_listProducts.m_listView, i_arg, m_errorProvider, makeListViewChecker(m_listProducts, "product", isBigCountFormula || isBigFormula));
            ValidatingUtils.Validate(m_listFields.m_listView, i_arg, m_errorProvider, makeListViewChecker(m_listFields, "field", isBigFormula));
        }

        /// <summary>
        /// Validation sets args.Cancel on failure; in that case the dialog stays open with its
        /// error markers shown.
        /// </summary>
        protected override void btnOK_Click(object sender, EventArgs e)
        {
            var args = new CancelEventArgs();
            validateControls(args);
            if (!args.Cancel)
            {
                // The formula is filled in only after validation passes, and the dialog then
                // closes.
                fillFormula();
                m_errorProvider.Clear();
                Close();
            }
        }

        private void fillLocations()
        {
            // Products belong to locations, so they are cleared here because the locations are
            // about to be replaced.
            m_listProducts.Clear();
            // Flattens the contributors of every checked exchange into one sequence, in the order
            // the exchanges are checked; each id must be a key of m_clrExchanges.
            var contributors = m_listExchanges.GetCheckedItemIds()
                .SelectMany(id => m_clrExchanges[id].m_contributors);
            m_listLocations.SetItems(contributors.Select(contributor => new string[]
            {
                contributor.m_id,
                contributor.m_name
            }));
        }

        /// <summary>
        /// Sends a new product request for the full set of checked locations; products from earlier
        /// requests are cleared first.
        /// </summary>
        private void requestProducts()
        {
            m_listProducts.Clear();
            var locationIDs = new List<string>(m_listLocations.GetCheckedItemIds());
            // With no location checked, no request is sent and the products list stays empty.
            if (locationIDs.Count == 0)
                return;
            HMSRequests.RequestProducts(onProductCallback, locationIDs);
        }

        private void onExchangeCallback(bool result, Dictionary<string, CLRExchange> data)
        {
            // The callback may run on a worker thread; BeginInvoke queues the same call, with the
            // same arguments, onto the UI thread and returns at once.
            if (InvokeRequired)
            {
                BeginInvoke(new CQGXLExchangeCallback(onExchangeCallback), result, data);
                return;
            }

            if (result)
            {
                m_clrExchanges = data;
                // Exchanges whose contributor list is null are left out, so fillLocations never
                // reads a null contributor list for an exchange that can be checked.
                var exchangesWithContributors = m_clrExchanges.Values.Where(clrExchange => clrExchange.m_contributors != null);
                m_listExchanges.SetItems(exchangesWithContributors.Select(clrExchange => new string[]
                {
                    clrExchange.m_id,
                    clrExchange.m_name
                }));
            }
            else
                MessageBox.Show(this, "If problem persists, contact support.", "Could not get the list of exchanges", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void onProductCallback(bool result, Dictionary<string, CLRProduct> data)
        {
            // Same thread marshalling as onExchangeCallback; control updates happen only on the UI
            // thread.
            if (InvokeRequired)
            {
                BeginInvoke(new CQGXLProductCallback(onProductCallback), result, data);
                return;
            }

            if (result)
            {
                // Each product is listed as an id and name pair; the checked ids later form the
                // Products string.
                m_listProducts.SetItems(data.Values.Select((CLRProduct product) => new string[]
                {
                    product.m_id,
                    product.m_name
                }));
            }
            else
                MessageBox.Show(this, "If problem persists, contact support.", "Could not get the list of products", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
