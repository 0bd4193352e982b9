/*
 * Manages the ribbon's logon state (Off, InProgress, On) and keeps every control's enabled and
 * visible flags in step with it through update, which each state change calls. Load wires the
 * buttons. Most of them open a cached parameter dialog whose fill event writes cells through
 * FillingEvents and then starts a logon. The HMS button requires a completed logon first. Logon
 * and order placement hand callbacks to the General bridge, and each callback re-posts itself onto
 * the Excel window's thread before touching state. An inactivity tracker built at load is given
 * doLogoff and the timeout reported by a successful logon.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using ToolkitBridgeCLR;

namespace BelraRio
{
    public partial class CQGXLRibbon : RibbonBase
    {
        /// <summary>
        /// Returns at once unless fully logged off, so repeated clicks or fill events during a
        /// logon or session start nothing. Buttons stay disabled until the callback, the cancel
        /// branch or the exception branch re-enables them.
        /// </summary>
        public void DoLogon()
        {
            if (_logonState != LogonState.Off)
                return;
            AreButtonsEnabled = false;
            update();

            // Declared before it is assigned so the lambda can refer to itself when it re-posts
            // through BeginInvoke.
            CQGXLLogonCallback fnLogonCallback = null;
            fnLogonCallback = (success, inactivityTimeout, message) =>
            {
                // The callback may arrive on another thread, so it is marshalled to the Excel
                // window's thread and the rest runs there, where ribbon controls and dialogs can
                // be touched.
                if (Globals.ThisAddIn.ExcelWindow.InvokeRequired)
                {
                    Globals.ThisAddIn.ExcelWindow.BeginInvoke(
                        new CQGXLLogonCallback(fnLogonCallback), new object[] { success, inactivityTimeout, message });
                    return;
                }

                if (success)
                {
                    _logonState = LogonState.On;
                    m_inactivityTracker.SetInactivityTimeout(inactivityTimeout);
                }
                else
                {
                    // On failure the order-placement flag is also cleared, and an open HMS dialog
                    // is closed, since that dialog is only opened while logged on.
                    _logonState = LogonState.Off;
                    _placeOrdersInProgress = false;
                    if (!String.IsNullOrEmpty(message))
                    {
                        MessageBox.Show(Globals.ThisAddIn.ExcelWindow, message, "QUAREVIA XL logon status");
                    }

                    FormulaParamDialog dialog;
                    if (_dialogs.TryGetValue(typeof(HMSDataDialog), out dialog) && !dialog.IsDisposed && dialog.Visible)
                    {
                        dialog.Close();
                    }
                }

                AreButtonsEnabled = true;
                update();
            };

            try
            {
                var loginDialog = new LoginDialog();
                if (loginDialog.ShowDialog(Globals.ThisAddIn.ExcelWindow) == DialogResult.OK)
                {
                    // Set before XLLogon is called, so a callback that completes synchronously
                    // leaves its On or Off state in place.
                    _logonState = LogonState.InProgress;
                    General.XLLogon(loginDialog.Params, fnLogonCallback);
                }
                else
                    AreButtonsEnabled = true;
            }
            catch (Exception ex)
            {
                // If the dialog or XLLogon throws, the state falls back to Off so a later logon
                // can start.
                _logonState = LogonState.Off;
                MessageBox.Show(Globals.ThisAddIn.ExcelWindow, ex.Message, "QUAREVIA XL logon error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreButtonsEnabled = true;
            }

            update();
        }

        private void doLogoff()
        {
            // Resets the tracker's timeout to zero before logging off. doLogoff is also the action
            // given to the tracker at load, so it serves both the confirmed logoff button and the
            // tracker.
            m_inactivityTracker.SetInactivityTimeout(0);
            General.XLLogoff();

            _logonState = LogonState.Off;
            _placeOrdersInProgress = false;
            update();
        }

        /// <summary>
        /// Recomputes all control states from AreButtonsEnabled, _logonState and
        /// _placeOrdersInProgress. For example, when logged on with no placement pending and no
        /// dialog shown, Place All Orders is enabled, logon is hidden and logoff is visible.
        /// </summary>
        private void update()
        {
            btnContractData.Enabled = AreButtonsEnabled;
            btnDOMData.Enabled = AreButtonsEnabled;
            btnAccountData.Enabled = AreButtonsEnabled;
            btnAccountSummary.Enabled = AreButtonsEnabled;
            btnOrdersData.Enabled = AreButtonsEnabled;
            btnPositionsData.Enabled = AreButtonsEnabled;
            // HMS stays clickable when Off because its handler starts a logon in that case.
            btnHMSData.Enabled = 
                AreButtonsEnabled && _logonState != LogonState.InProgress;
            btnPlaceAllOrders.Enabled = 
                AreButtonsEnabled && _logonState == LogonState.On && !_placeOrdersInProgress;

            logonButton.Label = _logonState == LogonState.InProgress ? "Logging in" : "Logon";
            logonButton.Visible = _logonState != LogonState.On;
            logonButton.Enabled = AreButtonsEnabled && _logonState != LogonState.InProgress;

            // Exactly one of logon and logoff is visible. During InProgress, logon shows "Logging
            // in" and both are disabled.
            logoffButton.Visible = !logonButton.Visible;
            logoffButton.Enabled = AreButtonsEnabled && _logonState != LogonState.InProgress;

            // Invalidate makes Office re-query the ribbon so the changed properties appear.
            RibbonUI.Invalidate();
        }

        private void BelraRio_Load(object sender, RibbonUIEventArgs args)
        {
            AreButtonsEnabled = true;

            btnContractData.Click += (s, e) => 
            { btnClick<ContractDataDialog>((c) => Globals.ThisAddIn.FillingEvents.OnContractDataFill(c)); };

            btnDOMData.Click += (s, e) =>
            { btnClick<DOMDataDialog>((c) => Globals.ThisAddIn.FillingEvents.OnDOMDataFill(c)); };

            btnHMSData.Click += btnHMSData_Click;

            btnAccountData.Click += (s, e) =>
            { btnClick<AccountDataDialog>((c) => Globals.ThisAddIn.FillingEvents.OnAccountDataFill(c)); };

            btnAccountSummary.Click += (s, e) =>
            { btnClick<AccountSummaryDialog>((c) => Globals.ThisAddIn.FillingEvents.OnAccountSummaryFill(c)); };

            btnPositionsData.Click += (s, e) =>
            { btnClick<PositionsDataDialog>((c) => Globals.ThisAddIn.FillingEvents.OnPositionsDataFill(c)); };

            btnOrdersData.Click += (s, e) =>
            { btnClick<OrdersDataDialog>((c) => Globals.ThisAddIn.FillingEvents.OnOrderDataFill(c)); };

            logonButton.Click += (s, e) =>
                { DoLogon(); };

            logoffButton.Click += btnLogoff_Click;

            btnPlaceAllOrders.Click += btnPlaceAllOrders_Click;

            m_inactivityTracker = new InactivityTracker(doLogoff);

            update();
        }

        /// <summary>
        /// Reuses one dialog per type T from _dialogs, creating a new one only when none exists or
        /// the cached one was disposed. Handlers are attached only at creation, so they do not
        /// stack on reuse. A fill event writes the cell through onFillCell first and then calls
        /// DoLogon, which does nothing unless logged off. While the dialog is visible, every ribbon
        /// control is disabled.
        /// </summary>
        private void btnClick<T>(Action<T> onFillCell) where T : FormulaParamDialog
        {
            FormulaParamDialog dialog;
            if (!_dialogs.TryGetValue(typeof(T), out dialog) || dialog.IsDisposed)
            {
                // T needs a constructor taking the Excel Application object, or Activator throws.
                dialog = (FormulaParamDialog)Activator.CreateInstance(typeof(T), Globals.ThisAddIn.Application);
                dialog.m_FillCell += (s, e) =>
                    onFillCell((T)dialog);
                dialog.m_FillCell += (s, e) => { DoLogon(); };
                dialog.VisibleChanged += (s, e) =>
                {
                    AreButtonsEnabled = !dialog.Visible;
                    update();
                };
                Globals.ThisAddIn.ExcelWindow.Center(dialog);
                _dialogs[typeof(T)] = dialog;
            }
            dialog.Show(Globals.ThisAddIn.ExcelWindow);
        }

        private void btnHMSData_Click(object sender, RibbonControlEventArgs e)
        {
            // Off starts a logon instead of opening the dialog, and InProgress ignores the click,
            // so the HMS dialog opens only when On.
            if (_logonState == LogonState.Off)
            {
                DoLogon();
                return;
            }

            if (_logonState != LogonState.On)
                return;

            btnClick<HMSDataDialog>((c) => Globals.ThisAddIn.FillingEvents.OnHMSDataFill(c));
        }

        private void btnLogoff_Click(object sender, RibbonControlEventArgs e)
        {
            if (MessageBox.Show(Globals.ThisAddIn.ExcelWindow, "Your formulas won't update when you are logged off.", "QUAREVIA XL logoff confirmation",
                MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                doLogoff();
            }
        }

        private void btnPlaceAllOrders_Click(object sender, RibbonControlEventArgs e)
        {
            // Confirmation is skipped only when the setting reads 0, no or false, ignoring case.
            // Any other value, including null, shows the Yes/No prompt.
            var needConfirmStr = General.XLSettingRead("PlaceOrder", "NeedConfirmation");
            if (new[] { "0", "no", "false" }.Any(s => s.Equals(needConfirmStr, StringComparison.OrdinalIgnoreCase)) ||
                DialogResult.Yes == MessageBox.Show(Globals.ThisAddIn.ExcelWindow, "Send prepared orders to execution?",
                "QUAREVIA XL", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // Set before the call so Place All Orders stays disabled until the callback clears
                // the flag. That callback is marshalled to the Excel thread like the logon
                // callback.
                _placeOrdersInProgress = true;
                update();
                CQGXLCallback onOrdersPlaced = null;
                onOrdersPlaced = () =>
                {
                    if (Globals.ThisAddIn.ExcelWindow.InvokeRequired)
                    {
                        Globals.ThisAddIn.ExcelWindow.BeginInvoke(new CQGXLCallback(onOrdersPlaced));
                        return;
                    }

                    _placeOrdersInProgress = false;
                    update();
                };
                General.XLPlaceAllOrders(onOrdersPlaced);
            }
        }

        /// <summary>
        /// Disposes the ribbon's components container before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
