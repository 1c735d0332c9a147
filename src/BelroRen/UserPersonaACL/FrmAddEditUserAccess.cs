using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EllieMae.Encompass.Client;

namespace BelroRen.UserPersonaACL
{
    public partial class FrmAddEditUserAccess : Form
    {
        private Session              SESSION         = null;
        private List<string>         lstHideUserIDs  = null;
        public  RecACL.RecUserAccess USER_ACCESS     = null;

        /// <summary>
        /// A null record adds a new one. Otherwise OK sets the chosen user ID on the given record.
        /// </summary>
        public FrmAddEditUserAccess(Session session, RecACL.RecUserAccess ua, List<string> lstHideUserIDs)
        {
            SESSION = session;
            USER_ACCESS = ua;
            this.lstHideUserIDs = lstHideUserIDs;

            InitializeComponent();
        }

        private void FrmAddEditUserAccess_Load(object sender, EventArgs e)
        {
            try
            {
                string sSelectUserID = null;
                if (USER_ACCESS != null)
                {
                    this.Text = "Edit User";
                    sSelectUserID = USER_ACCESS.UserID;
                }
                ctrlSelectUser.INIT(SESSION, lstHideUserIDs, sSelectUserID);
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        private void ctrlSelectUser_OnDoubleClick(object sender, EventArgs e)
        {
            btnOK_Click(null, null);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string sUserID = ctrlSelectUser.GetSelectedUserID();
                if (sUserID != null)
                {
                    if (USER_ACCESS == null) USER_ACCESS = new RecACL.RecUserAccess();
                    USER_ACCESS.UserID = sUserID;
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }
    }
}
