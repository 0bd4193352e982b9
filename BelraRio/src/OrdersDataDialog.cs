/*
 * A Windows Forms dialog, built on FormulaParamDialog around an Excel application, collects the
 * parameters of an orders data request: publication type and ID, order side and status filters,
 * whether to include all transactions, and which data fields to return. The constructor builds the
 * controls, fills the field list and the combo boxes, and then picks the defaults. Callers read
 * the public properties, which turn the selections into request strings such as comma-joined field
 * ids and short publication type codes. validateControls checks the output range, the publication
 * ID and the checked fields before the dialog accepts its input.
 */
using System.Windows.Forms;
using System;
using System.Linq;

namespace BelraRio
{
  public sealed class OrdersDataDialog : FormulaParamDialog
  {
    private System.ComponentModel.IContainer components = null;
    private SearchListView m_fields;
    private System.Windows.Forms.ColumnHeader colFields;
    private System.Windows.Forms.Label m_ID;
    private AlleDex.AlleDex m_publicationID;
    private System.Windows.Forms.Label label1;
    private ComboBox cmbSide;
    private System.Windows.Forms.Label label2;
    private ComboBox cmbStatus;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private CheckBox m_IncludeTransactions;
    private Label label4;
    private ComboBox cmbPublicationType;

    public OrdersDataDialog(Microsoft.Office.Interop.Excel.Application i_app) : base(i_app)
    {
      // InitializeComponent must run first because the init methods fill controls it creates, and
      // the SelectedIndex assignments below need those items to be present.
      InitializeComponent();
      initFields();
      initPublicationType();
      initOrderSides();
      initOrderStatus();

      m_publicationID.SetApplication(Application);
      cmbSide.SelectedIndex = 0;
      cmbStatus.SelectedIndex = 0;
      // Casting the enum to an index works only because initPublicationType adds the names in
      // declaration order, so index 3 is AllAuthorized. The SelectedIndexChanged handler is
      // already wired, so this assignment also disables m_publicationID.
      cmbPublicationType.SelectedIndex = (int) ePublicationType.AllAuthorized;
      // Replaces the description text set in InitializeComponent.
      m_description.Text = "Select orders data to display";
    }

    /// <summary>
    /// Joins the ids of the checked items, so checked ids A and ID give "A,ID". If nothing is
    /// checked, the result is an empty string.
    /// </summary>
    public string Fields { get { return String.Join(",", m_fields.GetCheckedItemIds()); } }
    public string[] FieldsNames { get { return m_fields.GetCheckedItemNames().ToArray(); } }
    public string Account { get { return m_publicationID.Text; } }

    public string PublicationType
    {
      get
      {
        // The selected index maps back to ePublicationType because the combo holds the enum names
        // in order. An index of -1, meaning no selection, matches no case and returns an empty
        // string.
        switch ((ePublicationType)cmbPublicationType.SelectedIndex)
        {
          case ePublicationType.Account:
            return "A";
          case ePublicationType.SalesSeries:
            return "SS";
          case ePublicationType.Brokerage:
            return "B";
          case ePublicationType.AllAuthorized:
            return "AA";
        }
        return string.Empty;
      }
    }
    /// <summary>
    /// SelectedItem is set by the constructor, so it is not null here. The default first item is an
    /// empty string, so an untouched combo yields "".
    /// </summary>
    public string Side { get { return cmbSide.SelectedItem.ToString().Trim(); } }
    public string Status { get { return cmbStatus.SelectedItem.ToString().Trim(); } }
    public bool IncludeTransactions { get { return m_IncludeTransactions.Checked; } }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Columns are resized once the form loads, after initFields has added the column and its
      // items.
      foreach (ColumnHeader column in m_fields.m_listView.Columns)
        column.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
      this.m_fields.Refresh();
    }

