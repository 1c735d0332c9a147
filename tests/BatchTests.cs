/*
 * Drives the batch export form and the form plug-in against a copied sample data folder, an admin
 * session and a local PartnerServer. The server's root URL replaces the partner URL in the
 * settings. RunBatch sets the log path, presses GO, then waits for the run to end or presses the
 * same button again to stop it. It returns each row's number, file count and status, plus the last
 * line of the error box. Tests then check the log file, the store folder and the CX.DD.EXPORT
 * fields read back through the session; Dispose deletes the store and the data copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelroRen.Encompass;
using DalraLor;
using EllieMae.Encompass.Automation;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.Query;
using PartnerService;
using Xunit;

namespace LoanExport.Tests
{
	public class BatchTests : IDisposable
	{
		/// <summary>
		/// Used to read the private Click field on a form button.
		/// </summary>
		const BindingFlags NonPublic = BindingFlags.NonPublic | BindingFlags.Instance;
		/// <summary>
		/// Each of these buttons is expected to be wired to a plug-in handler named after it plus
		/// "_Click".
		/// </summary>
		static readonly string[] arrButtons = { "btnSettings", "btnExport", "btnBatchExport", "btnErrorReport" };
		readonly string sStore = Path.Combine(Path.GetTempPath(), "batch-" + Guid.NewGuid().ToString("N"));
		readonly PartnerServer server;
		/// <summary>
		/// Tests commit loans into this copy and delete files from it, so each instance gets its
		/// own and Dispose removes it.
		/// </summary>
		readonly string sData = TestUtil.CopySampleData();
		readonly Session session;
		readonly RecSETTINGS settings;

		public BatchTests()
		{
			server = new PartnerServer(0, "ddapi", "ddapi-pass", sStore);
			server.Start();
			session = TestUtil.NewSession("admin", sData);
			settings = TestUtil.Settings(session);
			// Exports from the forms go to the local server.
			settings.SymeRioURL = server.RootUrl;
		}

		public void Dispose()
		{
			server.Stop();
			Directory.Delete(sStore, true);
			Directory.Delete(sData, true);
		}

		[Fact]
		public void CreateControls_LinksTheButtons_MissingSettingsFileGivesMessageAndEmptySettings()
		{
			Loan loan = TestUtil.OpenLoan(session, "1001");
			ElteVel.FormPlugin plugin = null;
			// No message is expected while the settings file is present.
			TestUtil.UI(() => plugin = NewPlugin(loan, arrButtons));
			Assert.Empty(TestUtil.Messages);
			// Compares, button by button and in order, the expected handler names with the method
			// names that ClickHandler reads by reflection.
			Assert.Equal(arrButtons.Select(s => s + "_Click"), arrButtons.Select(s => ClickHandler(plugin, s)));
			Assert.Equal("Loan Export Review", TestUtil.PluginSettings(plugin).LoanExportReviewFormName);

			// Once the settings file is gone, the next plug-in reports it in one message and falls
			// back to empty settings: no loan folders and an empty review form name.
			File.Delete(Path.Combine(sData, "CustomData", "DortaDorLoanExport.xml"));
			TestUtil.UI(() => plugin = NewPlugin(loan, arrButtons));
			Assert.StartsWith("Settings file is missing or cannot be read: DortaDorLoanExport.xml", TestUtil.Messages.Single());
			Assert.Empty(TestUtil.PluginSettings(plugin).lstLoanFolders);
			Assert.Equal("", TestUtil.PluginSettings(plugin).LoanExportReviewFormName);
		}

		[Fact]
		public void BatchExport_ExportsEachFlaggedLoan_LogsAndCommitsTheResult()
		{
			// A second session, as lofficer, locks 1001 so the batch meets a loan it cannot lock.
			Session other = new Session();
			other.Start(sData, "lofficer");
			Loan loanLocked = TestUtil.OpenLoan(other, "1001");
			loanLocked.Lock();
			string sLog = Path.Combine(sData, "batch.log");

			string[] arrRows = RunBatch(sLog, false, out string sLastLine);
			// The lock is released only after the run, so 1001 stays locked for the whole of it.
			loanLocked.Close();

			// Rows follow the export query's folder and number order. 1002 succeeds with 4 files,
			// 1003 fails its required-field read, 1001 is locked by the other user, and 1005 lacks
			// one document.
			Assert.Equal(new[] { "1002 4 OK", "1003 0 ERROR: Required fields are blank: loan_amount",
				"1001 0 ERROR: Loan is locked by lofficer for 0 minutes", "1005 1 ERROR: Missing Files: Appraisal" }, arrRows);
			Assert.Equal("Processed:  1 ok - 3 errors", sLastLine);
			// A fixed 20-character prefix is cut from each log line, so only the tab-separated id,
			// folder, number, name, counts and status are compared. A failed save appears as a
			// line of its own after 1003's entry.
			string[] arrLog = File.ReadAllLines(sLog).Select(s => s.Substring(20)).ToArray();
			Assert.Equal(new[] { "{de373d5f-f011-423c-8cc0-88372d191e8f}\tClosed Loans\t1002\tGarcia\tFiles=\t4\tMissing=\t0\tOK",
				"{44bafbd3-69ce-4bdb-a4df-151a7f795a94}\tClosed Loans\t1003\tJohnson\tFiles=\t0\tMissing=\t0\tERROR: Required fields are blank: loan_amount",
				"Cannot Save Loan: The loan must be locked before it is saved",
				"{e5b36b4d-f50d-4fff-9ef8-d40a000bab64}\tMy Pipeline\t1001\tSmith\tFiles=\t0\tMissing=\t0\tERROR: Loan is locked by lofficer for 0 minutes",
				"{f23e38fd-4e0a-4596-b23b-505ca34a18e0}\tMy Pipeline\t1005\tLee\tFiles=\t1\tMissing=\t1\tERROR: Missing Files: Appraisal" }, arrLog);

			string sUuid = Path.GetFileName(Directory.GetDirectories(sStore).Single());
			// Only 1002 is stamped: SUCCESS is X and SUCCESSID is the name of the single folder
			// the run created in the store.
			Assert.Equal(new[] { "X", sUuid, "" }, Fields("1002", "SUCCESS", "SUCCESSID", "ERROR"));
			// 1003's error and TIME are committed, while the locked 1001 keeps TIME and ERROR
			// empty.
			Assert.Equal(new[] { "", "", "Required fields are blank: loan_amount" }, Fields("1003", "SUCCESS", "SUCCESSID", "ERROR"));
			Assert.NotEqual("", Fields("1003", "TIME")[0]);
			Assert.Equal(new[] { "", "" }, Fields("1001", "TIME", "ERROR"));
		}

		[Fact]
		public void BatchExport_StopEndsTheRunAfterTheCurrentLoan()
		{
			string sLog = Path.Combine(sData, "batch.log");

			string[] arrRows = RunBatch(sLog, true, out string sLastLine);

			// Only the first loan finishes; the other rows keep empty file and status cells, seen
			// here as two spaces.
			Assert.Equal(new[] { "1002 4 OK", "1003  ", "1001  ", "1005  " }, arrRows);
			// A single log line and an empty TIME on 1003 show that the loans after the stop were
			// not processed.
			Assert.Single(File.ReadAllLines(sLog));
			Assert.Equal("", Fields("1003", "TIME")[0]);
		}

		[Fact]
		public void BatchExport_LoanGoneBeforeItsTurn_IsLoggedAndTheRunGoesOn()
		{
			// beforeGO deletes 1003's loan file after the form has listed the loans but before GO,
			// so its row exists while the loan does not.
			string[] arrRows = RunBatch(Path.Combine(sData, "batch.log"), false, out string sLastLine,
				() => File.Delete(Path.Combine(sData, "Loans", "1003.xml")));

			// The vanished loan is reported as not found with its id, and the run continues: 1001
			// is not locked here and succeeds, and 1005 still fails.
			Assert.Equal("1003 0 ERROR: Loan not found: {44bafbd3-69ce-4bdb-a4df-151a7f795a94}", arrRows[1]);
			Assert.Equal("Processed:  2 ok - 2 errors", sLastLine);
		}

		[Fact]
		public void BatchExport_LogFileThatCannotBeWritten_EndsTheRunWithItsError()
		{
			// The folder in this log path does not exist.
			string[] arrRows = RunBatch(Path.Combine(sData, "no-such-folder", "batch.log"), false, out string sLastLine);

			// The first loan is still exported. The failed log write then becomes the last line of
			// the summary, in place of the processed count.
			Assert.Equal("1002 4 OK", arrRows[0]);
			Assert.StartsWith("ERROR: Could not find a part of the path", sLastLine);
		}

		[Fact]
		public void ErrorReport_ListsFailedLoans_OpenSelectedLoanGoesToTheReviewForm()
		{
			Loan loan = TestUtil.OpenLoan(session, "1001");
			loan.Lock();
			// Makes loan the application's current loan, so the test can tell whether a report
			// click replaces it.
			EncompassApplication.Start(session, loan, "Loan Export");
			string[] arrListed = null;
			TestUtil.UI(() =>
			{
				var btn = (EllieMae.Encompass.Forms.Button)NewPlugin(loan, "btnErrorReport").FindControl("btnErrorReport");
				// This first dialog is closed at once, and the current loan must stay the same.
				TestUtil.OnNextDialog(f => TestUtil.Find<Button>(f, "btnClose").PerformClick());
				btn.PerformClick();
				Assert.Same(loan, EncompassApplication.CurrentLoan);

				TestUtil.OnNextDialog(f =>
				{
					ListView lv = TestUtil.Find<ListView>(f, "lvLoans");
					// Columns 1 and 5 hold the loan number and the error text.
					arrListed = lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[5].Text).ToArray();
					lv.Items[0].Selected = true;
					// Opening the selected loan makes 1005 current, shows the review form and
					// leaves the first loan unlocked, as the asserts after the UI block check.
					TestUtil.Find<Button>(f, "btnOpenLoan").PerformClick();
				});
				btn.PerformClick();
			});
			Loan current = EncompassApplication.CurrentLoan;
			current.Close();

			Assert.Equal(new[] { "1005 Missing Files: Appraisal" }, arrListed);
			Assert.Equal("1005", current.LoanNumber);
			Assert.Equal("Loan Export Review", EncompassApplication.CurrentFormName);
			Assert.False(loan.Locked);
		}

		// ----------------------------------------------------------

		/// <summary>Runs FrmBatchExport (beforeGO runs just before GO; Stop is pressed once the first loan
		/// started, when bStop) and gives each row as "number files status", and the last line of the
		/// error summary.</summary>
		private string[] RunBatch(string sLog, bool bStop, out string sLastLine, Action beforeGO = null)
		{
			string[] arrRows = null;
			string sLast = null;
			TestUtil.UI(() =>
			{
				using (var frm = new FrmBatchExport(session, settings))
				{
					frm.Show();
					ListView lv = TestUtil.Find<ListView>(frm, "lvLoans");
					Button btnGO = TestUtil.Find<Button>(frm, "btnGOorSTOP");
					// Set before GO so that the run writes to this path.
					TestUtil.Find<TextBox>(frm, "txtLogFile").Text = sLog;
					if (beforeGO != null) beforeGO();
					btnGO.PerformClick();
					// When stopping, the test waits for the first row's status cell (column 7) to
					// fill, then presses the button again, which reads Stop while the run goes on.
					// Otherwise it waits for the label to change back, and WaitFor's result is
					// asserted so that a timeout fails the test.
					if (bStop)
					{
						TestUtil.WaitFor(() => lv.Items[0].SubItems[7].Text != "");
						btnGO.PerformClick();
					}
					else Assert.True(TestUtil.WaitFor(() => btnGO.Text != "Stop"));
					// Columns 1, 4 and 7 hold loan number, file count and status.
					arrRows = lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[4].Text + " " + i.SubItems[7].Text).ToArray();
					// The last non-blank line holds either the processed summary or the error that
					// ended the run.
					sLast = TestUtil.Find<TextBox>(frm, "txtErrorLog").Lines.Last(s => s != "");
					frm.Close();
				}
			});
			// Any message box shown during the run fails the test.
			Assert.Empty(TestUtil.Messages);
			sLastLine = sLast;
			return arrRows;
		}

		private static ElteVel.FormPlugin NewPlugin(Loan loan, params string[] arrNames)
		{
			var plugin = new ElteVel.FormPlugin();
			plugin.AttachForm(loan, arrNames);
			plugin.CreateControls();
			return plugin;
		}

		/// <summary>The plug-in method wired to the button's Click (wrapped in a new EventHandler).</summary>
		private static string ClickHandler(ElteVel.FormPlugin plugin, string sButton)
		{
			// The field holds the wrapping EventHandler; its Target is the plug-in's own delegate,
			// and the name of that delegate's method is returned.
			Delegate d = (Delegate)typeof(EllieMae.Encompass.Forms.Button).GetField("Click", NonPublic).GetValue(plugin.FindControl(sButton));
			return ((Delegate)d.Target).Method.Name;
		}

		private string[] Fields(string sNumber, params string[] arrSuffix)
		{
			Loan loan = TestUtil.OpenLoan(session, sNumber);
			return arrSuffix.Select(s => (string)loan.Fields["CX.DD.EXPORT." + s].Value).ToArray();
		}
	}
}
