namespace DalraLor
{
    partial class FrmBatchErrorReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBatchErrorReport));
            this.lvLoans = new System.Windows.Forms.ListView();
            this.colLoanFolder = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colLoanNumber = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colLastName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colExportTime = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colError = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOpenLoan = new System.Windows.Forms.Button();
            this.colFundedDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.SuspendLayout();
            // 
            // lvLoans
            // 
            this.lvLoans.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLoans.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLoanFolder,
            this.colLoanNumber,
            this.colLastName,
            this.colFundedDate,
            this.colExportTime,
            this.colError});
            this.lvLoans.FullRowSelect = true;
            this.lvLoans.GridLines = true;
            this.lvLoans.HideSelection = false;
            this.lvLoans.Location = new System.Drawing.Point(7, 6);
            this.lvLoans.Name = "lvLoans";
            this.lvLoans.Size = new System.Drawing.Size(852, 319);
            this.lvLoans.TabIndex = 0;
            this.lvLoans.UseCompatibleStateImageBehavior = false;
            this.lvLoans.View = System.Windows.Forms.View.Details;
            this.lvLoans.SelectedIndexChanged += new System.EventHandler(this.lvLoans_SelectedIndexChanged);
            this.lvLoans.Resize += new System.EventHandler(this.lvLoans_Resize);
            // 
            // colLoanFolder
            // 
            this.colLoanFolder.Text = "Loan Folder";
            this.colLoanFolder.Width = 120;
            // 
            // colLoanNumber
            // 
            this.colLoanNumber.Text = "Loan Number";
            this.colLoanNumber.Width = 120;
            // 
            // colLastName
            // 
            this.colLastName.Text = "Last Name";
            this.colLastName.Width = 120;
            // 
            // colExportTime
            // 
            this.colExportTime.Text = "Export Date";
            this.colExportTime.Width = 110;
            // 
            // colError
            // 
            this.colError.Text = "Error";
            this.colError.Width = 240;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(749, 332);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 28);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOpenLoan
            // 
            this.btnOpenLoan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenLoan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOpenLoan.Enabled = false;
            this.btnOpenLoan.Location = new System.Drawing.Point(560, 332);
            this.btnOpenLoan.Name = "btnOpenLoan";
            this.btnOpenLoan.Size = new System.Drawing.Size(183, 28);
            this.btnOpenLoan.TabIndex = 1;
            this.btnOpenLoan.Text = "Open Selected Loan";
            this.btnOpenLoan.UseVisualStyleBackColor = true;
            this.btnOpenLoan.Click += new System.EventHandler(this.btnOpenLoan_Click);
            // 
            // colFundedDate
            // 
            this.colFundedDate.Text = "Funded Date";
            this.colFundedDate.Width = 110;
            // 
            // FrmBatchErrorReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(865, 365);
            this.Controls.Add(this.btnOpenLoan);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lvLoans);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmBatchErrorReport";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DortaDor - Batch Error Report";
            this.Load += new System.EventHandler(this.FrmBatchErrorReport_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lvLoans;
        private System.Windows.Forms.ColumnHeader colLoanFolder;
        private System.Windows.Forms.ColumnHeader colLoanNumber;
        private System.Windows.Forms.ColumnHeader colLastName;
        private System.Windows.Forms.ColumnHeader colExportTime;
        private System.Windows.Forms.ColumnHeader colError;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOpenLoan;
        private System.Windows.Forms.ColumnHeader colFundedDate;
    }
}