    private void initFields()
    {
      var fieldsArray = new[]
      {
        new Field("A", "AccountName", "Account name."),
        new Field("FCM", "FCMNumber", "Account FCM number."),
        new Field("U", "EnteredByUser", "User placed this order."),
        new Field("OID", "OriginalOrderID", "Original order ID."),
        new Field("ID", "OrderID", "Order ID."),
        new Field("S", "Side", "Order Side (Buy/Sell)."),
        new Field("Q", "Quantity", "Order size."),
        new Field("FQ", "FillQuantity", "Order filled size."),
        new Field("RQ", "RemainingQuantity", "Order remaining size."),
        new Field("I", "Instrument", "Order instrument."),
        new Field("T", "Type", "Order type(MKT/LMT/STP etc.)."),
        new Field("SS", "Status", "Last order transaction status."),
        new Field("LP", "LimitPrice", "Limit price."),
        new Field("SP", "StopPrice", "Stop ptice."),
        new Field("AFP", "AvgFillPrice", "Average Fill Price: calculated as the number of filled lots times the fill price for each filled order divided by the number of filled lots."),
        new Field("D", "Duration", "Order duration(DAY/GTC/GTD etc.)"),
        new Field("GTD", "GoodTillDate", "Good till date for GTD orders."),
        new Field("GTT", "GoodTillTime", "Good till time(UTC) for GTT orders."),
        new Field("PT", "PlaceTime", "Order place time(UTC)."),
        new Field("ST", "StatusTime", "Last order status time(UTC)."),
        new Field("C", "Comment", "Order comment."),
        new Field("HPSC", "HmsPriceSourceContract", "HMS price data source contract."),
        new Field("HFXC", "HmsFXConversionInstrument", "HMS instrument used for currency conversion rate."),
        new Field("HP", "HmsPremium", "HMS calculated premium amount."),
        new Field("HB", "HmsOrderBasis", "HMS order's current basis."),
        new Field("HCB", "HmsCustomBasis", "HMS custom basis for this order."),
        new Field("HOB", "HmsOriginalBasis", "HMS order's basis originally set on the instrument."),
        new Field("HHID", "HmsHedgeOrderID", "HMS order's hedge order ID."),
        new Field("HAFP", "HmsAnticipatedSourceFillPrice", "HMS Anticipated Source Fill Price."),
        new Field("HHC", "HmsHedgeContract", "HMS order's hedge contract."),
        new Field("HFFP", "HmsFillFuturePrice", "HMS order's filled future price."),
        new Field("HFA", "HmsFillAlgo", "HMS order's fill algorithm."),
        new Field("HFB", "HmsFillBasis", "HMS order's fill basis in source contract units and currency."),
        new Field("HDFB", "HmsDestinationFillBasis", "HMS order's fill basis in cash contract units and currency."),
        new Field("HFCR", "HmsFillCrossRate", "HMS order's currency conversion rate at time of fill."),
      };

      // A header is added so the list view has a column to size in OnLoad. Each item passed to
      // SetItems is an array of abbreviation, "Name (Abbr)" text and description, for example "A",
      // "AccountName (A)", "Account name.".
      m_fields.m_listView.Columns.Add(new ColumnHeader());
      m_fields.SetItems(fieldsArray.Select(field => new[] { field.Abbreviation, field.Name + " (" + field.Abbreviation + ")", field.Description }));
    }

    private void initPublicationType()
    {
      cmbSide.Items.Clear();
      // Enum.GetValues returns members in value order, so the combo indices 0 to 3 match the enum
      // values.
      foreach (ePublicationType publicationType in Enum.GetValues(typeof(ePublicationType)))
        cmbPublicationType.Items.Add(publicationType.ToString());
    }

    private void initOrderSides()
    {
      cmbSide.Items.Clear();
      // The empty first entry is the default that the constructor selects with index 0.
      cmbSide.Items.Add(string.Empty);
      cmbSide.Items.Add("Buy");
      cmbSide.Items.Add("Sell");
    }

    private void initOrderStatus()
    {
      cmbStatus.Items.Clear();
      cmbStatus.Items.Add(string.Empty);
      cmbStatus.Items.Add("InTransit");
      cmbStatus.Items.Add("Rejected");
      cmbStatus.Items.Add("Working");
      cmbStatus.Items.Add("Expired");
      cmbStatus.Items.Add("InCancel");
      cmbStatus.Items.Add("InModify");
      cmbStatus.Items.Add("Canceled");
      cmbStatus.Items.Add("Filled");
      cmbStatus.Items.Add("Suspended");
      cmbStatus.Items.Add("Disconnected");
      cmbStatus.Items.Add("ActiveAt");
    }

