/*
 * Runs the single-loan export form on a locked loan from a copied sample data folder, with a local
 * PartnerServer that stores posts under a store folder inside that copy. RunForm shows the form
 * and waits until Export is enabled or a message appears. It presses Export only if it is enabled,
 * then runs an optional check against the form. Tests then read the store folder, the messages and
 * the CX.DD.EXPORT fields on the same open loan. Dispose closes that loan before it deletes the
 * data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.Query;
using BelroRen.Encompass;
using DalraLor;
using PartnerService;
using Xunit;

namespace LoanExport.Tests
{
	public class ExportThisLoanTests : IDisposable
	{
		readonly string sDir = TestUtil.CopySampleData();
		readonly string sStore;
		readonly PartnerServer server;
		readonly Session session = new Session();
		readonly RecSETTINGS settings;
		/// <summary>
		/// Set by OpenLoan; Dispose closes it only when a test opened one.
		/// </summary>
		Loan LOAN = null;

		public ExportThisLoanTests()
		{
			sStore = Path.Combine(sDir, "store");
			server = new PartnerServer(0, "ddapi", "ddapi-pass", sStore);
			server.Start();
			session.Start(sDir, "admin");
			settings = TestUtil.Settings(session);
			settings.SymeRioURL = server.RootUrl;
		}

		public void Dispose()
		{
			if (LOAN != null) LOAN.Close();
			server.Stop();
			Directory.Delete(sDir, true);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void Export_SendsDataAndMergedPdf_StampsFieldsAndLeavesLoanOpen(bool bUseSftp)
		{
			// The theory runs once with the PDF posted to the server and once with the SFTP
			// upload.
			settings.UseSFTP = bUseSftp;
			OpenLoan("1001");
			string sLoanFile = File.ReadAllText(Path.Combine(sDir, "Loans", "1001.xml"));

			RunForm(frm =>
			{
				Assert.Contains(TestUtil.Find<ListView>(frm, "lvFields").Items.Cast<ListViewItem>(), i => i.Text == "loan_number" && i.SubItems[1].Text == "1001");
				Assert.Contains("\"loan_number\":\"1001\"", TestUtil.Find<TextBox>(frm, "txtJson").Text);
			});

			string sUuid = Path.GetFileName(Directory.GetDirectories(sStore).Single());
			Assert.Equal(new[] { "Export Successful\r\n\r\nUUID: " + sUuid }, TestUtil.Messages);
			var dictData = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(sStore, sUuid, "file_data.json")));
			Assert.Equal("LoanExport", dictData["source"]);
			string sFileName = dictData["file_name"];
			// With SFTP the merged PDF is read from a fixed upload folder on the local disk;
			// otherwise it sits next to file_data.json.
			string sPdf = bUseSftp ? Path.Combine("/home/ddsftp/upload", sFileName) : Path.Combine(sStore, sUuid, sFileName);
			// The merged PDF must have 6 pages, and the uploaded copy is deleted even when this
			// check fails.
			try { Assert.Equal(6, new iTextSharp.text.pdf.PdfReader(File.ReadAllBytes(sPdf)).NumberOfPages); }
			finally { if (bUseSftp) File.Delete(sPdf); }
			// The store folder holds only file_data.json with SFTP, and file_data.json plus the
			// PDF without it.
			Assert.Equal(bUseSftp ? 1 : 2, Directory.GetFiles(Path.Combine(sStore, sUuid)).Length);

			Assert.Equal(new[] { "X", sUuid, "" }, Fields("SUCCESS", "SUCCESSID", "ERROR"));
			Assert.NotEqual("", Fields("TIME")[0]);
			// The loan stays locked and open, and its file on disk is unchanged, so the stamped
			// fields exist only on the open loan.
			Assert.True(LOAN.Locked);
			Assert.Equal(sLoanFile, File.ReadAllText(Path.Combine(sDir, "Loans", "1001.xml")));
		}

		[Fact]
		public void MissingRequiredDocument_RefusedBeforeAnythingIsSent()
		{
			OpenLoan("1005");
			// Taken before the form runs, to show that a refused export stamps nothing.
			string[] arrBefore = Fields("TIME", "SUCCESS", "ERROR");

			RunForm(frm => Assert.Equal("Appraisal", TestUtil.Find<ListView>(frm, "lvMissing").Items[0].Text));

			Assert.Equal(new[] { "Error: Missing Files: Appraisal" }, TestUtil.Messages);
			Assert.Empty(Directory.GetDirectories(sStore));
			Assert.Equal(arrBefore, Fields("TIME", "SUCCESS", "ERROR"));
		}

		[Fact]
		public void ReadError_IsShownAndExportStaysDisabled()
		{
			OpenLoan("1003");

			// A failed read leaves Export disabled, so RunForm never presses it.
			RunForm(frm => Assert.False(TestUtil.Find<Button>(frm, "btnExport").Enabled));

			Assert.Equal(new[] { "Error: Required fields are blank: loan_amount" }, TestUtil.Messages);
		}

		[Fact]
		public void PartnerError_GoesIntoErrorFieldAndClearsSuccess()
		{
			// With the wrong password the partner replies 401.
			settings.SetDortaDorApiPassword("wrong");
			OpenLoan("1001");
			// Old success values are set first, so the test shows that a failure clears them.
			LOAN.Fields["CX.DD.EXPORT.SUCCESS"].Value = "X";
			LOAN.Fields["CX.DD.EXPORT.SUCCESSID"].Value = "old-id";

			RunForm(null);

			Assert.StartsWith("Error: Code: 401", TestUtil.Messages.Single());
			string[] arr = Fields("SUCCESS", "SUCCESSID", "ERROR");
			// SUCCESS and SUCCESSID are emptied, and ERROR holds the partner's status message.
			Assert.Equal(new[] { "", "" }, arr.Take(2));
			Assert.StartsWith("Code: 401", arr[2]);
			Assert.Empty(Directory.GetDirectories(sStore));
		}

		// ----------------------------------------------------------

		private void OpenLoan(string sLoanNumber)
		{
			LOAN = TestUtil.OpenLoan(session, sLoanNumber);
			LOAN.Lock();
		}

		/// <summary>Shows the form on the open loan, waits for its read, presses Export when enabled.</summary>
		private void RunForm(Action<Form> check)
		{
			TestUtil.UI(() =>
			{
				using (var frm = new FrmExportThisLoan(settings, LOAN))
				{
					frm.Show();
					Button btnExport = TestUtil.Find<Button>(frm, "btnExport");
					// Either outcome ends the wait: a finished read enables Export, and a failed
					// one shows a message.
					TestUtil.WaitFor(() => btnExport.Enabled || TestUtil.Messages.Count > 0);
					if (btnExport.Enabled) btnExport.PerformClick();
					if (check != null) check(frm);
					frm.Close();
				}
			});
		}

		private string[] Fields(params string[] arrSuffix)
		{
			return arrSuffix.Select(s => (string)LOAN.Fields["CX.DD.EXPORT." + s].Value).ToArray();
		}
	}
}
