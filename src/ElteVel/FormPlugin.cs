/*
 * Adds loan export actions to an Encompass custom form. When the form creates its controls,
 * FormPlugin builds a FormPluginHandler, which wires four buttons found by name and loads export
 * settings from the DortaDorLoanExport.xml custom data file into SETTINGS. Each button opens a
 * modal dialog built from the current loan or its session together with that shared SETTINGS
 * object. When the error report returns a chosen loan, the handler closes the current loan, opens
 * the chosen one and moves to the review form named in the settings.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using EllieMae.Encompass.Automation;
using EllieMae.Encompass.ComponentModel;
using EllieMae.Encompass.Forms; // Note: Requires Reference to EncompassAutomation.dll
using EllieMae.Encompass.BusinessObjects.Loans;
using BelroRen;
using Form = EllieMae.Encompass.Forms.Form;
using Button = EllieMae.Encompass.Forms.Button;

namespace ElteVel
{

    [PluginAttribute] // plugin is required on main class
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class FormPlugin : Form
    {
        public override void CreateControls()
        {
            base.CreateControls(); // must be called
            // Built after the base call; its constructor looks up this form's buttons by name.
            fh = new FormPluginHandler(this);
        }
        /// <summary>
        /// Holding the handler in a field keeps it, and the click handlers it registered,
        /// referenced by the form.
        /// </summary>
        private FormPluginHandler fh = null;
    }

    //****************************************************************************************


    public class FormPluginHandler
    {
        private void LinkButton(
            ref Button btn,
            string name,
            EventHandler click_func)
        {
            // A name not found leaves the field null with no handler attached; a control of that
            // name that is not a Button throws on the cast, which the constructor's catch reports.
            btn = (Button)FRM.FindControl(name);
            if (btn != null)
                btn.Click += new EventHandler(click_func);
        }

        private Form FRM = null;

        // top menu
        private Button btnSettings = null;
        private Button btnExport = null;
        private Button btnBatchExport = null;
        private Button btnErrorReport = null;

        DalraLor.RecSETTINGS SETTINGS = null;

        // --------------------------------------

        public FormPluginHandler(Form frm)
        {
            // Any exception skips the remaining steps, so SETTINGS can stay null for the later
            // button handlers.
            try
            {
                FRM = frm;

                LinkButton(ref btnSettings, "btnSettings", btnSettings_Click);
                LinkButton(ref btnExport, "btnExport", btnExport_Click);
                LinkButton(ref btnBatchExport, "btnBatchExport", btnBatchExport_Click);
                LinkButton(ref btnErrorReport, "btnErrorReport", btnErrorReport_Click);

                LoadSettings();
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        private void LoadSettings()
        {
            BelroRen.Encompass.CustomDataFile SETTINGSFILE =
                new BelroRen.Encompass.CustomDataFile(FRM.Loan.Session, "DortaDorLoanExport.xml");

            // A missing file and an unreadable one both fall back to a new empty RecSETTINGS after
            // a message, so SETTINGS is non-null whenever this returns normally.
            if (!SETTINGSFILE.FileExists())
            {
                Utils.MsgBox_ErrorOK("Settings file is missing or cannot be read: " + "DortaDorLoanExport.xml" + "\r\n\r\nIf this is an error, please check your Encompass CustomData directory.");
                SETTINGS = new DalraLor.RecSETTINGS();
            }
            else
            {
                try
                {
                    SETTINGS = SETTINGSFILE.DeserializeXML<DalraLor.RecSETTINGS>();
                }
                catch (Exception E2)
                {
                    Utils.MsgBox_ErrorOK("Error reading settings file: " + "DortaDorLoanExport.xml" + "\r\n\r\n"
                        + E2.Message + "\r\n\r\n"
                        + "Please check the content of this file in your Encompass CustomData directory.\r\n\r\n"
                        + "If you continue, previous settings will be lost and you will start with new empty configuration.");
                    
                    SETTINGS = new DalraLor.RecSETTINGS();
                }
            }
        }

        // --------------------------------------

        void btnSettings_Click(object sender, EventArgs e)
        {
            try
            {
                DalraLor.FrmSETTINGS frmSETTINGS = new DalraLor.FrmSETTINGS(FRM.Loan.Session, SETTINGS);
                frmSETTINGS.ShowDialog(System.Windows.Forms.Form.ActiveForm);
                // Reloads from the file whatever the dialog's result, so SETTINGS reflects the
                // file rather than the object passed to the dialog.
                LoadSettings();
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                DalraLor.FrmExportThisLoan frmExportThisLoan = new DalraLor.FrmExportThisLoan(SETTINGS, FRM.Loan);

                frmExportThisLoan.ShowDialog(System.Windows.Forms.Form.ActiveForm);
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        void btnBatchExport_Click(object sender, EventArgs e)
        {
            try
            {
                DalraLor.FrmBatchExport frmBatchExport = new DalraLor.FrmBatchExport(FRM.Loan.Session, SETTINGS);
                frmBatchExport.ShowDialog(System.Windows.Forms.Form.ActiveForm);
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        void btnErrorReport_Click(object sender, EventArgs e)
        {
            try
            {
                DalraLor.FrmBatchErrorReport frmErrorReport = new DalraLor.FrmBatchErrorReport(FRM.Loan.Session, SETTINGS);
                frmErrorReport.ShowDialog(System.Windows.Forms.Form.ActiveForm);

                // Open the selected loan
                if (frmErrorReport.DialogResult == DialogResult.OK
                    && frmErrorReport.SELECTED_LOAN != null)
                {
                    // The current loan is unlocked and the loan screen closed before another loan
                    // opens in its place; the DoEvents calls let the UI process pending messages
                    // between these steps.
                    FRM.Loan.Unlock();
                    LoansScreen scr = (LoansScreen)EllieMae.Encompass.Automation.EncompassApplication.Screens[EllieMae.Encompass.Automation.EncompassScreen.Loans];
                    scr.Close(false);
                    Application.DoEvents();
                    Application.DoEvents();

                    // Open the loan here
                    Loan LN = scr.Open(frmErrorReport.SELECTED_LOAN.LoanGuid);
                    Application.DoEvents();
                    Application.DoEvents();

                    // Open the desired form
                    scr = (LoansScreen)EllieMae.Encompass.Automation.EncompassApplication.Screens[EllieMae.Encompass.Automation.EncompassScreen.Loans];
                    scr.GoToForm(SETTINGS.LoanExportReviewFormName);
                }
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }
    }

}