    private void refsEditEmpty_Validating(AlleDex.AlleDex i_senderA, AlleDex.AlleDex i_senderB, System.ComponentModel.CancelEventArgs i_e)
    {
      ValidatingUtils.ValidateEmptyOneOfRefs(i_senderA, i_senderB, i_e, m_errorProvider, "Please enter correct publication ID");
    }
    protected override void validateControls(System.ComponentModel.CancelEventArgs i_arg)
    {
      // Clears errors from the previous pass so only the current failures are shown.
      m_errorProvider.Clear();
      outputRange_Validating(m_outRefEdit, i_arg);
      refEditSingleQuote_Validating(m_publicationID, i_arg);
      // A publication ID is required only when the type is not AllAuthorized. This matches the ID
      // control being disabled for AllAuthorized.
      if (cmbPublicationType.SelectedIndex != (int)ePublicationType.AllAuthorized)
        refEditEmpty_Validating(m_publicationID, i_arg, EmptyPublicationID);
      rangesIntersection_Validating(m_publicationID, m_outRefEdit, i_arg);
      listViewChecked_Validating(m_fields.m_listView, Fields.Length, i_arg);
    }
 
    private void m_IncludeTransactions_CheckedChanged(object sender, EventArgs e)
    {
      // The status is reset to the empty entry before the combo is disabled. As a result, Status
      // returns "" while all transactions are included.
      cmbStatus.SelectedIndex = 0;
      cmbStatus.Enabled = !m_IncludeTransactions.Checked;
    }

