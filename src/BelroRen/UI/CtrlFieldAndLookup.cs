using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.BusinessObjects.Loans;

namespace BelroRen.UI
{
    /// <summary>
    /// Winform Control that is paired from a button and a textbox  Pressing the button opens a dialog to look up fields
    /// </summary>
    [DefaultEvent("OnChange")]
	public class CtrlFieldAndLookup : UserControl
	{
		private Button btnLookup;
		private TextBox txtField;
		private Timer timerCheckFieldID;

		private Session SESSION = null; // [OPTIONAL--used with LOAN=null]
		private Loan LOAN = null		// [OPTIONAL--used for Reviews...]
			;

		public event EventHandler OnChange = null;

		private IContainer components = null;

        /// <summary>
        /// Sets up the control
        /// </summary>
		public CtrlFieldAndLookup()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Sets the height of the <see cref="TextBox"/> then calls the base
        /// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// The height is forced to the text box height, so the control cannot be stretched
			// vertically.
			height = txtField.Height;
			base.SetBoundsCore(x, y, width, height, specified);
		}

		private void CtrlFieldAndLookup_Load(object sender, EventArgs e)
		{
		}

        public void FixLayout()
        {
            // Pins the button to the right edge and gives the text box the rest, less a 2-pixel
            // gap. Width 178 with a 22-wide button gives button Left 156 and text width 154.
            btnLookup.Left = this.ClientSize.Width - btnLookup.Width;
            txtField.Width = btnLookup.Left - 2;
        }

        /// <summary>
        /// Sets the <see cref="Session"/> and the ID in the <see cref="TextBox"/>, clearing the <see cref="Loan"/>
        /// </summary>
        /// <param name="session">Current <see cref="Session"/></param>
        /// <param name="s">ID to search for</param>
		public void SetFieldID(Session session, string s)
		{
			// The loan is cleared so the lookup dialog uses the session overload and no loan left
			// over from an earlier call is used.
			LOAN = null;
			SESSION = session;
			txtField.Text = s;
		}

        /// <summary>
        /// Sets the <see cref="Loan"/>, its <see cref="Session"/> and the ID in the <see cref="TextBox"/>
        /// </summary>
        /// <param name="loan"><see cref="Loan"/> to pass into the control</param>
        /// <param name="s">ID to search for</param>
		public void SetFieldID(Loan loan, string s)
		{
			LOAN = loan;
			SESSION = loan.Session;
			txtField.Text = s;
		}

        /// <summary>
        /// Sets all the parameters for control
        /// </summary>
        /// <param name="session">Current <see cref="Session"/></param>
        /// <param name="loan"><see cref="Loan"/> to pass into the control</param>
        /// <param name="s">ID to search for</param>
		public void SetFieldID(Session session, Loan loan, string s)
		{
			SESSION = session;
			LOAN = loan;
			txtField.Text = s;
		}

        /// <summary>
        /// Gets the text of the <see cref="TextBox"/>
        /// </summary>
        /// <returns>The text of <see cref="TextBox"/></returns>
        public string GetFieldID()
		{
			return txtField.Text;
		}

        /// <summary>
        /// Returns the <see cref="FieldDescriptor"/> of the given field chosen if it's valid 
        /// </summary>
        /// <returns><see cref="FieldDescriptor"/> or Null</returns>
        public FieldDescriptor GetFieldDescriptor()
		{
			string sValue = txtField.Text.Trim();
			if (BelroRen.Encompass.UtilsE.IsValidFieldID(SESSION, sValue)) {
				FieldDescriptor recFD = SESSION.Loans.FieldDescriptors[sValue];
				return recFD;
			}

			return null;
		}

        /// <summary>
        /// Restarts the Timer, prevents the checking on every char update
        /// </summary>
		private void txtField_TextChanged(object sender, EventArgs e)
		{
			// Turning the timer off and on restarts its interval. The check then runs only after
			// typing pauses for one interval, not on every keystroke.
			timerCheckFieldID.Enabled = false;
			timerCheckFieldID.Enabled = true;
		}

        /// <summary>
        /// Checks the ID from <see cref="timerCheckFieldID"/>
        /// </summary>
        private void timerCheckFieldID_Tick(object sender, EventArgs e)
        {
            // Stopped at once, so each pause in typing gives one check and one OnChange.
            timerCheckFieldID.Enabled = false;
            // Without a session the colour is left unchanged, but OnChange is still raised.
            if (SESSION != null)
            {
                if (BelroRen.Encompass.UtilsE.IsValidFieldID(SESSION, txtField.Text))
                {
                    txtField.ForeColor = SystemColors.WindowText;
                }
                else
                {
                    txtField.ForeColor = Color.Red;
                }
            }

            if (OnChange != null)
            {
                // EventArgs is passed as null, so handlers must not use e.
                OnChange(this, null);
            }
        }

        /// <summary>
        /// Creates <see cref="FrmFieldLookup"/> and sets the Field ID to the <see cref="TextBox"/> if <see cref="FrmFieldLookup.SELECTED_FIELD_ID"/> is set
        /// </summary>
		private void btnLookup_Click(object sender, EventArgs e)
		{
			using (new WaitCursor(this.Parent, btnLookup)) {
				FrmFieldLookup frm = null;
				// A loan, when set, takes precedence over the session for the lookup.
				if (LOAN != null) {
					frm = new FrmFieldLookup(LOAN, txtField.Text);
				} else {
					frm = new FrmFieldLookup(SESSION, txtField.Text);
				}

				frm.bIncludeMultiInstance = true;
				frm.ShowDialog(this);

				// The text is kept unless the dialog set a selection. Setting it restarts the
				// timer, so the colour check and OnChange follow.
				if (frm.SELECTED_FIELD_ID != null) {
					txtField.Text = frm.SELECTED_FIELD_ID;
				}
				frm.Dispose();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CtrlFieldAndLookup));
			this.btnLookup = new Button();
			this.txtField = new TextBox();
			this.timerCheckFieldID = new Timer(this.components);
			this.SuspendLayout();
			// 
			// btnLookup
			// 
			this.btnLookup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnLookup.FlatAppearance.BorderSize = 0;
			this.btnLookup.FlatStyle = FlatStyle.Flat;
			this.btnLookup.Image = (Image) resources.GetObject("btnLookup.Image");
			this.btnLookup.Location = new Point(156, 0);
			this.btnLookup.Margin = new Padding(0);
			this.btnLookup.Name = "btnLookup";
			this.btnLookup.Padding = new Padding(0, 0, 1, 1);
			this.btnLookup.Size = new Size(22, 22);
			this.btnLookup.TabIndex = 1;
			this.btnLookup.UseVisualStyleBackColor = true;
			this.btnLookup.Click += new EventHandler(this.btnLookup_Click);
			// 
			// txtField
			// 
			this.txtField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtField.Location = new Point(0, 0);
			this.txtField.Name = "txtField";
			this.txtField.Size = new Size(153, 22);
			this.txtField.TabIndex = 0;
			this.txtField.TextChanged += new EventHandler(this.txtField_TextChanged);
			// 
			// timerCheckFieldID
			// 
			this.timerCheckFieldID.Tick += new EventHandler(this.timerCheckFieldID_Tick);
			// 
			// CtrlFieldAndLookup
			// 
			this.AutoScaleDimensions = new SizeF(7F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnLookup);
			this.Controls.Add(this.txtField);
			this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.Name = "CtrlFieldAndLookup";
			this.Size = new Size(178, 39);
			this.Load += new EventHandler(this.CtrlFieldAndLookup_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
