using System;
using System.Collections.Generic;

namespace BelraRio
{
    partial class CQGXLRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// Logon state of the ribbon
        /// </summary>
        public enum LogonState
        {
            Off,
            InProgress,
            On
        }

        private LogonState _logonState = LogonState.Off;

        /// <summary>
        /// False while a dialog is visible or a logon waits for its answer
        /// </summary>
        private bool AreButtonsEnabled { get; set; }

        private bool _placeOrdersInProgress;

        /// <summary>
        /// One dialog per dialog type, reused while it is not disposed
        /// </summary>
        private readonly Dictionary<Type, FormulaParamDialog> _dialogs = new Dictionary<Type, FormulaParamDialog>();

        private InactivityTracker m_inactivityTracker;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CQGXLRibbon()
            : base(Globals.Factory)
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.btnContractData = this.Factory.CreateRibbonButton();
            this.btnDOMData = this.Factory.CreateRibbonButton();
            this.btnHMSData = this.Factory.CreateRibbonButton();
            this.btnAccountData = this.Factory.CreateRibbonButton();
            this.btnAccountSummary = this.Factory.CreateRibbonButton();
            this.btnOrdersData = this.Factory.CreateRibbonButton();
            this.btnPositionsData = this.Factory.CreateRibbonButton();
            this.btnPlaceAllOrders = this.Factory.CreateRibbonButton();
            this.logonButton = this.Factory.CreateRibbonButton();
            this.logoffButton = this.Factory.CreateRibbonButton();
            // 
            // tab1
            // 
            this.tab1.Groups.Add(this.group1);
            this.tab1.Label = "QUAREVIA XL";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.btnContractData);
            this.group1.Items.Add(this.btnDOMData);
            this.group1.Items.Add(this.btnHMSData);
            this.group1.Items.Add(this.btnAccountData);
            this.group1.Items.Add(this.btnAccountSummary);
            this.group1.Items.Add(this.btnOrdersData);
            this.group1.Items.Add(this.btnPositionsData);
            this.group1.Items.Add(this.btnPlaceAllOrders);
            this.group1.Items.Add(this.logonButton);
            this.group1.Items.Add(this.logoffButton);
            this.group1.Label = "Data";
            this.group1.Name = "group1";
            // 
            // buttons
            // 
            this.btnContractData.Label = "Contract data";
            this.btnContractData.Name = "btnContractData";
            this.btnDOMData.Label = "DOM data";
            this.btnDOMData.Name = "btnDOMData";
            this.btnHMSData.Label = "HMS data";
            this.btnHMSData.Name = "btnHMSData";
            this.btnAccountData.Label = "Account data";
            this.btnAccountData.Name = "btnAccountData";
            this.btnAccountSummary.Label = "Account summary";
            this.btnAccountSummary.Name = "btnAccountSummary";
            this.btnOrdersData.Label = "Orders data";
            this.btnOrdersData.Name = "btnOrdersData";
            this.btnPositionsData.Label = "Positions data";
            this.btnPositionsData.Name = "btnPositionsData";
            this.btnPlaceAllOrders.Label = "Place all orders";
            this.btnPlaceAllOrders.Name = "btnPlaceAllOrders";
            this.logonButton.Label = "Logon";
            this.logonButton.Name = "logonButton";
            this.logoffButton.Label = "Logoff";
            this.logoffButton.Name = "logoffButton";
            // 
            // CQGXLRibbon
            // 
            this.Name = "CQGXLRibbon";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.BelraRio_Load);
        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnContractData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDOMData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHMSData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAccountData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAccountSummary;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnOrdersData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnPositionsData;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnPlaceAllOrders;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton logonButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton logoffButton;
    }
}
