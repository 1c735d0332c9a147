/*
 * Shows the data that LOAN_EXPORT_PROCESSOR reads from the open loan, then sends it to the partner
 * web service on request. When the form is first shown it builds the processor, reads the loan and
 * fills three list views and a JSON box. The same processor instance is then used by the Export
 * button, so what is sent is exactly what was listed. Export refuses a loan with missing required
 * documents. Otherwise it stamps a time field, merges the files into one PDF, and posts the data
 * with the PDF either attached or sent separately by SFTP. It then writes the success flag, the
 * returned ID and any error back into configured loan fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EllieMae.Encompass.BusinessObjects.Loans;
using BelroRen;
using BelroRen.Encompass;
using SymeRio;

namespace DalraLor
{
    public partial class FrmExportThisLoan : Form
    {
        /// <summary>
        /// Supplies the web service and SFTP credentials and the IDs of the loan fields that
        /// receive export status.
        /// </summary>
        private RecSETTINGS SETTINGS = null;
        private Loan LOAN = null;
        /// <summary>
        /// Set by ReadAndShowLoanDataThrowOnError and read by btnExport_Click, so the export sends
        /// the same field values and files shown in the lists.
        /// </summary>
        private LOAN_EXPORT_PROCESSOR processor = null;

        // --------------------------------------------------

        public FrmExportThisLoan()
        {
            // designer
            InitializeComponent();
        }

        /// <summary>
        /// The loan stays open in the host: this form stamps its fields but never commits or
        /// closes it.
        /// </summary>
        public FrmExportThisLoan(RecSETTINGS settings, Loan loan)
        {
            this.SETTINGS = settings;
            this.LOAN = loan;

            InitializeComponent();
        }

        // --------------------------------------------------

        private void FrmExportThisLoan_Shown(object sender, EventArgs e)
        {
            // A failed read leaves Export disabled, so a loan that could not be read cannot be
            // exported from this form.
            try
            {
                using (new WaitCursor(this, btnExport))
                {
                    ReadAndShowLoanDataThrowOnError();
                }
                btnExport.Enabled = true;
            }
            catch (Exception ex)
            {
                btnExport.Enabled = false;
                ShowProgress("Error: " + ex.Message);
                Utils.MsgBox_ErrorOK("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Refresh repaints the label at once, because progress is reported while the UI thread is
        /// busy reading or sending and the label would otherwise not redraw until the work ends.
        /// </summary>
        private void ShowProgress(string sProgress)
        {
            lblProgress.Text = sProgress;
            lblProgress.Refresh();
        }

        private void lv_Resize(object sender, EventArgs e)
        {
            // Also called directly with a null EventArgs after the lists are filled; only sender
            // is used, so that is enough to fit the last column to the new content.
            ListView lv = (ListView)sender;
            using (new ListViewUpdate(lv))
            {
                Utils.ListViewFitLastColumn(lv);
            }
        }

        private void ReadAndShowLoanDataThrowOnError()
        {
            processor = new LOAN_EXPORT_PROCESSOR(SETTINGS, LOAN);
            // Subscribed before ReadLoanData so that progress during the read already appears in
            // the label.
            processor.OnUpdateProgress += ShowProgress;
            processor.ReadLoanData();

            using (new ListViewUpdate(lvFields))
            {
                // Each list is cleared before it is refilled, so the lists never hold rows from an
                // earlier read.
                lvFields.Items.Clear();
                foreach (KeyValuePair<string, string> kvp in processor.dictFieldValues)
                {
                    AddRow(lvFields, new string[] { kvp.Key, kvp.Value });
                }
            }

            using (new ListViewUpdate(lvFiles))
            {
                lvFiles.Items.Clear();
                foreach (LOAN_EXPORT_PROCESSOR.RecOneDocFile R in processor.lstExportDocFiles)
                {
                    AddRow(lvFiles, new string[] { R.ExportName, R.RequiredStr(), R.eFolderDocName, R.eFolderDocFile, R.FileSizeMbStr() });
                }
            }

            using (new ListViewUpdate(lvMissing))
            {
                lvMissing.Items.Clear();
                foreach (string sDoc in processor.lstMissingRequiredDocs)
                {
                    AddRow(lvMissing, new string[] { sDoc });
                }
            }

            // Shows the same dictionary that PostLoanData later sends, formatted for reading.
            txtJson.Text = API.JsonQuickFormat(API.SerializeToJSON(processor.dictFieldValues));

            lv_Resize(lvFields, null);
            lv_Resize(lvFiles, null);
            lv_Resize(lvMissing, null);

            // For example, 12 fields, 3 files and no gaps read "Fields: 12   Files: 3   Missing
            // Required Documents: 0".
            ShowProgress("Fields: " + processor.dictFieldValues.Count + "   Files: " + processor.lstExportDocFiles.Count
                + "   Missing Required Documents: " + processor.lstMissingRequiredDocs.Count);
        }

        private void AddRow(ListView lv, string[] arrCells)
        {
            ListViewItem lvi = new ListViewItem(arrCells);
            // Count is read before Add, so the name is the row's zero-based position; the third
            // row gets "2", and the same count picks its alternating colour.
            lvi.Name = lv.Items.Count.ToString();
            Utils.ListViewAltColor(lvi, lv.Items.Count);
            lv.Items.Add(lvi);
        }

        // --------------------------------------------------

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The outer catch reports failures of the missing-document check and of SetField; send
            // failures are caught inside and recorded in the loan instead.
            try
            {
                // A loan missing a required document is refused before the loan is stamped or
                // anything is sent.
                if (processor.lstMissingRequiredDocs.Count > 0)
                {
                    throw new Exception("Missing Files: " + string.Join(", ", processor.lstMissingRequiredDocs.ToArray()));
                }

                // An empty sError means success; only the inner catch fills it.
                string sSuccessID = "";
                string sError = "";

                using (new WaitCursor(this, btnExport))
                {
                    // The time is stamped before sending, so it records the attempt even when the
                    // send then fails.
                    SetField(SETTINGS.EncompassFieldID_Time, DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));

                    // Merge, post and upload failures land in the catch below, so the status
                    // fields are still written afterwards.
                    try
                    {
                        ShowProgress("Merging files");
                        byte[] file_data = processor.MergeAllFilesIntoSinglePDF();

                        ShowProgress("Sending data");
                        var wsDortaDor = new API(SETTINGS.SymeRioURL,
                            SETTINGS.DortaDorApiUser, SETTINGS.GetDortaDorApiPassword(), false);

                        // In SFTP mode the web service gets only the field data, and the PDF
                        // follows by SFTP under the same file name.
                        if (SETTINGS.UseSFTP)
                        {
                            sSuccessID = wsDortaDor.PostLoanData(processor.dictFieldValues, processor.GetFtpFileName(), null);
                            // The upload runs after the post, and a failed upload throws into the
                            // catch below like a failed post.
                            SFTP_UPLOAD.UploadFileThrowOnError(SETTINGS, processor.GetFtpFileName(), file_data);
                        }
                        else
                        {
                            sSuccessID = wsDortaDor.PostLoanData(processor.dictFieldValues, processor.GetFtpFileName(), file_data);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The ID is cleared on any failure, including an SFTP upload that fails
                        // after the post returned an ID, so the loan then shows an error and no
                        // ID.
                        sSuccessID = "";
                        sError = ex.Message;
                    }

                    // The success field gets "X" only when there was no error and is blanked
                    // otherwise; each of these calls does nothing if its field ID is not
                    // configured.
                    SetField(SETTINGS.EncompassFieldID_Success, (sError == "") ? "X" : "");
                    SetField(SETTINGS.EncompassFieldID_SuccessID, sSuccessID);
                    SetField(SETTINGS.EncompassFieldID_Error, sError);
                }

                if (sError == "")
                {
                    ShowProgress("Export Successful: " + sSuccessID);
                    Utils.MsgBox_InfoOK("Export Successful\r\n\r\nUUID: " + sSuccessID);
                }
                else
                {
                    ShowProgress("Export Failed: " + sError);
                    Utils.MsgBox_ErrorOK("Error: " + sError);
                }
            }
            catch (Exception ex)
            {
                Utils.MsgBox_ErrorOK("Error: " + ex.Message);
            }
        }

        private void SetField(string sFieldID, string sValue)
        {
            // A blank field ID means that status field is not configured, so nothing is written.
            if (string.IsNullOrEmpty(sFieldID)) return; // No Setting

            UtilsE.SetFieldNoRules(LOAN, sFieldID, sValue);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
