namespace DalraLor
{
    partial class FrmExportThisLoan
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
            this.lblProgress = new System.Windows.Forms.Label();
            this.tabData = new System.Windows.Forms.TabControl();
            this.tabFields = new System.Windows.Forms.TabPage();
            this.lvFields = new System.Windows.Forms.ListView();
            this.colExportFieldID = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colValue = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabFiles = new System.Windows.Forms.TabPage();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.colExportName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colRequired = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colDocName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colDocFile = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colSizeMb = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabMissing = new System.Windows.Forms.TabPage();
            this.lvMissing = new System.Windows.Forms.ListView();
            this.colMissingDoc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tabJson = new System.Windows.Forms.TabPage();
            this.txtJson = new System.Windows.Forms.TextBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabData.SuspendLayout();
            this.tabFields.SuspendLayout();
            this.tabFiles.SuspendLayout();
            this.tabMissing.SuspendLayout();
            this.tabJson.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.Location = new System.Drawing.Point(7, 6);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(852, 20);
            this.lblProgress.TabIndex = 0;
            this.lblProgress.Text = "Reading loan";
            // 
            // tabData
            // 
            this.tabData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabData.Controls.Add(this.tabFields);
            this.tabData.Controls.Add(this.tabFiles);
            this.tabData.Controls.Add(this.tabMissing);
            this.tabData.Controls.Add(this.tabJson);
            this.tabData.Location = new System.Drawing.Point(7, 29);
            this.tabData.Name = "tabData";
            this.tabData.SelectedIndex = 0;
            this.tabData.Size = new System.Drawing.Size(852, 396);
            this.tabData.TabIndex = 1;
            // 
            // tabFields
            // 
            this.tabFields.Controls.Add(this.lvFields);
            this.tabFields.Name = "tabFields";
            this.tabFields.Padding = new System.Windows.Forms.Padding(3);
            this.tabFields.TabIndex = 0;
            this.tabFields.Text = "Fields";
            this.tabFields.UseVisualStyleBackColor = true;
            // 
            // lvFields
            // 
            this.lvFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colExportFieldID,
            this.colValue});
            this.lvFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFields.FullRowSelect = true;
            this.lvFields.GridLines = true;
            this.lvFields.HideSelection = false;
            this.lvFields.Name = "lvFields";
            this.lvFields.TabIndex = 0;
            this.lvFields.UseCompatibleStateImageBehavior = false;
            this.lvFields.View = System.Windows.Forms.View.Details;
            this.lvFields.Resize += new System.EventHandler(this.lv_Resize);
            // 
            // colExportFieldID
            // 
            this.colExportFieldID.Text = "Export Field ID";
            this.colExportFieldID.Width = 240;
            // 
            // colValue
            // 
            this.colValue.Text = "Value";
            this.colValue.Width = 400;
            // 
            // tabFiles
            // 
            this.tabFiles.Controls.Add(this.lvFiles);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tabFiles.TabIndex = 1;
            this.tabFiles.Text = "Files";
            this.tabFiles.UseVisualStyleBackColor = true;
            // 
            // lvFiles
            // 
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colExportName,
            this.colRequired,
            this.colDocName,
            this.colDocFile,
            this.colSizeMb});
            this.lvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.GridLines = true;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.TabIndex = 0;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            this.lvFiles.Resize += new System.EventHandler(this.lv_Resize);
            // 
            // colExportName
            // 
            this.colExportName.Text = "Export Name";
            this.colExportName.Width = 200;
            // 
            // colRequired
            // 
            this.colRequired.Text = "Required";
            this.colRequired.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colRequired.Width = 70;
            // 
            // colDocName
            // 
            this.colDocName.Text = "eFolder Document";
            this.colDocName.Width = 200;
            // 
            // colDocFile
            // 
            this.colDocFile.Text = "File";
            this.colDocFile.Width = 200;
            // 
            // colSizeMb
            // 
            this.colSizeMb.Text = "Size MB";
            this.colSizeMb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colSizeMb.Width = 80;
            // 
            // tabMissing
            // 
            this.tabMissing.Controls.Add(this.lvMissing);
            this.tabMissing.Name = "tabMissing";
            this.tabMissing.Padding = new System.Windows.Forms.Padding(3);
            this.tabMissing.TabIndex = 2;
            this.tabMissing.Text = "Missing Required Documents";
            this.tabMissing.UseVisualStyleBackColor = true;
            // 
            // lvMissing
            // 
            this.lvMissing.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMissingDoc});
            this.lvMissing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMissing.FullRowSelect = true;
            this.lvMissing.GridLines = true;
            this.lvMissing.HideSelection = false;
            this.lvMissing.Name = "lvMissing";
            this.lvMissing.TabIndex = 0;
            this.lvMissing.UseCompatibleStateImageBehavior = false;
            this.lvMissing.View = System.Windows.Forms.View.Details;
            this.lvMissing.Resize += new System.EventHandler(this.lv_Resize);
            // 
            // colMissingDoc
            // 
            this.colMissingDoc.Text = "Document";
            this.colMissingDoc.Width = 400;
            // 
            // tabJson
            // 
            this.tabJson.Controls.Add(this.txtJson);
            this.tabJson.Name = "tabJson";
            this.tabJson.Padding = new System.Windows.Forms.Padding(3);
            this.tabJson.TabIndex = 3;
            this.tabJson.Text = "Data To Send";
            this.tabJson.UseVisualStyleBackColor = true;
            // 
            // txtJson
            // 
            this.txtJson.BackColor = System.Drawing.SystemColors.Window;
            this.txtJson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtJson.MaxLength = 1000000;
            this.txtJson.Multiline = true;
            this.txtJson.Name = "txtJson";
            this.txtJson.ReadOnly = true;
            this.txtJson.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtJson.TabIndex = 0;
            this.txtJson.WordWrap = false;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Enabled = false;
            this.btnExport.Location = new System.Drawing.Point(633, 432);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(110, 28);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(749, 432);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmExportThisLoan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(865, 465);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.tabData);
            this.Controls.Add(this.lblProgress);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FrmExportThisLoan";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DortaDor - Export This Loan";
            this.Shown += new System.EventHandler(this.FrmExportThisLoan_Shown);
            this.tabData.ResumeLayout(false);
            this.tabFields.ResumeLayout(false);
            this.tabFiles.ResumeLayout(false);
            this.tabMissing.ResumeLayout(false);
            this.tabJson.ResumeLayout(false);
            this.tabJson.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.TabControl tabData;
        private System.Windows.Forms.TabPage tabFields;
        private System.Windows.Forms.ListView lvFields;
        private System.Windows.Forms.ColumnHeader colExportFieldID;
        private System.Windows.Forms.ColumnHeader colValue;
        private System.Windows.Forms.TabPage tabFiles;
        private System.Windows.Forms.ListView lvFiles;
        private System.Windows.Forms.ColumnHeader colExportName;
        private System.Windows.Forms.ColumnHeader colRequired;
        private System.Windows.Forms.ColumnHeader colDocName;
        private System.Windows.Forms.ColumnHeader colDocFile;
        private System.Windows.Forms.ColumnHeader colSizeMb;
        private System.Windows.Forms.TabPage tabMissing;
        private System.Windows.Forms.ListView lvMissing;
        private System.Windows.Forms.ColumnHeader colMissingDoc;
        private System.Windows.Forms.TabPage tabJson;
        private System.Windows.Forms.TextBox txtJson;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnClose;
    }
}
