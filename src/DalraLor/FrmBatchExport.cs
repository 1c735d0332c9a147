/*
 * Loads the loans due for export into a list view and, when GO is pressed, runs a worker thread
 * that takes each loan in list order. For each loan the worker opens and locks it in Encompass and
 * stamps the export time. It then reads its data and stops that loan if required documents are
 * missing. Otherwise it merges the files into one PDF, uploads it, writes the outcome back into
 * the loan's fields, commits, unlocks and closes. The worker and the UI share the loan list, the
 * counters, the stop flag and the thread reference, and every screen update is marshalled to the
 * UI thread with Invoke. Each loan's result goes as one line to the chosen log file, and failures
 * also go to the error box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Linq;
using System.Windows.Forms;

using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Client;
using BelroRen;
using BelroRen.Encompass;
using SymeRio;

namespace DalraLor
{
	public class FrmBatchExport : Form
	{
		//
		// Global vars
		//
		public FrmBatchExport()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Load queries loans with this session and these settings, and the worker opens loans and
		/// writes fields through them; the parameterless constructor leaves both null.
		/// </summary>
		public FrmBatchExport(Session session, RecSETTINGS settings) 
		{
			SESSION = session;
			SETTINGS = settings;
			InitializeComponent();
		}

		private Session SESSION = null;
		private RecSETTINGS SETTINGS = null;
		/// <summary>
		/// Filled on Load; entry i and list view row i are the same loan, since rows are added in
		/// list order, and the worker addresses both by that index.
		/// </summary>
		private List<RecOneLoanSummary> lstLoans = null;
		/// <summary>
		/// Fixed when a run starts and read by the worker on every log write.
		/// </summary>
		private volatile string sLogFile = null;
		/// <summary>
		/// Non-null exactly while a run is active; the worker clears it when it ends, which ends
		/// the Stop wait loop and allows the form to close.
		/// </summary>
		private volatile Thread thProcessor = null;
		/// <summary>
		/// Checked only between loans, so the loan in progress still finishes, including its commit
		/// and unlock.
		/// </summary>
		private volatile bool bSTOPTHREAD = false;
		/// <summary>
		/// Written only by the worker and read by SetProcessingStatus when it runs on the UI
		/// thread.
		/// </summary>
		private int nProcessedOK = 0;
		private int nProcessedErr = 0;

		//
		// Form events
		//

		private void FrmBatchExport_Load(object sender, EventArgs e)
		{
			try
			{
				// If the query throws, the message is shown and the list view is left as it was.
				QueryAndShowLoansThrowOnError();
			}
			catch (Exception ex)
			{
				Utils.MsgBox_ErrorOK("Error: " + ex.Message);
			}
		}

		private void lvLoans_Resize(object sender, EventArgs e)
		{
			ResizeListViewColumns();
		}

		private void ResizeListViewColumns()
		{
			using (new ListViewUpdate(lvLoans))
			{
				Utils.ListViewFitLastColumn(lvLoans);
			}
		}


		//
		// Show Loans
		//

		private void QueryAndShowLoansThrowOnError()
		{
			lstLoans = RecOneLoanSummary.GetLoans(SESSION, SETTINGS, RecOneLoanSummary.QueryType.ForExport);

			using (new ListViewUpdate(lvLoans))
			{
				lvLoans.Items.Clear();

				foreach (RecOneLoanSummary oneLoan in lstLoans)
				{
					// The four empty strings create the Files, Missing, Export Time and Status
					// subitems that SetProcessingStatus later fills by column index.
					ListViewItem item = new ListViewItem(new[] { 
						oneLoan.LoanFolder, oneLoan.LoanNumber, oneLoan.LastName, UtilsE.DateStr(oneLoan.FundedDate, "MM/dd/yyyy"), 
						"", "", "", "" });
					item.Name = lvLoans.Items.Count.ToString();
					item.Tag = oneLoan;

					// The count before Add is the new row's index.
					Utils.ListViewAltColor(item, lvLoans.Items.Count);

					lvLoans.Items.Add(item);
				}
			}

			ResizeListViewColumns();
		}

		//
		// GO button
		//

		private void btnGOorSTOP_Click(object sender, EventArgs e)
		{
			try
			{
				//
				// Check log file
				//

				if (thProcessor == null) sLogFile = txtLogFile.Text.Trim();
				// The log path is required before a run can start. A run keeps the path it started
				// with, whatever the box holds when Stop is pressed.
				if (string.IsNullOrEmpty(sLogFile))
				{
					throw new Exception("Please specify Log File for summary of this loan export.");
				}

				//
				// Action
				//

				using (new WaitCursor(this, btnGOorSTOP)) 
				{ 
					// A run is active, so this press stops it instead of starting one.
					if (thProcessor != null)
					{
						//
						// Stop
						//

						btnGOorSTOP.Text = "Waiting";
						bSTOPTHREAD = true;
						// The worker's status calls use Invoke, which blocks until the UI thread
						// runs them, so the message pump must keep running here or the worker
						// would wait on Invoke while this loop waits on the worker.
						while (thProcessor != null)
						{
							Application.DoEvents();
							Application.DoEvents();
							Thread.Sleep(20);
						}
						btnGOorSTOP.Text = "GO";
					}
					else
					{
						//
						// Start
						//

						txtErrorLog.Text = "";
						bSTOPTHREAD = false;
						// A new thread is not a background thread, so FormClosing refuses to close
						// the form while it runs.
						thProcessor = new Thread(ThreadProc);
						thProcessor.Start();
						btnGOorSTOP.Text = "Stop";
					}
				}
			}
			catch (Exception ex)
			{
				Utils.MsgBox_ErrorOK("Error: " + ex.Message);
			}
		}

		//
		// The ThreadProc
		//

		private void ThreadProc()
		{
			try
			{
				nProcessedOK = 0;
				nProcessedErr = 0;

				//
				// LOOP LOANS
				//

				for (int i = 0; i < lstLoans.Count; i++)
				{
					// Checked before each loan; a loan already started is never cut short.
					if (bSTOPTHREAD) { break; }

					SetProcessingStatus(i, ">>>", false);

					RecOneLoanSummary loan_summary = lstLoans[i];

					ProcessOneLoan(i, loan_summary);

					// ProcessOneLoan reports a failure by putting the exception message in
					// ExportError and leaving it empty on success, so the loop carries on to the
					// next loan either way.
					if (string.IsNullOrEmpty(loan_summary.ExportError))
					{
						// OK
						nProcessedOK++;
						SetProcessingStatus(i, "OK", true);
						AddToLog_Loan(i);
					}
					else
					{
						// ERR
						nProcessedErr++;
						SetProcessingStatus(i, "ERROR: " + loan_summary.ExportError, true);
						AddToLog_Loan(i);
						AddToErrorTextbox(lstLoans[i].LoanNumber + ": " + loan_summary.ExportError);
					}
				}

				// Index -1 tells SetProcessingStatus the run has ended.
				SetProcessingStatus(-1, "", false);
				AddToErrorTextbox("Processed:  " + nProcessedOK + " ok - " + nProcessedErr + " errors");

				ThreadFinishedSetGoButton("Finished");
			}
			catch (ThreadAbortException)
			{
				AddToLog_Str("ABORTED");
				AddToErrorTextbox("ABORTED");
				ThreadFinishedSetGoButton("Aborted");
			}
			catch (Exception ex)
			{
				// The error can be the log file itself failing, so writing it there may fail too.
				try { AddToLog_Str("ERROR: " + ex.Message); } catch { }
				AddToErrorTextbox("ERROR: " + ex.Message);
				ThreadFinishedSetGoButton("Error");
			}
			finally
			{
				// Clearing this releases the Stop loop in btnGOorSTOP_Click.
				thProcessor = null;
			}
		}

		/// <summary>
		/// Runs on the UI thread and disables the button, so each of the three end paths of
		/// ThreadProc leaves it disabled and nothing in this form enables it again; one run per
		/// form instance.
		/// </summary>
		private void ThreadFinishedSetGoButton(string sText)
		{
			try
			{
				if (this.InvokeRequired)
				{
					MethodInvoker methodInvokerDelegate = delegate
					{
						ThreadFinishedSetGoButton(sText);
					};
					this.Invoke(methodInvokerDelegate);
					return;
				}

				btnGOorSTOP.Text = sText;
				btnGOorSTOP.Enabled = false;
				thProcessor = null;
			}
			catch { }
		}

		/// <summary>
		/// Invoke is synchronous, so the worker waits until the row and the progress bar are
		/// updated before it goes on.
		/// </summary>
		private void SetProcessingStatus(int iLoanIndex, string sListViewStatus, bool bUpdateFileCounts)
		{
			if (this.InvokeRequired)
			{
				MethodInvoker methodInvokerDelegate = delegate
				{
					SetProcessingStatus(iLoanIndex, sListViewStatus, bUpdateFileCounts);
				};
				this.Invoke(methodInvokerDelegate);
				return;
			}

			//
			// Set processing status of one loan
			//

			string sProcessStatus = "";

			if (iLoanIndex == -1)
			{
				//
				// Finished
				//

				// Progress bar says Finished
				if (bSTOPTHREAD) sProcessStatus = "ABORTED";
				else sProcessStatus = "FINISHED";

				// Progress bar to 100%
				progressBatch.Value = progressBatch.Maximum;
			}
			else
			{
				//
				// ListView
				//

				RecOneLoanSummary loan_summary = lstLoans[iLoanIndex];
				// Rows are looked up by position, which relies on the list view never being
				// re-sorted or changed during a run.
				ListViewItem item = lvLoans.Items[iLoanIndex];
				item.Selected = true;
				item.EnsureVisible();

				if (bUpdateFileCounts)
				{
					item.SubItems[colTotalFiles.Index].Text = loan_summary.ExportFiles.ToString();
					item.SubItems[colMissingReq.Index].Text = loan_summary.MissingFiles.ToString();
				}

				item.SubItems[colTime.Index].Text = loan_summary.ExportTime;
				item.SubItems[colStatus.Index].Text = sListViewStatus;

				lvLoans.RedrawItems(iLoanIndex, iLoanIndex, true);

				//
				// Progress bar
				//

				sProcessStatus = (iLoanIndex + 1).ToString("#,0") + " of " + lstLoans.Count.ToString("#,0");

			}

			//
			// Progress bar
			//

			sProcessStatus += ":  " + nProcessedOK.ToString("#,0") + " ok - " + nProcessedErr.ToString("#,0") + " errors";
			// Example: index 0 of 1250 loans with 3 ok and 1 error gives "1 of 1,250:  3 ok - 1
			// errors"; the separator follows the current culture.
			lblProgressBatch2.Text = sProcessStatus;

			// For loan i the bar shows i of Count, so the last loan shows Count-1. On finish the
			// bar is first set to full, then Value = -1 throws and is swallowed, leaving it full.
			try
			{
				progressBatch.Maximum = lstLoans.Count;
				progressBatch.Value = iLoanIndex;
			}
			catch (ThreadAbortException ex) { throw ex; }
			catch { }
		}

		private void AddToLog_Loan(int iLoanIndex)
		{
			RecOneLoanSummary loan_summary = lstLoans[iLoanIndex];

			string sStatus = "OK";
			if (string.IsNullOrEmpty(loan_summary.ExportError))
			{
				// SUCCESS
			}
			else
			{
				// FAILED
				sStatus = "ERROR: " + loan_summary.ExportError;
			}

			// Tab-separated, for example "guid, folder, number, name, Files=, 5, Missing=, 0, OK"
			// with tabs between, after the timestamp that AddToLog_Str adds.
			string sLogLine =
				loan_summary.LoanGuid + "\t" +
				loan_summary.LoanFolder + "\t" +
				loan_summary.LoanNumber + "\t" +
				loan_summary.LastName + "\t" +
				"Files=\t" + loan_summary.ExportFiles + "\t" +
				"Missing=\t" + loan_summary.MissingFiles + "\t" +
				sStatus;
			AddToLog_Str(sLogLine);
		}

		/// <summary>
		/// Called from the worker without Invoke; each call appends one CRLF-ended line.
		/// </summary>
		private void AddToLog_Str(string sMsg)
		{
			string sLine =
				DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" +
				sMsg + "\r\n";
			Utils.AppendToFile(sLogFile, sLine);
		}

		private void AddToErrorTextbox(string sLine)
		{
			if (this.InvokeRequired)
			{
				MethodInvoker methodInvokerDelegate = delegate
				{
					AddToErrorTextbox(sLine);
				};
				this.Invoke(methodInvokerDelegate);
				return;
			}

			txtErrorLog.AppendText(sLine + "\r\n");
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// Only fills the text box; the path takes effect the next time GO starts a run.
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.CheckPathExists = true;
			dlg.Filter = "TXT Files (*.txt)|*.txt|All Files (*.*)|*.*";
			dlg.FilterIndex = 0;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				txtLogFile.Text = dlg.FileName;
			}
		}

		/// <summary>
		/// Both the success and failure paths set bSaveLoan, so the outcome fields are committed
		/// whenever the loan was opened. A failed Commit or Close is logged, but ExportError keeps
		/// the export result.
		/// </summary>
		private void ProcessOneLoan(int iLoanIndex, RecOneLoanSummary loan_summary)
		{
			Loan loan = null;
			bool bSaveLoan = false;

			try
			{
				SetProcessingStatus(iLoanIndex, "opening loan", false);
				loan = SESSION.Loans.Open(loan_summary.LoanGuid);

				//
				// Lock the loan
				//

				try
				{
					loan.Lock();
				}
				catch (Exception)
				{
					// When Lock fails, the current lock holder and its age replace the original
					// error; for example, a lock held 95.6 minutes reads "96 minutes".
					var objLock = loan.GetCurrentLock();
					var lockedFor = DateTime.Now - objLock.LockedSince;
					throw new Exception("Loan is locked by " + objLock.LockedBy + " for " + lockedFor.TotalMinutes.ToString("#,0") + " minutes");
				}

				//
				// Export Time
				//

				loan_summary.ExportTime = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
				SetField(loan, SETTINGS.EncompassFieldID_Time, loan_summary.ExportTime);

				//
				// Read Data
				//

				SetProcessingStatus(iLoanIndex, "reading data", false);

				var processor = new LOAN_EXPORT_PROCESSOR(SETTINGS, loan);
				processor.ReadLoanData();

				loan_summary.ExportFiles = processor.lstExportDocFiles.Count;
				loan_summary.MissingFiles = 0;
				// A null missing-documents list counts as none missing.
				if (processor.lstMissingRequiredDocs != null) { loan_summary.MissingFiles = processor.lstMissingRequiredDocs.Count; }

				if (loan_summary.MissingFiles > 0)
				{
					// Missing required documents end the loan before any merge or upload, and this
					// message becomes its ExportError.
					throw new Exception("Missing Files: " + string.Join(", ", processor.lstMissingRequiredDocs.ToArray()));
				}

				//
				// Assemble Data, Merge Files
				//

				SetProcessingStatus(iLoanIndex, "sending data", true);

				var file_data = processor.MergeAllFilesIntoSinglePDF(); 

				//
				// Upload
				//

				var wsDortaDor = new API(SETTINGS.SymeRioURL,
					SETTINGS.DortaDorApiUser, SETTINGS.GetDortaDorApiPassword(), false);

				// With SFTP the web service gets the data with no file, then the PDF goes by SFTP
				// under the same name; if the SFTP step throws after the post, the catch clears
				// ExportSuccessID.
				if (SETTINGS.UseSFTP)
				{
					// Upload Loan Info via WebService
					loan_summary.ExportSuccessID = wsDortaDor.PostLoanData(processor.dictFieldValues,
						processor.GetFtpFileName(), null);

					// Upload Loan Documents via SFTP
					SFTP_UPLOAD.UploadFileThrowOnError(SETTINGS, processor.GetFtpFileName(), file_data);
				}
				else
				{
					// Upload Loan Info + Documents via WebService
					loan_summary.ExportSuccessID = wsDortaDor.PostLoanData(processor.dictFieldValues,
						processor.GetFtpFileName(), file_data);
				}

				//
				// Export Successful
				//

				loan_summary.ExportSuccess = "X";
				// An empty ExportError is what ThreadProc treats as success.
				loan_summary.ExportError = "";

				SetField(loan, SETTINGS.EncompassFieldID_Success, loan_summary.ExportSuccess);
				SetField(loan, SETTINGS.EncompassFieldID_SuccessID, loan_summary.ExportSuccessID);
				// Clears an error left in the loan by an earlier run.
				SetField(loan, SETTINGS.EncompassFieldID_Error, "");


				bSaveLoan = true;
			}
			catch (Exception ex)
			{
				//
				// Export Failed
				//

				loan_summary.ExportSuccessID = "";
				loan_summary.ExportSuccess = "";
				loan_summary.ExportError = ex.Message;

				// The loan can still be null here if Open threw. SetField then sets nothing.
				SetField(loan, SETTINGS.EncompassFieldID_Success, "");
				SetField(loan, SETTINGS.EncompassFieldID_SuccessID, "");
				SetField(loan, SETTINGS.EncompassFieldID_Error, loan_summary.ExportError);

				bSaveLoan = true;
			}
			finally
			{
				// Null only when Open threw; nothing is committed or closed then.
				if (loan != null)
				{
					if (bSaveLoan)
					{
						try
						{
							loan.Commit();
						}
						catch (Exception ex)
						{
							AddToLog_Str("Cannot Save Loan: " + ex.Message);
							AddToErrorTextbox("Cannot Save Loan: " + ex.Message);
						}
					}

					try
					{
						// Unlock only if Lock succeeded; Close runs either way.
						if (loan.Locked)
						{
							loan.Unlock();
						}
						loan.Close();
						loan = null;
					}
					catch (Exception ex)
					{
						AddToLog_Str("Loan Closing Error: " + ex.Message);
						AddToErrorTextbox("Loan Closing Error: " + ex.Message);
					}
				}
			}
		}

		private void EnsureField(string sFieldID, string sFieldName)
		{
			if (string.IsNullOrEmpty(sFieldID))
			{
				throw new Exception("Please specify " + sFieldName + " in Export Settings");
			}

			if (!UtilsE.IsValidFieldID(SESSION, sFieldID))
			{
				throw new Exception("Please make sure " + sFieldName + " exists in Encompass");
			}
		}

		private void SetField(Loan loan, string sFieldID, string sValue)
		{
			// A blank field ID in settings turns that write off.
			if (string.IsNullOrEmpty(sFieldID) || loan == null) return; // No Setting, or no loan

			UtilsE.SetFieldNoRules(loan, sFieldID, sValue);
		}

		//
		// Close
		//

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FrmBatchExport_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancels the close while a run is active, so the worker never invokes into a disposed
			// form.
			if (thProcessor != null)
			{
				Utils.MsgBox_InfoOK("Please stop processing before closing");
				e.Cancel = true;
			}
		}

		//
		// Designer
		//

		private IContainer components = null;

		private Button btnClose;
		private SplitContainer splitContainer1;
		private ListView lvLoans;
		private ColumnHeader colLoanFolder;
		private ColumnHeader colLoanNumber;
		private ColumnHeader colLastName;
		private ColumnHeader colTotalFiles;
		private ColumnHeader colMissingReq;
		private ColumnHeader colTime;
		private ColumnHeader colStatus;
		private TextBox txtErrorLog;
		protected Label lblProgressBatch2;
		protected ProgressBar progressBatch;
		private Label label6;
		private Label lblProgressBatch1;
		private Button btnGOorSTOP;
		private ColumnHeader colFundedDate;
		private Button btnBrowse;
		private TextBox txtLogFile;
		private Label label1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The order of columns added to lvLoans must match the order of the eight strings in each
		/// row built in QueryAndShowLoansThrowOnError.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmBatchExport));
			this.btnClose = new Button();
			this.splitContainer1 = new SplitContainer();
			this.lvLoans = new ListView();
			this.colLoanFolder = new ColumnHeader();
			this.colLoanNumber = new ColumnHeader();
			this.colLastName = new ColumnHeader();
			this.colFundedDate = new ColumnHeader();
			this.colTotalFiles = new ColumnHeader();
			this.colMissingReq = new ColumnHeader();
			this.colTime = new ColumnHeader();
			this.colStatus = new ColumnHeader();
			this.btnBrowse = new Button();
			this.txtLogFile = new TextBox();
			this.label1 = new Label();
			this.txtErrorLog = new TextBox();
			this.lblProgressBatch2 = new Label();
			this.progressBatch = new ProgressBar();
			this.label6 = new Label();
			this.lblProgressBatch1 = new Label();
			this.btnGOorSTOP = new Button();
			((ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			//
			// btnClose
			//
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(887, 482);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(110, 28);
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			//
			// splitContainer1
			//
			this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.splitContainer1.Location = new Point(7, 7);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.lvLoans);
			this.splitContainer1.Panel2.Controls.Add(this.btnBrowse);
			this.splitContainer1.Panel2.Controls.Add(this.txtLogFile);
			this.splitContainer1.Panel2.Controls.Add(this.label1);
			this.splitContainer1.Panel2.Controls.Add(this.txtErrorLog);
			this.splitContainer1.Panel2.Controls.Add(this.lblProgressBatch2);
			this.splitContainer1.Panel2.Controls.Add(this.progressBatch);
			this.splitContainer1.Panel2.Controls.Add(this.label6);
			this.splitContainer1.Panel2.Controls.Add(this.lblProgressBatch1);
			this.splitContainer1.Panel2.Controls.Add(this.btnGOorSTOP);
			this.splitContainer1.Size = new Size(989, 469);
			this.splitContainer1.SplitterDistance = 272;
			this.splitContainer1.TabIndex = 9;
			//
			// lvLoans
			//
			this.lvLoans.Columns.AddRange(new ColumnHeader[] {
				this.colLoanFolder,
				this.colLoanNumber,
				this.colLastName,
				this.colFundedDate,
				this.colTotalFiles,
				this.colMissingReq,
				this.colTime,
				this.colStatus});
			this.lvLoans.Dock = DockStyle.Fill;
			this.lvLoans.FullRowSelect = true;
			this.lvLoans.GridLines = true;
			this.lvLoans.HideSelection = false;
			this.lvLoans.Location = new Point(0, 0);
			this.lvLoans.MultiSelect = false;
			this.lvLoans.Name = "lvLoans";
			this.lvLoans.Size = new Size(989, 272);
			this.lvLoans.TabIndex = 2;
			this.lvLoans.UseCompatibleStateImageBehavior = false;
			this.lvLoans.View = View.Details;
			this.lvLoans.Resize += new EventHandler(this.lvLoans_Resize);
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
			// colFundedDate
			//
			this.colFundedDate.Text = "Funded Date";
			this.colFundedDate.Width = 90;
			//
			// colTotalFiles
			//
			this.colTotalFiles.Text = "Files";
			this.colTotalFiles.TextAlign = HorizontalAlignment.Center;
			this.colTotalFiles.Width = 70;
			//
			// colMissingReq
			//
			this.colMissingReq.Text = "Missing";
			this.colMissingReq.TextAlign = HorizontalAlignment.Center;
			this.colMissingReq.Width = 70;
			//
			// colTime
			//
			this.colTime.Text = "Export Time";
			this.colTime.Width = 140;
			//
			// colStatus
			//
			this.colStatus.Text = "Status";
			this.colStatus.Width = 240;
			//
			// btnBrowse
			//
			this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnBrowse.Location = new Point(914, 24);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new Size(75, 23);
			this.btnBrowse.TabIndex = 20;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
			//
			// txtLogFile
			//
			this.txtLogFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtLogFile.Location = new Point(529, 24);
			this.txtLogFile.Name = "txtLogFile";
			this.txtLogFile.Size = new Size(379, 26);
			this.txtLogFile.TabIndex = 19;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new Point(526, 4);
			this.label1.Name = "label1";
			this.label1.Size = new Size(111, 18);
			this.label1.TabIndex = 18;
			this.label1.Text = "Output Log File:";
			//
			// txtErrorLog
			//
			this.txtErrorLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtErrorLog.BackColor = SystemColors.Window;
			this.txtErrorLog.Location = new Point(0, 57);
			this.txtErrorLog.MaxLength = 1000000;
			this.txtErrorLog.Multiline = true;
			this.txtErrorLog.Name = "txtErrorLog";
			this.txtErrorLog.ReadOnly = true;
			this.txtErrorLog.ScrollBars = ScrollBars.Vertical;
			this.txtErrorLog.Size = new Size(989, 135);
			this.txtErrorLog.TabIndex = 17;
			this.txtErrorLog.WordWrap = false;
			//
			// lblProgressBatch2
			//
			this.lblProgressBatch2.AutoSize = true;
			this.lblProgressBatch2.Location = new Point(319, 11);
			this.lblProgressBatch2.Name = "lblProgressBatch2";
			this.lblProgressBatch2.Size = new Size(64, 18);
			this.lblProgressBatch2.TabIndex = 12;
			this.lblProgressBatch2.Text = "Progress";
			//
			// progressBatch
			//
			this.progressBatch.Location = new Point(189, 11);
			this.progressBatch.Name = "progressBatch";
			this.progressBatch.Size = new Size(120, 16);
			this.progressBatch.Style = ProgressBarStyle.Continuous;
			this.progressBatch.TabIndex = 11;
			//
			// label6
			//
			this.label6.AutoSize = true;
			this.label6.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label6.Location = new Point(0, 39);
			this.label6.Name = "label6";
			this.label6.Size = new Size(140, 18);
			this.label6.TabIndex = 16;
			this.label6.Text = "Summary Of Errors:";
			//
			// lblProgressBatch1
			//
			this.lblProgressBatch1.AutoSize = true;
			this.lblProgressBatch1.Location = new Point(126, 11);
			this.lblProgressBatch1.Name = "lblProgressBatch1";
			this.lblProgressBatch1.Size = new Size(69, 18);
			this.lblProgressBatch1.TabIndex = 10;
			this.lblProgressBatch1.Text = "Progress:";
			//
			// btnGOorSTOP
			//
			this.btnGOorSTOP.Location = new Point(0, 4);
			this.btnGOorSTOP.Name = "btnGOorSTOP";
			this.btnGOorSTOP.Size = new Size(107, 28);
			this.btnGOorSTOP.TabIndex = 9;
			this.btnGOorSTOP.Text = "GO";
			this.btnGOorSTOP.UseVisualStyleBackColor = true;
			this.btnGOorSTOP.Click += new EventHandler(this.btnGOorSTOP_Click);
			//
			// FrmBatchExport
			//
			this.AutoScaleDimensions = new SizeF(8F, 18F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1002, 515);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.btnClose);
			this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmBatchExport";
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "DortaDor - Batch Export";
			this.FormClosing += new FormClosingEventHandler(this.FrmBatchExport_FormClosing);
			this.Load += new EventHandler(this.FrmBatchExport_Load);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
