using System.Collections.Generic;
using System.Windows.Forms;
using EllieMae.Encompass.Client;

namespace BelroRen.UserPersonaACL
{
    /// <summary>
    /// The bypass user picker, preselecting the edited user. A null record adds a new one;
    /// otherwise OK sets the chosen user ID on the given record.
    /// </summary>
    public class FrmAddEditUserAccess : FrmAddBypassUser
    {
        public RecACL.RecUserAccess USER_ACCESS = null;

        public FrmAddEditUserAccess(Session session, RecACL.RecUserAccess ua, List<string> lstHideUserIDs)
            : base(session, lstHideUserIDs)
        {
            USER_ACCESS = ua;
            this.Name = "FrmAddEditUserAccess";
            this.Text = (ua == null) ? "Add User" : "Edit User";
            if (ua != null) sSelectUserID = ua.UserID;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (USER_ACCESS == null) USER_ACCESS = new RecACL.RecUserAccess();
                USER_ACCESS.UserID = SELECTED_USERID;
            }
            base.OnFormClosed(e);
        }
    }
}
