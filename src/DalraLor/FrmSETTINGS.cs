/*
 * Edits a copy of the export settings and, on OK, validates them and saves them to the session's
 * custom data file. The load handler copies every setting into its control and fills two
 * master-detail grids, one for field maps and one for document maps. Each grid row carries its
 * record in Tag. Selecting a row loads that record into an edit group while bLoading is set, so
 * the change events fired during loading do not write the values back. Later change events write
 * the control values into the record and refresh that row's cells. OK first flushes any pending
 * edits, then copies the remaining controls, checks the field IDs and functions, saves, and
 * returns DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using EllieMae.Encompass.Client;
using BelroRen;
using BelroRen.Encompass;

namespace DalraLor
{
    public partial class FrmSETTINGS : Form
    {
        /// <summary>
        /// Used by the field pickers, by field and function validation and to save the settings.
        /// </summary>
        private Session SESSION = null;
        private RecSETTINGS SETTINGS = null;     // a copy: Cancel leaves the caller's settings as they were
        /// <summary>
        /// True while ShowFieldMapEdit or ShowDocMapEdit fill the edit controls; both Apply methods
        /// return early then, so loading a record cannot overwrite it with half-loaded control
        /// values.
        /// </summary>
        private bool bLoading = false;
        /// <summary>
        /// ApplyFieldMapEdit writes to this record rather than to the current selection, because a
        /// selection-change event already points at the newly selected row when the row being left
        /// still has to be saved.
        /// </summary>
        private RecSETTINGS.RecOneFieldMap recFieldMapEdit = null;  // the row shown in the edit box

        // --------------------------------------------------

        public FrmSETTINGS()
        {
            InitializeComponent();
        }

        public FrmSETTINGS(Session session, RecSETTINGS settings)
        {
            this.SESSION = session;
            // The XML round trip yields a deep copy, so the lists and nested map records edited
            // here are new objects and the caller's object stays unchanged.
            XmlSerializer xs = new XmlSerializer(typeof(RecSETTINGS));
            using (StringWriter sw = new StringWriter())
            {
                xs.Serialize(sw, settings);
                this.SETTINGS = (RecSETTINGS)xs.Deserialize(new StringReader(sw.ToString()));
            }

            InitializeComponent();
        }

        // --------------------------------------------------

        private void FrmSETTINGS_Load(object sender, EventArgs e)
        {
            try
            {
                txtURL.Text = SETTINGS.SymeRioURL;
                txtApiUser.Text = SETTINGS.DortaDorApiUser;
                txtApiPassword.Text = SETTINGS.GetDortaDorApiPassword();
                chkUseSFTP.Checked = SETTINGS.UseSFTP;
                txtSftpServer.Text = SETTINGS.DortaDorSftpServer;
                // A NumericUpDown throws if the stored port is outside its Minimum and Maximum;
                // the catch below reports this instead of failing the load.
                numSftpPort.Value = SETTINGS.DortaDorSftpPort;
                txtSftpUser.Text = SETTINGS.DortaDorSftpUser;
                txtSftpPassword.Text = SETTINGS.GetDortaDorSftpPassword();
                txtSftpUploadDir.Text = SETTINGS.DortaDorSftpUploadDir;
                txtReviewFormName.Text = SETTINGS.LoanExportReviewFormName;
                chkTestOutputFiles.Checked = SETTINGS.TestOutputFiles;

                ctrlFieldExport.SetFieldID(SESSION, SETTINGS.EncompassFieldID_Export);
                ctrlFieldTime.SetFieldID(SESSION, SETTINGS.EncompassFieldID_Time);
                ctrlFieldSuccess.SetFieldID(SESSION, SETTINGS.EncompassFieldID_Success);
                ctrlFieldSuccessID.SetFieldID(SESSION, SETTINGS.EncompassFieldID_SuccessID);
                ctrlFieldError.SetFieldID(SESSION, SETTINGS.EncompassFieldID_Error);
                ctrlLoanFolders.SetData(SESSION, SETTINGS.lstLoanFolders);

                // The mapping picker starts empty and the type combo starts with no selection;
                // ShowFieldMap then loads whichever row is selected.
                ctrlMapField.SetFieldID(SESSION, "");
                UtilsUI.ShowEnumInCombo<RecSETTINGS.FieldMapType>(cboMapType, null);
                // Each Show method ends by loading its edit group; with no row selected the group
                // is disabled.
                ShowFieldMap();
                ShowDocMap();
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        // ----------------------- field map ----------------------------

        private void ShowFieldMap()
        {
            // Rebuilds every row from lstFieldMap, and each row's Tag refers to the same record
            // object that the list holds.
            using (ListViewUpdate LVU = new ListViewUpdate(lvFieldMap))
            {
                lvFieldMap.Items.Clear();
                foreach (RecSETTINGS.RecOneFieldMap R in SETTINGS.lstFieldMap)
                {
                    ListViewItem lvi = new ListViewItem(FieldMapRow(R));
                    lvi.Name = lvFieldMap.Items.Count.ToString();
                    lvi.Tag = R;
                    Utils.ListViewAltColor(lvi, lvFieldMap.Items.Count);
                    lvFieldMap.Items.Add(lvi);
                }
            }
            ShowFieldMapEdit();
        }

        /// <summary>
        /// The third column shows the source for the map type. Field shows EncompassFieldID, Value
        /// shows FixedValue and Function shows SpecialFunction. For example, a Value map with
        /// FixedValue "Y" gives {ExportFieldID, "Value", "Y", ""}. The cell order matches the
        /// SubItems indices that ApplyFieldMapEdit overwrites.
        /// </summary>
        private string[] FieldMapRow(RecSETTINGS.RecOneFieldMap R)
        {
            string sSource = R.EncompassFieldID;
            if (R.MapType == RecSETTINGS.FieldMapType.Value) sSource = R.FixedValue;
            if (R.MapType == RecSETTINGS.FieldMapType.Function) sSource = R.SpecialFunction;
            return new string[] { R.ExportFieldID, R.MapType.ToString(), sSource, R.RequiredField ? "Yes" : "" };
        }

        private RecSETTINGS.RecOneFieldMap SelectedFieldMap()
        {
            // Returns null unless exactly one row is selected, so selecting several rows disables
            // the edit group.
            if (lvFieldMap.SelectedItems.Count != 1) return null;
            return (RecSETTINGS.RecOneFieldMap)lvFieldMap.SelectedItems[0].Tag;
        }

        private void ShowFieldMapEdit()
        {
            // the field ID box reports its text after a pause, so the row being left takes it now
            ApplyFieldMapEdit();
            // The newly selected record becomes the edit target only after the previous one has
            // been saved above.
            RecSETTINGS.RecOneFieldMap R = SelectedFieldMap();
            recFieldMapEdit = R;
            bLoading = true;
            grpFieldMapEdit.Enabled = (R != null);
            // With no selection the controls show a blank record's defaults; that record is never
            // added to the list.
            if (R == null) R = new RecSETTINGS.RecOneFieldMap();
            txtExportFieldID.Text = R.ExportFieldID;
            UtilsUI.ShowEnumInCombo<RecSETTINGS.FieldMapType>(cboMapType, R.MapType);
            ctrlMapField.SetFieldID(SESSION, R.EncompassFieldID);
            txtFixedValue.Text = R.FixedValue;
            FIELD_MAP_FUNCTIONS.EnumerateSpecialFunctionsInComboBox(cboFunction, R.SpecialFunction);
            chkRequiredField.Checked = R.RequiredField;
            bLoading = false;
            // Runs after bLoading is cleared so that the enabled state reflects the type just
            // loaded.
            EnableFieldMapEdit();
        }

        private void EnableFieldMapEdit()
        {
            // Enables only the source control for the chosen type; for example, choosing Value
            // enables txtFixedValue and disables the field picker and the function combo.
            RecSETTINGS.FieldMapType eType = UtilsUI.GetEnumComboSelection<RecSETTINGS.FieldMapType>(cboMapType, null);
            ctrlMapField.Enabled = (eType == RecSETTINGS.FieldMapType.Field);
            txtFixedValue.Enabled = (eType == RecSETTINGS.FieldMapType.Value);
            cboFunction.Enabled = (eType == RecSETTINGS.FieldMapType.Function);
            // Lists the loan fields that the function named in the combo reports as required.
            lblFunctionFields.Text = "Required fields: "
                + string.Join(",", FIELD_MAP_FUNCTIONS.GetSpecialFunctionRequiredFields(cboFunction.Text));
        }

        private void ApplyFieldMapEdit()
        {
            RecSETTINGS.RecOneFieldMap R = recFieldMapEdit;
            // Skipped while controls are being loaded or when no record is being edited.
            if (bLoading || R == null) return;
            // The IDs are trimmed but FixedValue and the function name are taken as typed, so
            // leading or trailing spaces in a fixed value are kept.
            R.ExportFieldID = txtExportFieldID.Text.Trim();
            R.MapType = UtilsUI.GetEnumComboSelection<RecSETTINGS.FieldMapType>(cboMapType, null);
            R.EncompassFieldID = ctrlMapField.GetFieldID().Trim();
            R.FixedValue = txtFixedValue.Text;
            R.SpecialFunction = cboFunction.Text;
            R.RequiredField = chkRequiredField.Checked;

            string[] arrRow = FieldMapRow(R);
            // The row is found by its record rather than by the selection, because the selection
            // may already have moved to another row.
            foreach (ListViewItem lvi in lvFieldMap.Items)
            {
                if (lvi.Tag == R)
                    for (int i = 0; i < arrRow.Length; i++) lvi.SubItems[i].Text = arrRow[i];
            }
            // Re-runs the enabling, since a change of map type switches which source control is
            // active.
            EnableFieldMapEdit();
        }

        /// <summary>
        /// Shared change handler for every control in the field-map edit group.
        /// </summary>
        private void FieldMapEdit_Changed(object sender, EventArgs e)
        {
            try
            {
                ApplyFieldMapEdit();
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        private void lvFieldMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowFieldMapEdit();
        }

        private void btnFieldMapAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The blank record is appended and the grid rebuilt; the last row is then selected
                // so that it can be edited.
                SETTINGS.lstFieldMap.Add(new RecSETTINGS.RecOneFieldMap());
                ShowFieldMap();
                UtilsUI.SelectOnlyLastItem(lvFieldMap);
                txtExportFieldID.Focus();
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        private void btnFieldMapRemove_Click(object sender, EventArgs e)
        {
            RecSETTINGS.RecOneFieldMap R = SelectedFieldMap();
            if (R == null) return;
            // Removed by reference, so the row's Tag and the list entry are the same object.
            SETTINGS.lstFieldMap.Remove(R);
            ShowFieldMap();
        }

        private void btnFieldMapUp_Click(object sender, EventArgs e)
        {
            // UtilsUI reorders the settings list, and the grid is then rebuilt from the list so
            // that it matches the new order.
            UtilsUI.ListViewMoveUp(lvFieldMap, SETTINGS.lstFieldMap);
            ShowFieldMap();
        }

        private void btnFieldMapDown_Click(object sender, EventArgs e)
        {
            UtilsUI.ListViewMoveDown(lvFieldMap, SETTINGS.lstFieldMap);
            ShowFieldMap();
        }

        // ----------------------- document map ----------------------------

        private void ShowDocMap()
        {
            using (ListViewUpdate LVU = new ListViewUpdate(lvDocMap))
            {
                lvDocMap.Items.Clear();
                foreach (RecSETTINGS.RecOneDocMap R in SETTINGS.lstDocMap)
                {
                    ListViewItem lvi = new ListViewItem(DocMapRow(R));
                    lvi.Name = lvDocMap.Items.Count.ToString();
                    lvi.Tag = R;
                    Utils.ListViewAltColor(lvi, lvDocMap.Items.Count);
                    lvDocMap.Items.Add(lvi);
                }
            }
            ShowDocMapEdit();
        }

        private string[] DocMapRow(RecSETTINGS.RecOneDocMap R)
        {
            List<string> lstTitles = new List<string>();
            // The document titles are joined with "; ", so a rule matching "A" and "B" shows "A;
            // B".
            foreach (RecSETTINGS.RecOneDocMap_EncompassDocMatch M in R.lstEncompassDocs) lstTitles.Add(M.DocTitle);
            return new string[] { R.Description, R.Required ? "Yes" : "", string.Join("; ", lstTitles), R.DocFilter, R.FileFilter };
        }

        private RecSETTINGS.RecOneDocMap SelectedDocMap()
        {
            if (lvDocMap.SelectedItems.Count != 1) return null;
            return (RecSETTINGS.RecOneDocMap)lvDocMap.SelectedItems[0].Tag;
        }

        private void ShowDocMapEdit()
        {
            // Unlike the field map, nothing is flushed here; document map edits are written on
            // each change event to the row that is selected at that time.
            RecSETTINGS.RecOneDocMap R = SelectedDocMap();
            bLoading = true;
            grpDocMapEdit.Enabled = (R != null);
            if (R == null) R = new RecSETTINGS.RecOneDocMap();
            txtDocDescription.Text = R.Description;
            chkDocRequired.Checked = R.Required;
            List<string> lstTitles = new List<string>();
            foreach (RecSETTINGS.RecOneDocMap_EncompassDocMatch M in R.lstEncompassDocs) lstTitles.Add(M.DocTitle);
            // One title per line; ApplyDocMapEdit splits the text back into titles.
            txtDocTitles.Text = string.Join("\r\n", lstTitles);
            txtDocFilter.Text = R.DocFilter;
            txtFileFilter.Text = R.FileFilter;
            bLoading = false;
        }

        private void ApplyDocMapEdit()
        {
            // Uses the current selection, so it writes to the row that is selected when the change
            // event fires.
            RecSETTINGS.RecOneDocMap R = SelectedDocMap();
            if (bLoading || R == null) return;
            R.Description = txtDocDescription.Text.Trim();
            R.Required = chkDocRequired.Checked;
            // The title list is rebuilt from the text box on every change, not merged with the old
            // list.
            R.lstEncompassDocs.Clear();
            // Splitting on both CR and LF and dropping empties handles any line ending; "A\r\n\r\n
            // B " yields the titles "A" and "B".
            foreach (string sLine in txtDocTitles.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Also skips lines that contain only spaces.
                if (sLine.Trim().Length == 0) continue;
                RecSETTINGS.RecOneDocMap_EncompassDocMatch M = new RecSETTINGS.RecOneDocMap_EncompassDocMatch();
                M.DocTitle = sLine.Trim();
                R.lstEncompassDocs.Add(M);
            }
            R.DocFilter = txtDocFilter.Text.Trim();
            R.FileFilter = txtFileFilter.Text.Trim();

            string[] arrRow = DocMapRow(R);
            // This is the same row that SelectedDocMap returned above, so its cells are refreshed
            // in place.
            ListViewItem lvi = lvDocMap.SelectedItems[0];
            for (int i = 0; i < arrRow.Length; i++) lvi.SubItems[i].Text = arrRow[i];
        }

        private void DocMapEdit_Changed(object sender, EventArgs e)
        {
            try
            {
                ApplyDocMapEdit();
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        private void lvDocMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowDocMapEdit();
        }

        private void btnDocMapAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Same add pattern as the field map: the grid is rebuilt and the new last row
                // selected.
                SETTINGS.lstDocMap.Add(new RecSETTINGS.RecOneDocMap());
                ShowDocMap();
                UtilsUI.SelectOnlyLastItem(lvDocMap);
                txtDocDescription.Focus();
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        private void btnDocMapRemove_Click(object sender, EventArgs e)
        {
            RecSETTINGS.RecOneDocMap R = SelectedDocMap();
            if (R == null) return;
            SETTINGS.lstDocMap.Remove(R);
            ShowDocMap();
        }

        private void btnDocMapUp_Click(object sender, EventArgs e)
        {
            UtilsUI.ListViewMoveUp(lvDocMap, SETTINGS.lstDocMap);
            ShowDocMap();
        }

        private void btnDocMapDown_Click(object sender, EventArgs e)
        {
            UtilsUI.ListViewMoveDown(lvDocMap, SETTINGS.lstDocMap);
            ShowDocMap();
        }

        // ----------------------- OK / Cancel ----------------------------

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Flushes edits whose change events have not yet reached the record, so they are
                // included in what is saved.
                ApplyFieldMapEdit();
                ApplyDocMapEdit();

                SETTINGS.SymeRioURL = txtURL.Text.Trim();
                SETTINGS.DortaDorApiUser = txtApiUser.Text.Trim();
                // Passwords are not trimmed and are stored through the encoding setters.
                SETTINGS.SetDortaDorApiPassword(txtApiPassword.Text);
                SETTINGS.UseSFTP = chkUseSFTP.Checked;
                SETTINGS.DortaDorSftpServer = txtSftpServer.Text.Trim();
                SETTINGS.DortaDorSftpPort = (int)numSftpPort.Value;
                SETTINGS.DortaDorSftpUser = txtSftpUser.Text.Trim();
                SETTINGS.SetDortaDorSftpPassword(txtSftpPassword.Text);
                SETTINGS.DortaDorSftpUploadDir = txtSftpUploadDir.Text.Trim();
                SETTINGS.LoanExportReviewFormName = txtReviewFormName.Text.Trim();
                SETTINGS.TestOutputFiles = chkTestOutputFiles.Checked;

                SETTINGS.EncompassFieldID_Export = ctrlFieldExport.GetFieldID().Trim();
                SETTINGS.EncompassFieldID_Time = ctrlFieldTime.GetFieldID().Trim();
                SETTINGS.EncompassFieldID_Success = ctrlFieldSuccess.GetFieldID().Trim();
                SETTINGS.EncompassFieldID_SuccessID = ctrlFieldSuccessID.GetFieldID().Trim();
                SETTINGS.EncompassFieldID_Error = ctrlFieldError.GetFieldID().Trim();
                SETTINGS.lstLoanFolders = ctrlLoanFolders.GetSelectedLoanFolders();

                // Checks run after the values are copied, so on an error the dialog stays open
                // with the copy already updated. Value maps are not checked; Field maps need an
                // existing loan field and Function maps a known function.
                foreach (RecSETTINGS.RecOneFieldMap R in SETTINGS.lstFieldMap)
                {
                    if (R.MapType == RecSETTINGS.FieldMapType.Field && !UtilsE.IsValidFieldID(SESSION, R.EncompassFieldID))
                        throw new Exception("Field map " + R.ExportFieldID + ": field [" + R.EncompassFieldID + "] does not exist");
                    if (R.MapType == RecSETTINGS.FieldMapType.Function && !FIELD_MAP_FUNCTIONS.CheckIfSpecialFunctionExists(R.SpecialFunction))
                        throw new Exception("Field map " + R.ExportFieldID + ": function [" + R.SpecialFunction + "] does not exist");
                }

                List<string> lstStatusFields = new List<string>();
                foreach (string sID in new string[] { SETTINGS.EncompassFieldID_Export, SETTINGS.EncompassFieldID_Time,
                    SETTINGS.EncompassFieldID_Success, SETTINGS.EncompassFieldID_SuccessID, SETTINGS.EncompassFieldID_Error })
                {
                    // Blank status field IDs are left out because they mean the field is not
                    // configured.
                    if (sID.Length > 0) lstStatusFields.Add(sID);
                }
                RDBFieldChecker.CheckFieldListThrowOnError(SESSION, lstStatusFields);

                // Saved before DialogResult is set, so a failed save keeps the dialog open and the
                // caller gets no OK.
                new CustomDataFile(SESSION, "DortaDorLoanExport.xml").SerializeXML(SETTINGS);
                // Setting DialogResult closes the modal form with OK.
                DialogResult = DialogResult.OK;
            }
            catch (Exception E1)
            {
                Utils.MsgBox_ErrorOK("Error: " + E1.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
