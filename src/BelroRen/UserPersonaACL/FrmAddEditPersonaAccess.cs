/*
 * A dialog that adds or edits one persona rule. Load copies the record's two persona lists into
 * local lists and hands them to the two CtrlPersonaList controls. OK stores the local lists in the
 * record, creating one when none was given, and closes with DialogResult.OK. The caller reads
 * PERSONA_ACCESS after OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EllieMae.Encompass.Client;

namespace BelroRen.UserPersonaACL
{
    public partial class FrmAddEditPersonaAccess : Form
    {
        private Session                 SESSION             = null;
        /// <summary>
        /// Null until OK when adding. After OK it holds the new or edited record.
        /// </summary>
        public  RecACL.RecPersonaAccess PERSONA_ACCESS      = null;

        // The persona lists edit these copies, so Cancel leaves the given record unchanged.
        private List<string>            lstForPersonas      = new List<string>();
        private List<string>            lstWithoutPersonas  = new List<string>();

        /// <summary>
        /// A null record adds a new one. Otherwise OK writes the checked personas into the given
        /// record itself.
        /// </summary>
        public FrmAddEditPersonaAccess(Session session, RecACL.RecPersonaAccess pa)
        {
            SESSION = session;
            PERSONA_ACCESS = pa;

            InitializeComponent();
        }

        private void FrmAddEditPersonaAccess_Load(object sender, EventArgs e)
        {
            try
            {
                if (PERSONA_ACCESS != null)
                {
                    this.Text = "Edit Persona Rule";
                    // Missing lists in the record leave the copy empty, so the controls start with
                    // nothing checked.
                    if (PERSONA_ACCESS.lstForPersonas != null) lstForPersonas.AddRange(PERSONA_ACCESS.lstForPersonas);
                    if (PERSONA_ACCESS.lstWithoutPersonas != null) lstWithoutPersonas.AddRange(PERSONA_ACCESS.lstWithoutPersonas);
                }
                ctrlForPersonas.SetData(SESSION, lstForPersonas);
                ctrlWithoutPersonas.SetData(SESSION, lstWithoutPersonas);
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A new record is made only on OK, so Cancel while adding leaves this null.
                if (PERSONA_ACCESS == null) PERSONA_ACCESS = new RecACL.RecPersonaAccess();
                // The record takes these list objects themselves rather than copies, so it shares
                // them with the controls.
                PERSONA_ACCESS.lstForPersonas = lstForPersonas;
                PERSONA_ACCESS.lstWithoutPersonas = lstWithoutPersonas;
                // Ends the modal dialog, which is when the caller can read the record.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) { Utils.MsgBox_ErrorOK("Error: " + ex.Message); }
        }
    }
}
