namespace BelroRen.UserPersonaACL
{
    partial class CtrlUsersAndPersonas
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlUsersAndPersonas));
            this.splitMain1 = new System.Windows.Forms.SplitContainer();
            this.btnBypassAdd = new System.Windows.Forms.Button();
            this.btnBypassRem = new System.Windows.Forms.Button();
            this.lvBypass = new System.Windows.Forms.ListView();
            this.colBypass_UserID = new System.Windows.Forms.ColumnHeader();
            this.colBypass_UserName = new System.Windows.Forms.ColumnHeader();
            this.colBypass_Personas = new System.Windows.Forms.ColumnHeader();
            this.lblBypass = new System.Windows.Forms.Label();
            this.splitMain2 = new System.Windows.Forms.SplitContainer();
            this.btnUserAccessAdd = new System.Windows.Forms.Button();
            this.btnUserAccessRem = new System.Windows.Forms.Button();
            this.lvUserAccesss = new System.Windows.Forms.ListView();
            this.colUser_UserID = new System.Windows.Forms.ColumnHeader();
            this.colUser_UserName = new System.Windows.Forms.ColumnHeader();
            this.colUser_Personas = new System.Windows.Forms.ColumnHeader();
            this.lblUsers = new System.Windows.Forms.Label();
            this.btnPersonaAccessAdd = new System.Windows.Forms.Button();
            this.btnPersonaAccessEdit = new System.Windows.Forms.Button();
            this.btnPersonaAccessRem = new System.Windows.Forms.Button();
            this.lvPersonaAccesss = new System.Windows.Forms.ListView();
            this.colPersonas_Yes = new System.Windows.Forms.ColumnHeader();
            this.colPersonas_No = new System.Windows.Forms.ColumnHeader();
            this.lblPersonas = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain1)).BeginInit();
            this.splitMain1.Panel1.SuspendLayout();
            this.splitMain1.Panel2.SuspendLayout();
            this.splitMain1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain2)).BeginInit();
            this.splitMain2.Panel1.SuspendLayout();
            this.splitMain2.Panel2.SuspendLayout();
            this.splitMain2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitMain1
            // 
            this.splitMain1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain1.Location = new System.Drawing.Point(0, 0);
            this.splitMain1.Name = "splitMain1";
            this.splitMain1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitMain1.Panel1.Controls.Add(this.btnBypassAdd);
            this.splitMain1.Panel1.Controls.Add(this.btnBypassRem);
            this.splitMain1.Panel1.Controls.Add(this.lvBypass);
            this.splitMain1.Panel1.Controls.Add(this.lblBypass);
            this.splitMain1.Panel2.Controls.Add(this.splitMain2);
            this.splitMain1.Size = new System.Drawing.Size(680, 475);
            this.splitMain1.SplitterDistance = 120;
            this.splitMain1.TabIndex = 2;
            // 
            // btnBypassAdd
            // 
            this.btnBypassAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBypassAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBypassAdd.FlatAppearance.BorderSize = 0;
            this.btnBypassAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBypassAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnBypassAdd.Image")));
            this.btnBypassAdd.Location = new System.Drawing.Point(619, 1);
            this.btnBypassAdd.Name = "btnBypassAdd";
            this.btnBypassAdd.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnBypassAdd.Size = new System.Drawing.Size(28, 28);
            this.btnBypassAdd.TabIndex = 2;
            this.btnBypassAdd.TabStop = false;
            this.btnBypassAdd.UseVisualStyleBackColor = true;
            this.btnBypassAdd.Click += new System.EventHandler(this.btnBypassAdd_Click);
            // 
            // btnBypassRem
            // 
            this.btnBypassRem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBypassRem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBypassRem.FlatAppearance.BorderSize = 0;
            this.btnBypassRem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBypassRem.Image = ((System.Drawing.Image)(resources.GetObject("btnBypassRem.Image")));
            this.btnBypassRem.Location = new System.Drawing.Point(650, 1);
            this.btnBypassRem.Name = "btnBypassRem";
            this.btnBypassRem.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnBypassRem.Size = new System.Drawing.Size(28, 28);
            this.btnBypassRem.TabIndex = 3;
            this.btnBypassRem.TabStop = false;
            this.btnBypassRem.UseVisualStyleBackColor = true;
            this.btnBypassRem.Click += new System.EventHandler(this.btnBypassRem_Click);
            // 
            // lvBypass
            // 
            this.lvBypass.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBypass.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBypass_UserID,
            this.colBypass_UserName,
            this.colBypass_Personas});
            this.lvBypass.FullRowSelect = true;
            this.lvBypass.GridLines = true;
            this.lvBypass.HideSelection = false;
            this.lvBypass.Location = new System.Drawing.Point(1, 30);
            this.lvBypass.MultiSelect = false;
            this.lvBypass.Name = "lvBypass";
            this.lvBypass.Size = new System.Drawing.Size(677, 90);
            this.lvBypass.TabIndex = 1;
            this.lvBypass.UseCompatibleStateImageBehavior = false;
            this.lvBypass.View = System.Windows.Forms.View.Details;
            this.lvBypass.SelectedIndexChanged += new System.EventHandler(this.lvBypass_SelectedIndexChanged);
            this.lvBypass.Resize += new System.EventHandler(this.lvBypass_Resize);
            // 
            // colBypass_UserID
            // 
            this.colBypass_UserID.Text = "UserID";
            this.colBypass_UserID.Width = 120;
            // 
            // colBypass_UserName
            // 
            this.colBypass_UserName.Text = "User Name";
            this.colBypass_UserName.Width = 200;
            // 
            // colBypass_Personas
            // 
            this.colBypass_Personas.Text = "Personas";
            this.colBypass_Personas.Width = 200;
            // 
            // lblBypass
            // 
            this.lblBypass.AutoSize = true;
            this.lblBypass.Location = new System.Drawing.Point(1, 7);
            this.lblBypass.Name = "lblBypass";
            this.lblBypass.Size = new System.Drawing.Size(174, 14);
            this.lblBypass.TabIndex = 0;
            this.lblBypass.Text = "Bypass these users.  DYNAMIC";
            // 
            // splitMain2
            // 
            this.splitMain2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain2.Location = new System.Drawing.Point(0, 0);
            this.splitMain2.Name = "splitMain2";
            this.splitMain2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitMain2.Panel1.Controls.Add(this.btnUserAccessAdd);
            this.splitMain2.Panel1.Controls.Add(this.btnUserAccessRem);
            this.splitMain2.Panel1.Controls.Add(this.lvUserAccesss);
            this.splitMain2.Panel1.Controls.Add(this.lblUsers);
            this.splitMain2.Panel2.Controls.Add(this.btnPersonaAccessAdd);
            this.splitMain2.Panel2.Controls.Add(this.btnPersonaAccessEdit);
            this.splitMain2.Panel2.Controls.Add(this.btnPersonaAccessRem);
            this.splitMain2.Panel2.Controls.Add(this.lvPersonaAccesss);
            this.splitMain2.Panel2.Controls.Add(this.lblPersonas);
            this.splitMain2.Size = new System.Drawing.Size(680, 351);
            this.splitMain2.SplitterDistance = 158;
            this.splitMain2.TabIndex = 0;
            // 
            // btnUserAccessAdd
            // 
            this.btnUserAccessAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUserAccessAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUserAccessAdd.FlatAppearance.BorderSize = 0;
            this.btnUserAccessAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUserAccessAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnUserAccessAdd.Image")));
            this.btnUserAccessAdd.Location = new System.Drawing.Point(619, 3);
            this.btnUserAccessAdd.Name = "btnUserAccessAdd";
            this.btnUserAccessAdd.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnUserAccessAdd.Size = new System.Drawing.Size(28, 28);
            this.btnUserAccessAdd.TabIndex = 2;
            this.btnUserAccessAdd.TabStop = false;
            this.btnUserAccessAdd.UseVisualStyleBackColor = true;
            this.btnUserAccessAdd.Click += new System.EventHandler(this.btnUserAccessAdd_Click);
            // 
            // btnUserAccessRem
            // 
            this.btnUserAccessRem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUserAccessRem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUserAccessRem.FlatAppearance.BorderSize = 0;
            this.btnUserAccessRem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUserAccessRem.Image = ((System.Drawing.Image)(resources.GetObject("btnUserAccessRem.Image")));
            this.btnUserAccessRem.Location = new System.Drawing.Point(650, 3);
            this.btnUserAccessRem.Name = "btnUserAccessRem";
            this.btnUserAccessRem.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnUserAccessRem.Size = new System.Drawing.Size(28, 28);
            this.btnUserAccessRem.TabIndex = 4;
            this.btnUserAccessRem.TabStop = false;
            this.btnUserAccessRem.UseVisualStyleBackColor = true;
            this.btnUserAccessRem.Click += new System.EventHandler(this.btnUserAccessRem_Click);
            // 
            // lvUserAccesss
            // 
            this.lvUserAccesss.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvUserAccesss.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUser_UserID,
            this.colUser_UserName,
            this.colUser_Personas});
            this.lvUserAccesss.FullRowSelect = true;
            this.lvUserAccesss.GridLines = true;
            this.lvUserAccesss.HideSelection = false;
            this.lvUserAccesss.Location = new System.Drawing.Point(1, 32);
            this.lvUserAccesss.MultiSelect = false;
            this.lvUserAccesss.Name = "lvUserAccesss";
            this.lvUserAccesss.Size = new System.Drawing.Size(677, 124);
            this.lvUserAccesss.TabIndex = 1;
            this.lvUserAccesss.UseCompatibleStateImageBehavior = false;
            this.lvUserAccesss.View = System.Windows.Forms.View.Details;
            this.lvUserAccesss.SelectedIndexChanged += new System.EventHandler(this.lvUserAccesss_SelectedIndexChanged);
            this.lvUserAccesss.Resize += new System.EventHandler(this.lvUserAccesss_Resize);
            // 
            // colUser_UserID
            // 
            this.colUser_UserID.Text = "UserID";
            this.colUser_UserID.Width = 120;
            // 
            // colUser_UserName
            // 
            this.colUser_UserName.Text = "User Name";
            this.colUser_UserName.Width = 200;
            // 
            // colUser_Personas
            // 
            this.colUser_Personas.Text = "Personas";
            this.colUser_Personas.Width = 200;
            // 
            // lblUsers
            // 
            this.lblUsers.AutoSize = true;
            this.lblUsers.Location = new System.Drawing.Point(1, 9);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Size = new System.Drawing.Size(260, 14);
            this.lblUsers.TabIndex = 0;
            this.lblUsers.Text = "DYNAMIC Users.  Ignore Persona Rules Below:";
            // 
            // btnPersonaAccessAdd
            // 
            this.btnPersonaAccessAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPersonaAccessAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPersonaAccessAdd.FlatAppearance.BorderSize = 0;
            this.btnPersonaAccessAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPersonaAccessAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnPersonaAccessAdd.Image")));
            this.btnPersonaAccessAdd.Location = new System.Drawing.Point(588, 3);
            this.btnPersonaAccessAdd.Name = "btnPersonaAccessAdd";
            this.btnPersonaAccessAdd.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnPersonaAccessAdd.Size = new System.Drawing.Size(28, 28);
            this.btnPersonaAccessAdd.TabIndex = 2;
            this.btnPersonaAccessAdd.TabStop = false;
            this.btnPersonaAccessAdd.UseVisualStyleBackColor = true;
            this.btnPersonaAccessAdd.Click += new System.EventHandler(this.btnPersonaAccessAdd_Click);
            // 
            // btnPersonaAccessEdit
            // 
            this.btnPersonaAccessEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPersonaAccessEdit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPersonaAccessEdit.FlatAppearance.BorderSize = 0;
            this.btnPersonaAccessEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPersonaAccessEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnPersonaAccessEdit.Image")));
            this.btnPersonaAccessEdit.Location = new System.Drawing.Point(619, 3);
            this.btnPersonaAccessEdit.Name = "btnPersonaAccessEdit";
            this.btnPersonaAccessEdit.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnPersonaAccessEdit.Size = new System.Drawing.Size(28, 28);
            this.btnPersonaAccessEdit.TabIndex = 3;
            this.btnPersonaAccessEdit.TabStop = false;
            this.btnPersonaAccessEdit.UseVisualStyleBackColor = true;
            this.btnPersonaAccessEdit.Click += new System.EventHandler(this.btnPersonaAccessEdit_Click);
            // 
            // btnPersonaAccessRem
            // 
            this.btnPersonaAccessRem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPersonaAccessRem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPersonaAccessRem.FlatAppearance.BorderSize = 0;
            this.btnPersonaAccessRem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPersonaAccessRem.Image = ((System.Drawing.Image)(resources.GetObject("btnPersonaAccessRem.Image")));
            this.btnPersonaAccessRem.Location = new System.Drawing.Point(650, 3);
            this.btnPersonaAccessRem.Name = "btnPersonaAccessRem";
            this.btnPersonaAccessRem.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnPersonaAccessRem.Size = new System.Drawing.Size(28, 28);
            this.btnPersonaAccessRem.TabIndex = 4;
            this.btnPersonaAccessRem.TabStop = false;
            this.btnPersonaAccessRem.UseVisualStyleBackColor = true;
            this.btnPersonaAccessRem.Click += new System.EventHandler(this.btnPersonaAccessRem_Click);
            // 
            // lvPersonaAccesss
            // 
            this.lvPersonaAccesss.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPersonaAccesss.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPersonas_Yes,
            this.colPersonas_No});
            this.lvPersonaAccesss.FullRowSelect = true;
            this.lvPersonaAccesss.GridLines = true;
            this.lvPersonaAccesss.HideSelection = false;
            this.lvPersonaAccesss.Location = new System.Drawing.Point(1, 32);
            this.lvPersonaAccesss.MultiSelect = false;
            this.lvPersonaAccesss.Name = "lvPersonaAccesss";
            this.lvPersonaAccesss.Size = new System.Drawing.Size(677, 155);
            this.lvPersonaAccesss.TabIndex = 1;
            this.lvPersonaAccesss.UseCompatibleStateImageBehavior = false;
            this.lvPersonaAccesss.View = System.Windows.Forms.View.Details;
            this.lvPersonaAccesss.SelectedIndexChanged += new System.EventHandler(this.lvPersonaAccesss_SelectedIndexChanged);
            this.lvPersonaAccesss.DoubleClick += new System.EventHandler(this.lvPersonaAccesss_DoubleClick);
            this.lvPersonaAccesss.Resize += new System.EventHandler(this.lvPersonaAccesss_Resize);
            // 
            // colPersonas_Yes
            // 
            this.colPersonas_Yes.Text = "For Users with Personas";
            this.colPersonas_Yes.Width = 260;
            // 
            // colPersonas_No
            // 
            this.colPersonas_No.Text = "Without Persona";
            this.colPersonas_No.Width = 260;
            // 
            // lblPersonas
            // 
            this.lblPersonas.AutoSize = true;
            this.lblPersonas.Location = new System.Drawing.Point(1, 9);
            this.lblPersonas.Name = "lblPersonas";
            this.lblPersonas.Size = new System.Drawing.Size(254, 14);
            this.lblPersonas.TabIndex = 0;
            this.lblPersonas.Text = "DYNAMIC Personas.  After User Rules Above:";
            // 
            // CtrlUsersAndPersonas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitMain1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CtrlUsersAndPersonas";
            this.Size = new System.Drawing.Size(680, 475);
            this.splitMain1.Panel1.ResumeLayout(false);
            this.splitMain1.Panel1.PerformLayout();
            this.splitMain1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain1)).EndInit();
            this.splitMain1.ResumeLayout(false);
            this.splitMain2.Panel1.ResumeLayout(false);
            this.splitMain2.Panel1.PerformLayout();
            this.splitMain2.Panel2.ResumeLayout(false);
            this.splitMain2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain2)).EndInit();
            this.splitMain2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitMain1;
        private System.Windows.Forms.Button btnBypassAdd;
        private System.Windows.Forms.Button btnBypassRem;
        private System.Windows.Forms.ListView lvBypass;
        private System.Windows.Forms.ColumnHeader colBypass_UserID;
        private System.Windows.Forms.ColumnHeader colBypass_UserName;
        private System.Windows.Forms.ColumnHeader colBypass_Personas;
        private System.Windows.Forms.Label lblBypass;
        private System.Windows.Forms.SplitContainer splitMain2;
        private System.Windows.Forms.Button btnUserAccessAdd;
        private System.Windows.Forms.Button btnUserAccessRem;
        private System.Windows.Forms.ListView lvUserAccesss;
        private System.Windows.Forms.ColumnHeader colUser_UserID;
        private System.Windows.Forms.ColumnHeader colUser_UserName;
        private System.Windows.Forms.ColumnHeader colUser_Personas;
        private System.Windows.Forms.Label lblUsers;
        private System.Windows.Forms.Button btnPersonaAccessAdd;
        private System.Windows.Forms.Button btnPersonaAccessEdit;
        private System.Windows.Forms.Button btnPersonaAccessRem;
        private System.Windows.Forms.ListView lvPersonaAccesss;
        private System.Windows.Forms.ColumnHeader colPersonas_Yes;
        private System.Windows.Forms.ColumnHeader colPersonas_No;
        private System.Windows.Forms.Label lblPersonas;
    }
}