    private void cmbPublicationType_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The ID is disabled only for AllAuthorized, where validateControls does not require it.
      m_publicationID.Enabled = !(cmbPublicationType.SelectedIndex == (int)ePublicationType.AllAuthorized);
    }

    /// <summary>
    /// The member order fixes both the combo indices and the PublicationType mapping. Reordering
    /// the members would change which code each selection returns.
    /// </summary>
    private enum ePublicationType
    {
      Account,
      SalesSeries,
      Brokerage,
      AllAuthorized
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The components container is disposed only on an explicit dispose, not during finalization.
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_fields = new SearchListView();
      this.colFields = new System.Windows.Forms.ColumnHeader();
      this.m_ID = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.cmbSide = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.cmbStatus = new System.Windows.Forms.ComboBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.m_publicationID = new AlleDex.AlleDex();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.label4 = new System.Windows.Forms.Label();
      this.cmbPublicationType = new System.Windows.Forms.ComboBox();
      this.m_IncludeTransactions = new System.Windows.Forms.CheckBox();
      this.panelOutput.SuspendLayout();
      this.panelTop.SuspendLayout();
      this.panelBottom.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelOutput
      // 
      this.panelOutput.Location = new System.Drawing.Point(0, 415);
      this.panelOutput.Size = new System.Drawing.Size(331, 39);
      // 
      // outLabel
      // 
      this.outLabel.Location = new System.Drawing.Point(54, 9);
      // 
      // panelTop
      // 
      this.panelTop.Size = new System.Drawing.Size(331, 38);
      // 
      // m_description
      // 
      this.m_description.Size = new System.Drawing.Size(139, 13);
      this.m_description.Text = "Select Order Data to display";
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.Location = new System.Drawing.Point(234, 3);
      this.btnCancel.Size = new System.Drawing.Size(79, 23);
      this.btnCancel.TabIndex = 8;
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Location = new System.Drawing.Point(153, 3);
      this.btnOK.Size = new System.Drawing.Size(79, 23);
      this.btnOK.TabIndex = 7;
      // 
      // panelBottom
      // 
      this.panelBottom.Location = new System.Drawing.Point(0, 454);
      this.panelBottom.Size = new System.Drawing.Size(331, 38);
      // 
      // m_outRefEdit
      // 
      this.m_outRefEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_outRefEdit.Location = new System.Drawing.Point(114, 9);
      this.m_outRefEdit.Size = new System.Drawing.Size(195, 20);
      this.m_outRefEdit.TabIndex = 6;
      // 
      // m_fields
      // 
      this.m_fields.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_fields.Location = new System.Drawing.Point(3, 16);
      this.m_fields.Name = "m_fields";
      this.m_fields.Size = new System.Drawing.Size(325, 214);
      this.m_fields.Sort = false;
      this.m_fields.TabIndex = 5;
      this.colFields.Text = "Fields";
      this.colFields.Width = 300;
      // 
      // m_ID
      // 
      this.m_ID.AutoSize = true;
      this.m_ID.Location = new System.Drawing.Point(76, 45);
      this.m_ID.Name = "m_ID";
      this.m_ID.Size = new System.Drawing.Size(24, 13);
      this.m_ID.TabIndex = 9;
      this.m_ID.Text = "ID :";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(37, 71);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(63, 13);
      this.label1.TabIndex = 102;
      this.label1.Text = "Order Side :";
      // 
      // cmbSide
      // 
      this.cmbSide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbSide.FormattingEnabled = true;
      this.cmbSide.Location = new System.Drawing.Point(106, 69);
      this.cmbSide.Name = "cmbSide";
      this.cmbSide.Size = new System.Drawing.Size(203, 21);
      this.cmbSide.TabIndex = 103;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(28, 98);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(72, 13);
      this.label2.TabIndex = 104;
      this.label2.Text = "Order Status :";
      // 
      // cmbStatus
      // 
      this.cmbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbStatus.FormattingEnabled = true;
      this.cmbStatus.Location = new System.Drawing.Point(106, 96);
      this.cmbStatus.Name = "cmbStatus";
      this.cmbStatus.Size = new System.Drawing.Size(203, 21);
      this.cmbStatus.TabIndex = 105;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.m_fields);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox1.Location = new System.Drawing.Point(0, 185);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(331, 233);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Select Data";
      // 
      // m_publicationID
      // 
      this.m_publicationID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_publicationID.Location = new System.Drawing.Point(106, 43);
      this.m_publicationID.MaximumSize = new System.Drawing.Size(1000, 100);
      this.m_publicationID.MinimumSize = new System.Drawing.Size(10, 20);
      this.m_publicationID.Name = "m_publicationID";
      this.m_publicationID.Size = new System.Drawing.Size(208, 20);
      this.m_publicationID.TabIndex = 107;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.label4);
      this.groupBox2.Controls.Add(this.cmbPublicationType);
      this.groupBox2.Controls.Add(this.m_IncludeTransactions);
      this.groupBox2.Controls.Add(this.m_ID);
      this.groupBox2.Controls.Add(this.m_publicationID);
      this.groupBox2.Controls.Add(this.label1);
      this.groupBox2.Controls.Add(this.cmbSide);
      this.groupBox2.Controls.Add(this.label2);
      this.groupBox2.Controls.Add(this.cmbStatus);
      this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
      this.groupBox2.Location = new System.Drawing.Point(0, 38);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(331, 147);
      this.groupBox2.TabIndex = 108;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Order Data request parameters";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(8, 18);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(92, 13);
      this.label4.TabIndex = 110;
      this.label4.Text = "Publication Type :";
      // 
      // cmbPublicationType
      // 
      this.cmbPublicationType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbPublicationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbPublicationType.FormattingEnabled = true;
      this.cmbPublicationType.Location = new System.Drawing.Point(106, 17);
      this.cmbPublicationType.Name = "cmbPublicationType";
      this.cmbPublicationType.Size = new System.Drawing.Size(204, 21);
      this.cmbPublicationType.TabIndex = 111;
      this.cmbPublicationType.SelectedIndexChanged += new System.EventHandler(this.cmbPublicationType_SelectedIndexChanged);
      // 
      // m_IncludeTransactions
      // 
      this.m_IncludeTransactions.AutoSize = true;
      this.m_IncludeTransactions.Location = new System.Drawing.Point(7, 123);
      this.m_IncludeTransactions.Name = "m_IncludeTransactions";
      this.m_IncludeTransactions.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.m_IncludeTransactions.Size = new System.Drawing.Size(137, 17);
      this.m_IncludeTransactions.TabIndex = 109;
      this.m_IncludeTransactions.Text = ":Include all transactions";
      this.m_IncludeTransactions.UseVisualStyleBackColor = true;
      this.m_IncludeTransactions.CheckedChanged += new System.EventHandler(this.m_IncludeTransactions_CheckedChanged);
      // 
      // OrdersDataDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(331, 492);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.groupBox2);
      this.Name = "OrdersDataDialog";
      this.Text = "Get an Orders Data";
      this.Controls.SetChildIndex(this.panelTop, 0);
      this.Controls.SetChildIndex(this.groupBox2, 0);
      this.Controls.SetChildIndex(this.panelBottom, 0);
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.Controls.SetChildIndex(this.panelOutput, 0);
      this.panelOutput.ResumeLayout(false);
      this.panelOutput.PerformLayout();
      this.panelTop.ResumeLayout(false);
      this.panelTop.PerformLayout();
      this.panelBottom.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
