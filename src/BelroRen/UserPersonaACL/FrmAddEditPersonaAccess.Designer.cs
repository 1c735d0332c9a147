namespace BelroRen.UserPersonaACL
{
    partial class FrmAddEditPersonaAccess
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tblPersonas = new System.Windows.Forms.TableLayoutPanel();
            this.ctrlForPersonas = new BelroRen.PersonaList1.CtrlPersonaList();
            this.ctrlWithoutPersonas = new BelroRen.PersonaList1.CtrlPersonaList();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tblPersonas.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblPersonas
            // 
            this.tblPersonas.ColumnCount = 2;
            this.tblPersonas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPersonas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblPersonas.Controls.Add(this.ctrlForPersonas, 0, 0);
            this.tblPersonas.Controls.Add(this.ctrlWithoutPersonas, 1, 0);
            this.tblPersonas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPersonas.Location = new System.Drawing.Point(8, 8);
            this.tblPersonas.Name = "tblPersonas";
            this.tblPersonas.RowCount = 1;
            this.tblPersonas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPersonas.Size = new System.Drawing.Size(532, 300);
            this.tblPersonas.TabIndex = 0;
            // 
            // ctrlForPersonas
            // 
            this.ctrlForPersonas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlForPersonas.Header = "For users with any of these personas:";
            this.ctrlForPersonas.Location = new System.Drawing.Point(3, 3);
            this.ctrlForPersonas.Name = "ctrlForPersonas";
            this.ctrlForPersonas.Size = new System.Drawing.Size(260, 294);
            this.ctrlForPersonas.TabIndex = 0;
            // 
            // ctrlWithoutPersonas
            // 
            this.ctrlWithoutPersonas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlWithoutPersonas.Header = "But without any of these personas:";
            this.ctrlWithoutPersonas.Location = new System.Drawing.Point(269, 3);
            this.ctrlWithoutPersonas.Name = "ctrlWithoutPersonas";
            this.ctrlWithoutPersonas.Size = new System.Drawing.Size(260, 294);
            this.ctrlWithoutPersonas.TabIndex = 1;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(8, 308);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(532, 35);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(334, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 27);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(434, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 27);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmAddEditPersonaAccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(548, 343);
            this.Controls.Add(this.tblPersonas);
            this.Controls.Add(this.pnlButtons);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAddEditPersonaAccess";
            this.Padding = new System.Windows.Forms.Padding(8, 8, 8, 0);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Persona Rule";
            this.Load += new System.EventHandler(this.FrmAddEditPersonaAccess_Load);
            this.tblPersonas.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblPersonas;
        private BelroRen.PersonaList1.CtrlPersonaList ctrlForPersonas;
        private BelroRen.PersonaList1.CtrlPersonaList ctrlWithoutPersonas;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
