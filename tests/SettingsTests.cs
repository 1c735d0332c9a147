/*
 * Drives the settings dialog that the form plug-in opens and checks what it saves, then tests
 * document and file filter matching and the list view move helpers. WithPlugin opens loan 1001 on
 * TestUtil's shared UI thread, locks it, attaches a FormPlugin to a form with a btnSettings button
 * and creates its controls; the loan is closed afterwards even if the test fails. Because the
 * dialog is modal, each dialog test queues a handler with TestUtil.OnNextDialog before it clicks
 * btnSettings, and the click returns only after the handler has closed the dialog. Message boxes
 * shown in the meantime are recorded in TestUtil.Messages. Controls are found by name through T,
 * so renaming a control in the dialog breaks these tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Loans.Logging;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.Query;
using DalraLor;
using Xunit;

namespace LoanExport.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void OkSavesEverySettingAndFormPluginReloadsIt()
		{
			WithPlugin(plugin =>
			{
				// The handler fills in each tab in turn and then clicks OK.
				TestUtil.OnNextDialog(f =>
				{
					T<TextBox>(f, "txtURL").Text = "http://127.0.0.1:9999/";
					T<TextBox>(f, "txtApiUser").Text = "user2";
					T<TextBox>(f, "txtApiPassword").Text = "api-pw2";
					T<CheckBox>(f, "chkUseSFTP").Checked = true;
					T<TextBox>(f, "txtSftpServer").Text = "sftp.local";
					T<NumericUpDown>(f, "numSftpPort").Value = 2022;
					T<TextBox>(f, "txtSftpUser").Text = "sftp2";
					T<TextBox>(f, "txtSftpPassword").Text = "sftp-pw2";
					T<TextBox>(f, "txtSftpUploadDir").Text = "in";
					T<TextBox>(f, "txtReviewFormName").Text = "Review 2";
					T<CheckBox>(f, "chkTestOutputFiles").Checked = true;

					// Tab 1 holds the status field IDs and the loan folder list.
					T<TabControl>(f, "tabSettings").SelectedIndex = 1;
					FieldText(f, "ctrlFieldSuccessID", "2000");
					// Checking "(Archive)" adds the folder, which is saved without the parentheses
					// shown in the list.
					T<ListView>(f, "lvFolders").Items.Cast<ListViewItem>().First(i => i.Text == "(Archive)").Checked = true;

					T<TabControl>(f, "tabSettings").SelectedIndex = 2;
					// The type index follows the combo box order that the assertions below
					// confirm: 0 is Field, 1 is Value and 2 is Function.
					AddFieldRow(f, "investor", 0, true);
					// This second handler answers the field lookup dialog that btnLookup opens, so
					// it must be queued before the click. It filters the list, selects the only
					// remaining row and clicks OK.
					TestUtil.OnNextDialog(l =>
					{
						T<TextBox>(l, "txtFilter").Text = "investor file";
						// WaitFor keeps pumping the UI thread, for up to 60 seconds, until the
						// filter leaves exactly one row.
						Assert.True(TestUtil.WaitFor(() => T<ListView>(l, "lvFields").Items.Count == 1));
						T<ListView>(l, "lvFields").Items[0].Selected = true;
						T<Button>(l, "btnOK").PerformClick();
					});
					// The lookup fills in field 2000 for the "investor" row, as the assertion on
					// F[0] shows.
					T<Button>(T<Control>(f, "ctrlMapField"), "btnLookup").PerformClick();
					AddFieldRow(f, "fixed", 1, false);
					T<TextBox>(f, "txtFixedValue").Text = "V1";
					AddFieldRow(f, "coborr", 2, false);
					ComboBox cboFunction = T<ComboBox>(f, "cboFunction");
					cboFunction.SelectedIndex = cboFunction.Items.IndexOf("Special_CoBorrFullNameRev");
					// Choosing a function shows its required fields; for Special_CoBorrFullNameRev
					// they include 4004.
					Assert.Contains("4004", T<Label>(f, "lblFunctionFields").Text);

					T<TabControl>(f, "tabSettings").SelectedIndex = 3;
					T<Button>(f, "btnDocMapAdd").PerformClick();
					T<TextBox>(f, "txtDocDescription").Text = "Credit";
					T<CheckBox>(f, "chkDocRequired").Checked = true;
					// The titles are CRLF-separated lines with extra spaces; they are saved
					// trimmed, as "Credit Report" and "Other".
					T<TextBox>(f, "txtDocTitles").Text = "Credit Report\r\n Other ";
					T<TextBox>(f, "txtDocFilter").Text = "tri-merge";
					T<TextBox>(f, "txtFileFilter").Text = "credit";
					T<Button>(f, "btnOK").PerformClick();
				});
				// This call blocks until the queued handler has closed the dialog.
				ClickSettings(plugin);
				// Saving valid input shows no message box.
				Assert.Empty(TestUtil.Messages);

				// Reads, by reflection, the settings that the plug-in's handler now holds.
				RecSETTINGS S = TestUtil.PluginSettings(plugin);
				Assert.Equal("http://127.0.0.1:9999/", S.SymeRioURL);
				Assert.Equal("user2", S.DortaDorApiUser);
				Assert.Equal("api-pw2", S.GetDortaDorApiPassword());
				Assert.True(S.UseSFTP);
				Assert.Equal("sftp.local", S.DortaDorSftpServer);
				Assert.Equal(2022, S.DortaDorSftpPort);
				Assert.Equal("sftp2", S.DortaDorSftpUser);
				Assert.Equal("sftp-pw2", S.GetDortaDorSftpPassword());
				Assert.Equal("in", S.DortaDorSftpUploadDir);
				Assert.Equal("Review 2", S.LoanExportReviewFormName);
				Assert.True(S.TestOutputFiles);
				Assert.Equal(new[] { "CX.DD.EXPORT", "CX.DD.EXPORT.TIME", "CX.DD.EXPORT.SUCCESS", "2000", "CX.DD.EXPORT.ERROR" },
					new[] { S.EncompassFieldID_Export, S.EncompassFieldID_Time, S.EncompassFieldID_Success, S.EncompassFieldID_SuccessID, S.EncompassFieldID_Error });
				Assert.Equal(new[] { "Archive", "Closed Loans", "My Pipeline" }, S.lstLoanFolders);

				// The sample settings have 12 rows; the three added rows come after them.
				Assert.Equal(15, S.lstFieldMap.Count);
				var F = S.lstFieldMap.Skip(12).ToList();
				Assert.Equal("investor|Field|2000|True", F[0].ExportFieldID + "|" + F[0].MapType + "|" + F[0].EncompassFieldID + "|" + F[0].RequiredField);
				Assert.Equal("fixed|Value|V1", F[1].ExportFieldID + "|" + F[1].MapType + "|" + F[1].FixedValue);
				Assert.Equal("coborr|Function|Special_CoBorrFullNameRev", F[2].ExportFieldID + "|" + F[2].MapType + "|" + F[2].SpecialFunction);

				RecSETTINGS.RecOneDocMap D = S.lstDocMap.Last();
				Assert.Equal("Credit|True|tri-merge|credit", D.Description + "|" + D.Required + "|" + D.DocFilter + "|" + D.FileFilter);
				Assert.Equal(new[] { "Credit Report", "Other" }, D.lstEncompassDocs.Select(m => m.DocTitle));
			});
		}

		[Fact]
		public void OkRefusesUnknownFieldAndNonReportingStatusField()
		{
			WithPlugin(plugin =>
			{
				DataExchange dx = plugin.Loan.Session.DataExchange;
				// The saved bytes are kept so the test can show that neither refused OK writes
				// anything.
				byte[] arrBefore = dx.GetCustomDataObject("DortaDorLoanExport.xml").Data;
				string[] arrMessages = null;
				bool bStillOpen = false;
				TestUtil.OnNextDialog(f =>
				{
					T<TabControl>(f, "tabSettings").SelectedIndex = 2;
					AddFieldRow(f, "bad", 0, false);
					// A field ID that does not exist makes the first OK show a message naming it
					// and keep the dialog open.
					FieldText(f, "ctrlMapField", "NO.SUCH.FIELD");
					T<Button>(f, "btnOK").PerformClick();
					// After the bad row is removed, setting the error field to CX.DD.NOTES makes
					// the second OK refuse as well.
					T<Button>(f, "btnFieldMapRemove").PerformClick();
					FieldText(f, "ctrlFieldError", "CX.DD.NOTES");
					T<Button>(f, "btnOK").PerformClick();
					// The messages are copied before Cancel.
					arrMessages = TestUtil.Messages.ToArray();
					// The dialog must still be visible and without a result after both OK clicks.
					bStillOpen = f.Visible && f.DialogResult == DialogResult.None;
					T<Button>(f, "btnCancel").PerformClick();
				});
				ClickSettings(plugin);

				Assert.True(bStillOpen);
				Assert.Equal(2, arrMessages.Length);
				Assert.Contains("NO.SUCH.FIELD", arrMessages[0]);
				Assert.Contains("CX.DD.NOTES", arrMessages[1]);
				// The stored file and the loaded settings both keep their original values.
				Assert.Equal(arrBefore, dx.GetCustomDataObject("DortaDorLoanExport.xml").Data);
				Assert.Equal("CX.DD.EXPORT.ERROR", TestUtil.PluginSettings(plugin).EncompassFieldID_Error);
			});
		}

		[Fact]
		public void DocumentAndFileFilters()
		{
			Loan loan = TestUtil.OpenLoan(TestUtil.NewSession(), "1001");
			TrackedDocument docCD = loan.Log.TrackedDocuments.GetDocumentsByTitle("Closing Disclosure").Cast<TrackedDocument>().First();
			TrackedDocument docNotes = loan.Log.TrackedDocuments.GetDocumentsByTitle("Underwriting Notes").Cast<TrackedDocument>().First();

			// A new map with no filters matches the document and all of its files.
			var map = new RecSETTINGS.RecOneDocMap();
			Assert.True(map.DocFilterMatches(docCD));
			Assert.Equal(new[] { "CD Draft", "CD Final" }, map.GetMatchingFiles(docCD).Select(a => a.Title));
			// These filters differ from the titles in case, word order and word form, yet "CD
			// Final" and the Underwriting Notes document still match while Closing Disclosure does
			// not.
			map.DocFilter = "UNDERWRITER notes";
			map.FileFilter = "final cd";
			Assert.False(map.DocFilterMatches(docCD));
			Assert.True(map.DocFilterMatches(docNotes));
			Assert.Equal(new[] { "CD Final" }, map.GetMatchingFiles(docCD).Select(a => a.Title));
			Assert.Empty(map.GetMatchingFiles(docNotes));

			// Title matching ignores case and leading or trailing spaces.
			var match = new RecSETTINGS.RecOneDocMap_EncompassDocMatch { DocTitle = "  closing DISCLOSURE " };
			Assert.True(match.DocTitleMatches(docCD));
			Assert.False(match.DocTitleMatches(docNotes));
			loan.Close();
		}

		[Fact]
		public void MoveUpDown_KeepsSelectedBlockAtEitherEnd()
		{
			TestUtil.UI(() =>
			{
				List<string> lst = new List<string> { "a", "b", "c", "d" };
				using (Form frm = new Form())
				{
					ListView lv = new ListView { MultiSelect = true };
					frm.Controls.Add(lv);
					frm.Show();
					// move rebuilds the list view from lst, naming each item by its index and
					// selecting the indexes in arrSel. It then runs the mover and returns the new
					// order of lst followed by the names of the selected items.
					Func<Action<ListView, List<string>>, int[], string> move = (mover, arrSel) =>
					{
						lv.Items.Clear();
						for (int i = 0; i < lst.Count; i++)
							lv.Items.Add(new ListViewItem(lst[i]) { Name = i.ToString(), Selected = Array.IndexOf(arrSel, i) >= 0 });
						mover(lv, lst);
						return string.Concat(lst) + " " + string.Join(",", lv.SelectedItems.Cast<ListViewItem>().Select(x => x.Name));
					};
					// A selected block already at the top stays where it is.
					Assert.Equal("abcd 0,1", move(UtilsUI.ListViewMoveUp, new[] { 0, 1 }));
					// With items 0 and 2 selected, "a" stays at the top and "c" moves up one,
					// giving acbd with positions 0 and 1 selected.
					Assert.Equal("acbd 0,1", move(UtilsUI.ListViewMoveUp, new[] { 0, 2 }));
					// A selected block already at the bottom stays where it is.
					Assert.Equal("acbd 2,3", move(UtilsUI.ListViewMoveDown, new[] { 2, 3 }));
					// Moving items 0 and 1 down gives bacd with positions 1 and 2 selected.
					Assert.Equal("bacd 1,2", move(UtilsUI.ListViewMoveDown, new[] { 0, 1 }));
				}
			});
		}

		// ----------------------------------------------------------

		private static void WithPlugin(Action<ElteVel.FormPlugin> test)
		{
			// loan is declared outside the UI call so that the finally block can close it.
			Loan loan = null;
			try
			{
				TestUtil.UI(() =>
				{
					loan = TestUtil.OpenLoan(TestUtil.NewSession(), "1001");
					// The loan is locked before the plug-in is attached.
					loan.Lock();
					var plugin = new ElteVel.FormPlugin();
					plugin.AttachForm(loan, "btnSettings");
					plugin.CreateControls();
					test(plugin);
				});
			}
			finally
			{
				if (loan != null) loan.Close();
			}
		}

		/// <summary>
		/// Clicks the form's btnSettings button, which opens the settings dialog.
		/// </summary>
		private static void ClickSettings(ElteVel.FormPlugin plugin)
		{
			((EllieMae.Encompass.Forms.Button)plugin.FindControl("btnSettings")).PerformClick();
		}

		/// <summary>
		/// Adds a field-map row and sets its export ID, its type by combo box index and its
		/// required flag.
		/// </summary>
		private static void AddFieldRow(Form f, string sExportID, int nType, bool bRequired)
		{
			T<Button>(f, "btnFieldMapAdd").PerformClick();
			T<TextBox>(f, "txtExportFieldID").Text = sExportID;
			T<ComboBox>(f, "cboMapType").SelectedIndex = nType;
			T<CheckBox>(f, "chkRequiredField").Checked = bRequired;
		}

		/// <summary>
		/// Each field-ID control holds a txtField box, and the text is typed into that box.
		/// </summary>
		private static void FieldText(Form f, string sCtrl, string sFieldID)
		{
			T<TextBox>(T<Control>(f, sCtrl), "txtField").Text = sFieldID;
		}

		/// <summary>
		/// Finds a control by name among all nested children; First throws if no control has that
		/// name.
		/// </summary>
		private static C T<C>(Control parent, string sName) where C : Control
		{
			return TestUtil.Find<C>(parent, sName);
		}
	}
}
