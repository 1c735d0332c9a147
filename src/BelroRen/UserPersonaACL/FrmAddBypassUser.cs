/*
 * A dialog that picks one user through CtrlSelectUser, hiding the given IDs. The picker is filled
 * on Load, with sSelectUserID as the preselection. OK or a double click copies the selection into
 * SELECTED_USERID and ends the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EllieMae.Encompass.Client;

namespace BelroRen.UserPersonaACL
{
    public partial class FrmAddBypassUser : Form
    {
        private Session      SESSION          = null;
        private List<string> lstHideUserIDs   = null;
        public  string       SELECTED_USERID  = null;
        /// <summary>
        /// Protected so a derived form can set a preselection in its constructor; it is read only
        /// at Load.
        /// </summary>
        protected string     sSelectUserID    = null;

        public FrmAddBypassUser(Session session, List<string> lstHideUserIDs)
        {
            SESSION = session;
            this.lstHideUserIDs = lstHideUserIDs;

            InitializeComponent();
        }

        private void FrmAddBypassUser_Load(object sender, EventArgs e)
        {
            try
            {
                // Filled at Load rather than in the constructor, so values set after construction
                // still reach the picker.
                ctrlSelectUser.INIT(SESSION, lstHideUserIDs, sSelectUserID);
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        private void ctrlSelectUser_OnDoubleClick(object sender, EventArgs e)
        {
            // A double click takes the same path as OK, including the check for no selection.
            btnOK_Click(null, null);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With no user selected, OK does nothing and the dialog stays open.
                string sUserID = ctrlSelectUser.GetSelectedUserID();
                if (sUserID != null)
                {
                    SELECTED_USERID = sUserID;
                    // Setting DialogResult closes a modal dialog; the caller reads SELECTED_USERID
                    // afterwards.
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }
    }
}
