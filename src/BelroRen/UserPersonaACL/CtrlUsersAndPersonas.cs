/*
 * Edits the lists of a RecACL record in place through three list views: users to bypass, per-user
 * access entries, and persona access rules. SetDATA stores the session, the record and the label
 * texts, then fills all three views. Each Show method rebuilds its view from the matching ACL list
 * and stores each row's list index in the item Name. The remove and edit handlers parse that index
 * back, so every change to a list, including a sort, is followed by a full rebuild of its view.
 * Changes go straight into the passed record, so the caller sees them through its own reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Users;

namespace BelroRen.UserPersonaACL
{
    public partial class CtrlUsersAndPersonas : UserControl
    {
        /// <summary>
        /// Used to resolve user IDs and persona names for display, and handed to each add or edit
        /// dialog.
        /// </summary>
        private Session     SESSION                 = null;
        /// <summary>
        /// The record being edited; stays null until SetDATA runs, and every handler dereferences
        /// it, so SetDATA must come before any user action.
        /// </summary>
        private RecACL      ACL                     = null;
        /// <summary>
        /// Read only in SetDATA to replace the designer's placeholder label texts.
        /// </summary>
        private RecUIParams UIPARAMS                = null;

        public CtrlUsersAndPersonas()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The three Resize handlers are also called directly, with null arguments, after each
        /// rebuild so the columns fit the new rows.
        /// </summary>
        private void lvBypass_Resize(object sender, EventArgs e)
        {
            using (new ListViewUpdate(lvBypass))
            {
                Utils.ListViewAlignColumns(lvBypass, null);
            }
        }

        private void lvUserAccesss_Resize(object sender, EventArgs e)
        {
            using (new ListViewUpdate(lvUserAccesss))
            {
                Utils.ListViewAlignColumns(lvUserAccesss, null);
            }
        }

        private void lvPersonaAccesss_Resize(object sender, EventArgs e)
        {
            using (new ListViewUpdate(lvPersonaAccesss))
            {
                Utils.ListViewAlignColumns(lvPersonaAccesss, null);
            }
        }

        /// <summary>
        /// Must be called once before the control is used; the three refreshes are independent of
        /// each other and each catches its own errors.
        /// </summary>
        public void SetDATA(EllieMae.Encompass.Client.Session session, RecACL acl, RecUIParams uiparams)
        {
            SESSION       = session;
            ACL           = acl;
            UIPARAMS      = uiparams;

            lblBypass.Text   = UIPARAMS.Label_BypassUsers;
            lblUsers.Text    = UIPARAMS.Label_UserAction;
            lblPersonas.Text = UIPARAMS.Label_PersonaAction;

            ShowBypassedUsers();
            ShowUserList();
            ShowPersonaList();
        }

        /// <summary>
        /// Rebuilds lvBypass from ACL.lstBypassUsers; a null or empty list leaves the view empty.
        /// </summary>
        private void ShowBypassedUsers()
        {
            try 
            {
                using (new ListViewUpdate(lvBypass))
                {
                    lvBypass.Items.Clear();
                    if (ACL.lstBypassUsers != null && ACL.lstBypassUsers.Count > 0)
                    {
                        for (int i = 0; i < ACL.lstBypassUsers.Count; i++ )
                        {
                            string UserID       = ACL.lstBypassUsers[i];
                            // Defaults kept when GetUser returns null, so an unresolved ID still
                            // shows with "UNKNOWN USER" and no personas.
                            string FullName     = "UNKNOWN USER";
                            string Personas     = "";
                            User   user         = BelroRen.Encompass.UtilsE.GetUser(SESSION, UserID);
                            if (user != null)
                            {
                                FullName = user.FirstName + " " + user.LastName;
                                Personas = BelroRen.Encompass.UtilsE.GetUserPersonas(user, " ");
                            }
    
                            ListViewItem item = new ListViewItem(new string[] { UserID, FullName, Personas });
                            // The row's list index as text; btnBypassRem_Click parses it to find
                            // the entry, which holds only while the view mirrors the current list
                            // order.
                            item.Name = i.ToString();
                            // Unresolved bypass users turn the whole row red, not just some
                            // columns as in the user list.
                            if (user == null)
                            {
                                item.ForeColor = System.Drawing.Color.Red;
                            }

                            // Given the row index so styling depends on position; called before
                            // Add, after any red foreground is set.
                            Utils.ListViewAltColor(item, i);
                            lvBypass.Items.Add(item);
                        }
                    }
                }

                // Runs after the update scope closes; Clear dropped any selection, so the
                // SelectedIndexChanged call disables the remove button until a row is picked.
                lvBypass_Resize(null, null);
                lvBypass_SelectedIndexChanged(null, null);
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        /// <summary>
        /// Same rebuild for ACL.lstUserACL, with each row's Name holding its index into that list.
        /// </summary>
        private void ShowUserList()
        {
            try 
            {
                using (new ListViewUpdate(lvUserAccesss))
                {
                    lvUserAccesss.Items.Clear();
                    if (ACL.lstUserACL != null)
                    {
                        for (int i = 0; i < ACL.lstUserACL.Count; i++ )
                        {
                            RecACL.RecUserAccess ua = ACL.lstUserACL[i];
                            string  FullName     = "UNKNOWN USER";
                            string  Personas     = "";
                            User    user         = BelroRen.Encompass.UtilsE.GetUser(SESSION, ua.UserID);
                            if (user != null)
                            {
                                FullName = user.FirstName + " " + user.LastName;
                                Personas = BelroRen.Encompass.UtilsE.GetUserPersonas(user, " ");
                            }
    
                            ListViewItem item = new ListViewItem(new string[] { ua.UserID, FullName, Personas });
                            item.Name = i.ToString();
                            if (user == null)
                            {
                                // Turning off the item style lets the per-column colors below take
                                // effect; only the ID and name columns turn red.
                                item.UseItemStyleForSubItems = false;
                                item.SubItems[0].ForeColor = System.Drawing.Color.Red;
                                item.SubItems[1].ForeColor = System.Drawing.Color.Red;
                            }

                            Utils.ListViewAltColor(item, i);
                            lvUserAccesss.Items.Add(item);
                        }
                    }
                }

                lvUserAccesss_Resize(null, null);
                lvUserAccesss_SelectedIndexChanged(null, null);
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        /// <summary>
        /// Rebuilds the persona rule view; column 0 shows the personas a rule applies to, column 1
        /// its excluded personas.
        /// </summary>
        private void ShowPersonaList()
        {
            try 
            {
                using (new ListViewUpdate(lvPersonaAccesss))
                {
                    lvPersonaAccesss.Items.Clear();
                    if (ACL.lstPersonaACL != null)
                    {
                        for (int i = 0; i < ACL.lstPersonaACL.Count; i++ )
                        {
                            RecACL.RecPersonaAccess pa = ACL.lstPersonaACL[i];

                            ListViewItem item = new ListViewItem(new string[] { pa.GetForPersonasStr(), pa.GetWithoutPersonasStr() });
                            item.Name = i.ToString();
                            // The "for" list is always checked, so a rule whose listed personas
                            // are not all found in the session gets a red first column.
                            if (!BelroRen.Encompass.UtilsE.AllPersonasInListExist(SESSION, pa.lstForPersonas))
                            {
                                item.UseItemStyleForSubItems = false;
                                item.SubItems[0].ForeColor = System.Drawing.Color.Red;
                            }
                            // The "without" list is checked only when it has entries, so an empty
                            // exclusion never turns column 1 red.
                            if (pa.lstWithoutPersonas != null && pa.lstWithoutPersonas.Count > 0 && !BelroRen.Encompass.UtilsE.AllPersonasInListExist(SESSION, pa.lstWithoutPersonas))
                            {
                                item.UseItemStyleForSubItems = false;
                                item.SubItems[1].ForeColor = System.Drawing.Color.Red;
                            }

                            Utils.ListViewAltColor(item, i);
                            lvPersonaAccesss.Items.Add(item);
                        }
                    }
                }

                lvPersonaAccesss_Resize(null, null);
                lvPersonaAccesss_SelectedIndexChanged(null, null);
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected; remove is enabled only when there is
        /// one.
        /// </summary>
        private void lvBypass_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enabled = (lvBypass.SelectedItems.Count > 0);

            btnBypassRem.Enabled  = enabled;
        }

        private void lvUserAccesss_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enabled = (lvUserAccesss.SelectedItems.Count > 0);

            btnUserAccessRem.Enabled  = enabled;
        }

        /// <summary>
        /// Edit and remove both need a selected rule.
        /// </summary>
        private void lvPersonaAccesss_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enabled = (lvPersonaAccesss.SelectedItems.Count > 0);

            btnPersonaAccessEdit.Enabled  = enabled;
            btnPersonaAccessRem.Enabled  = enabled;
        }

        private void btnBypassAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog receives every user ID already in the bypass or user-access lists.
                FrmAddBypassUser frm = new FrmAddBypassUser(SESSION, ListOfBypassedAndSelectedUsersToHideFromSelection());
                // A cancelled dialog, or OK with no user chosen, leaves the list untouched.
                if (frm.ShowDialog(this) == DialogResult.OK && frm.SELECTED_USERID != null)
                {
                    if (ACL.lstBypassUsers == null) ACL.lstBypassUsers = new List<string>();
                    ACL.lstBypassUsers.Add(frm.SELECTED_USERID);
                    // Sorting after Add reorders indices, so the rebuild that follows reassigns
                    // every row's Name.
                    ACL.lstBypassUsers.Sort();
                    ShowBypassedUsers();
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        /// <summary>
        /// Removes the selected bypass user by the index stored in its row Name.
        /// </summary>
        private void btnBypassRem_Click(object sender, EventArgs e)
        {
            try 
            {
                if (lvBypass.SelectedItems.Count > 0)
                {
                    // With rows named "0", "1", "2", selecting the second gives idx 1; after
                    // RemoveAt(1) the rebuild renames the remaining rows "0" and "1".
                    int idx = int.Parse(lvBypass.SelectedItems[0].Name);
                    ACL.lstBypassUsers.RemoveAt(idx);
                    ShowBypassedUsers();
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        private void btnUserAccessAdd_Click(object sender, EventArgs e)
        {
            try
            {
                FrmAddEditUserAccess frm = new FrmAddEditUserAccess(SESSION, null, ListOfBypassedAndSelectedUsersToHideFromSelection() );
                // The entry is kept only on OK with a non-null result whose UserID is not empty.
                if (frm.ShowDialog(this) == DialogResult.OK && frm.USER_ACCESS != null && !string.IsNullOrEmpty(frm.USER_ACCESS.UserID))
                {
                    if (ACL.lstUserACL == null) ACL.lstUserACL = new List<RecACL.RecUserAccess>();
                    ACL.lstUserACL.Add(frm.USER_ACCESS);
                    // Sorted by SortByUserID so the list order stays by user ID after each
                    // addition.
                    ACL.lstUserACL.Sort(RecACL.RecUserAccess.SortByUserID);
                    ShowUserList();
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        /// <summary>
        /// Bypass IDs come first, then user-access IDs; an ID present in both lists appears twice,
        /// and both null lists give an empty result.
        /// </summary>
        private List<string> ListOfBypassedAndSelectedUsersToHideFromSelection()
        {
            List<string> lstUsers = new List<string>();
            if (ACL.lstBypassUsers != null)
            {
                lstUsers.AddRange(ACL.lstBypassUsers);
            }
            if (ACL.lstUserACL != null)
            {
                foreach (RecACL.RecUserAccess ua in ACL.lstUserACL)
                {
                    lstUsers.Add(ua.UserID);
                }
            }
            return lstUsers;
        }

        private void btnUserAccessRem_Click(object sender, EventArgs e)
        {
            try 
            {
                if (lvUserAccesss.SelectedItems.Count > 0)
                {
                    int idx = int.Parse(lvUserAccesss.SelectedItems[0].Name);
                    ACL.lstUserACL.RemoveAt(idx);
                    ShowUserList();
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        private void btnPersonaAccessAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // A null second argument opens the dialog for a new rule; the edit handler passes
                // an existing one.
                FrmAddEditPersonaAccess frm = new FrmAddEditPersonaAccess(SESSION, null);
                if (frm.ShowDialog(this) == DialogResult.OK && frm.PERSONA_ACCESS != null)
                {
                    if (ACL.lstPersonaACL == null) ACL.lstPersonaACL = new List<RecACL.RecPersonaAccess>();
                    ACL.lstPersonaACL.Add(frm.PERSONA_ACCESS);
                    ACL.lstPersonaACL.Sort(RecACL.RecPersonaAccess.SortByName);
                    ShowPersonaList();
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        /// <summary>
        /// Double-click reuses the edit path, which does nothing when no row is selected.
        /// </summary>
        private void lvPersonaAccesss_DoubleClick(object sender, EventArgs e)
        {
            btnPersonaAccessEdit_Click(null, null);
        }

        private void btnPersonaAccessEdit_Click(object sender, EventArgs e)
        {
            try 
            {
                if (lvPersonaAccesss.SelectedItems.Count > 0)
                {
                    int idx = int.Parse(lvPersonaAccesss.SelectedItems[0].Name);
                    // The entry is looked up by the stored index, so this relies on the view
                    // having been rebuilt after the last sort or removal.
                    RecACL.RecPersonaAccess pa = ACL.lstPersonaACL[idx];

                    FrmAddEditPersonaAccess frm = new FrmAddEditPersonaAccess(SESSION, pa);
                    // On OK the entry at idx is not replaced; the list is only re-sorted and
                    // redrawn, so changes made to pa's own fields can move its row.
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        ACL.lstPersonaACL.Sort(RecACL.RecPersonaAccess.SortByName);
                        ShowPersonaList();
                    }
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        /// <summary>
        /// Removes the selected rule by its stored index, then rebuilds so the remaining rows are
        /// renumbered from zero.
        /// </summary>
        private void btnPersonaAccessRem_Click(object sender, EventArgs e)
        {
            try 
            {
                if (lvPersonaAccesss.SelectedItems.Count > 0)
                {
                    int idx = int.Parse(lvPersonaAccesss.SelectedItems[0].Name);
                    ACL.lstPersonaACL.RemoveAt(idx);
                    ShowPersonaList();
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }
    }
}
