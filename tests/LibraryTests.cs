/*
 * Tests the shared UI controls and the ACL record against a read-only admin session on the sample
 * data. That session is created on first use and shared through a static field. Controls are
 * placed in a shown form by Host, found by name, and driven by clicks, checks and protected event
 * methods invoked through Raise. Each dialog a click opens is answered by a handler registered
 * beforehand with TestUtil.OnNextDialog. Tests that use the cached field or folder lists reset
 * those static caches before and after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelroRen.LoanFolders;
using BelroRen.PersonaList1;
using BelroRen.UI;
using BelroRen.UserPersonaACL;
using EllieMae.Encompass.BusinessObjects.Users;
using EllieMae.Encompass.Client;
using Xunit;

namespace LoanExport.Tests
{
	public class LibraryTests
	{
		/// <summary>
		/// Shared by every test in the class, since none of them change the data.
		/// </summary>
		static Session s_session;

		// A read-only session on the sample data (these tests change nothing in it).
		static Session SESSION
		{
			get
			{
				if (s_session == null)
				{
					s_session = TestUtil.NewSession("admin", TestUtil.SampleDataFolder);
				}
				return s_session;
			}
		}

		static Form Host(Control ctrl)
		{
			// The control fills an 800x600 form; callers dispose the returned form with using.
			Form frm = new Form { Width = 800, Height = 600 };
			ctrl.Dock = DockStyle.Fill;
			frm.Controls.Add(ctrl);
			frm.Show();
			return frm;
		}

		static ListView LV(Control parent, string sName) { return TestUtil.Find<ListView>(parent, sName); }
		static void Click(Control parent, string sName) { TestUtil.Find<Button>(parent, sName).PerformClick(); }
		static string[] Texts(ListView lv) { return lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }
		static ListViewItem Row(ListView lv, string sText) { return lv.Items.Cast<ListViewItem>().First(i => i.Text == sText); }
		static ListView Personas(Control dlg, string sList) { return LV(TestUtil.Find<Control>(dlg, sList), "lvPersonas"); }

		static void Raise(Control ctrl, string sMethod, EventArgs e)
		{
			// The method is looked up by name and by the exact runtime type of e, so a
			// ColumnClickEventArgs finds OnColumnClick.
			ctrl.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(ctrl, new object[] { e });
		}

		[Fact]
		public void RecAcl_BypassThenUserRuleThenPersonaRules()
		{
			User lofficer = SESSION.Users.GetUser("lofficer"), closer = SESSION.Users.GetUser("closer");
			RecACL acl = new RecACL();
			// Bypass ids match trimmed and without case.
			acl.lstBypassUsers = new List<string> { " LOfficer " };
			Assert.True(acl.IsUserBypassed(lofficer));
			Assert.False(acl.IsUserBypassed(closer));

			// both have Loan Officer; closer also has the "without" persona Closer
			acl.lstPersonaACL = new List<RecACL.RecPersonaAccess> { new RecACL.RecPersonaAccess() };
			acl.lstPersonaACL[0].lstForPersonas.Add("Loan Officer");
			acl.lstPersonaACL[0].lstWithoutPersonas.Add("closer");
			Assert.True(acl.IsUserOrPersonaSet(lofficer));
			// The "without" persona, matched without case, excludes closer even though closer has
			// the "for" persona; admin matches no rule.
			Assert.False(acl.IsUserOrPersonaSet(closer));
			Assert.False(acl.IsUserOrPersonaSet(SESSION.Users.GetUser("admin")));

			// A user rule, with its id trimmed and case ignored, grants closer access despite the
			// persona rule.
			acl.lstUserACL = new List<RecACL.RecUserAccess> { new RecACL.RecUserAccess { UserID = "CLOSER " } };
			Assert.True(acl.IsUserOrPersonaSet(closer));
		}

		[Fact]
		public void RecAcl_GetCopyKeepsEveryList()
		{
			RecACL acl = new RecACL();
			acl.lstBypassUsers = new List<string> { "admin" };
			acl.lstUserACL = new List<RecACL.RecUserAccess> { new RecACL.RecUserAccess { UserID = "uwriter" } };
			acl.lstPersonaACL = new List<RecACL.RecPersonaAccess> { new RecACL.RecPersonaAccess() };
			acl.lstPersonaACL[0].lstForPersonas.Add("Closer");
			acl.lstPersonaACL[0].lstWithoutPersonas.Add("Underwriter");

			RecACL copy = acl.GetCopy();
			// Persona rule records are new objects, while their lists keep the same entries.
			Assert.NotSame(acl.lstPersonaACL[0], copy.lstPersonaACL[0]);
			Assert.Equal(new[] { "admin" }, copy.lstBypassUsers);
			Assert.Equal("uwriter", copy.lstUserACL.Single().UserID);
			Assert.Equal(new[] { "Closer" }, copy.lstPersonaACL.Single().lstForPersonas);
			Assert.Equal(new[] { "Underwriter" }, copy.lstPersonaACL.Single().lstWithoutPersonas);
		}

		[Fact]
		public void CtrlUsersAndPersonas_DialogsEditTheAcl()
		{
			TestUtil.UI(() =>
			{
				RecACL acl = new RecACL();
				CtrlUsersAndPersonas ctrl = new CtrlUsersAndPersonas();
				using (Host(ctrl))
				{
					// The control edits acl directly, so each dialog result below shows up in it.
					ctrl.SetDATA(SESSION, acl, new RecUIParams("Export"));

					TestUtil.OnNextDialog(f => { Row(LV(f, "lvUsers"), "lofficer").Selected = true; Click(f, "btnOK"); });
					Click(ctrl, "btnBypassAdd");
					Assert.Equal(new[] { "lofficer" }, acl.lstBypassUsers);

					// the bypassed user is hidden; a double-click chooses
					TestUtil.OnNextDialog(f =>
					{
						ListView lv = LV(f, "lvUsers");
						Assert.Equal(new[] { "admin", "closer", "uwriter" }, Texts(lv));
						Row(lv, "uwriter").Selected = true;
						Raise(lv, "OnDoubleClick", EventArgs.Empty);
					});
					Click(ctrl, "btnUserAccessAdd");
					Assert.Equal("uwriter", acl.lstUserACL.Single().UserID);

					TestUtil.OnNextDialog(f =>
					{
						Row(Personas(f, "ctrlForPersonas"), "Loan Officer").Checked = true;
						Row(Personas(f, "ctrlWithoutPersonas"), "Closer").Checked = true;
						Click(f, "btnOK");
					});
					Click(ctrl, "btnPersonaAccessAdd");
					RecACL.RecPersonaAccess pa = acl.lstPersonaACL.Single();
					Assert.Equal(new[] { "Loan Officer" }, pa.lstForPersonas);
					Assert.Equal(new[] { "Closer" }, pa.lstWithoutPersonas);

					// Cancel leaves the rule as it was; OK changes the stored record itself
					Row(LV(ctrl, "lvPersonaAccesss"), "Loan Officer").Selected = true;
					TestUtil.OnNextDialog(f => { Row(Personas(f, "ctrlForPersonas"), "Closer").Checked = true; Click(f, "btnCancel"); });
					// Cancel leaves the "for" list as it was.
					Click(ctrl, "btnPersonaAccessEdit");
					Assert.Equal(new[] { "Loan Officer" }, pa.lstForPersonas);
					TestUtil.OnNextDialog(f => { Row(Personas(f, "ctrlForPersonas"), "Underwriter").Checked = true; Click(f, "btnOK"); });
					Click(ctrl, "btnPersonaAccessEdit");
					Assert.Same(pa, acl.lstPersonaACL.Single());
					Assert.Equal(new[] { "Loan Officer", "Underwriter" }, pa.lstForPersonas);

					// Removing the selected bypass row also empties acl's list.
					Row(LV(ctrl, "lvBypass"), "lofficer").Selected = true;
					Click(ctrl, "btnBypassRem");
					Assert.Empty(acl.lstBypassUsers);
				}
			});
		}

		[Fact]
		public void FrmFieldLookup_KeywordsSortAndOK()
		{
			TestUtil.UI(() =>
			{
				// Clears the static field list so that the lookup loads it from this session.
				TestUtil.ResetCache(typeof(FrmFieldLookup), "lstStandardAndVirtual");
				FrmFieldLookup frm = new FrmFieldLookup(SESSION, null);
				frm.sFilter = "borrower name";
				TestUtil.OnNextDialog(f =>
				{
					ListView lv = LV(f, "lvFields");
					// The list is virtual, so rows are read by index up to VirtualListSize; column
					// 1 holds the field id.
					Func<string> ids = () => string.Join(" ", Enumerable.Range(0, lv.VirtualListSize).Select(i => lv.Items[i].SubItems[1].Text));
					// Every keyword must appear, so only the borrower name fields remain.
					Assert.Equal("4000 4001 4002 4004 4005 4006", ids());
					Raise(lv, "OnColumnClick", new ColumnClickEventArgs(3));    // by description
					Assert.Equal("4000 4002 4001 4004 4006 4005", ids());
					// After the description sort, row 1 is 4002, which becomes SELECTED_FIELD_ID.
					lv.Items[1].Selected = true;
					Click(f, "btnOK");
				});
				Assert.Equal(DialogResult.OK, frm.ShowDialog());
				Assert.Equal("4002", frm.SELECTED_FIELD_ID);

				// a later dialog that asks for multi-instance fields gets them
				frm = new FrmFieldLookup(SESSION, null, null, "milestone date", true);
				TestUtil.OnNextDialog(f =>
				{
					ListView lv = LV(f, "lvFields");
					// Any count other than exactly one match makes the comparison fail.
					Assert.Equal("LOG.MS.DATE", lv.VirtualListSize == 1 ? lv.Items[0].SubItems[1].Text : "");
					Click(f, "btnCancel");
				});
				frm.ShowDialog();
				// Reset again so that later tests start without this list.
				TestUtil.ResetCache(typeof(FrmFieldLookup), "lstStandardAndVirtual");
			});
		}

		[Fact]
		public void CtrlFieldAndLookup_CheckAndLookup()
		{
			TestUtil.UI(() =>
			{
				TestUtil.ResetCache(typeof(FrmFieldLookup), "lstStandardAndVirtual");
				CtrlFieldAndLookup ctrl = new CtrlFieldAndLookup();
				int nChanges = 0;
				ctrl.OnChange += delegate { nChanges++; };
				using (Host(ctrl))
				{
					TextBox txt = TestUtil.Find<TextBox>(ctrl, "txtField");
					// OnChange can arrive after SetFieldID returns, so the count is awaited before
					// the color is read.
					ctrl.SetFieldID(SESSION, "NO.SUCH.FIELD");
					Assert.True(TestUtil.WaitFor(() => nChanges == 1));
					Assert.Equal(System.Drawing.Color.Red, txt.ForeColor);
					// An unknown id turns the text red and gives no descriptor.
					Assert.Null(ctrl.GetFieldDescriptor());

					TestUtil.OnNextDialog(f =>
					{
						ListView lv = LV(f, "lvFields");
						int i = Enumerable.Range(0, lv.VirtualListSize).First(n => lv.Items[n].SubItems[1].Text == "1109");
						lv.Items[i].Selected = true;
						Click(f, "btnOK");
					});
					Click(ctrl, "btnLookup");
					// The id is set as soon as the dialog closes; the second OnChange and the
					// normal color are awaited.
					Assert.Equal("1109", ctrl.GetFieldID());
					Assert.True(TestUtil.WaitFor(() => nChanges == 2));
					Assert.NotEqual(System.Drawing.Color.Red, txt.ForeColor);
					Assert.Equal("1109", ctrl.GetFieldDescriptor().FieldID);
				}
				TestUtil.ResetCache(typeof(FrmFieldLookup), "lstStandardAndVirtual");
			});
		}

		[Fact]
		public void CtrlLoanFolders_CountsAndChecks()
		{
			TestUtil.UI(() =>
			{
				// Clears the static folder list so that it is loaded from this session.
				TestUtil.ResetCache(typeof(CtrlLoanFolders), "lstAllFolders");
				List<string> lst = new List<string> { "closed loans" };
				CtrlLoanFolders ctrl = new CtrlLoanFolders();
				using (Host(ctrl))
				{
					ctrl.SetData(SESSION, lst);
					ListView lv = LV(ctrl, "lvFolders");
					// Each row gives folder name, loan count and whether the folder is in the
					// list, matched without case.
					Assert.Equal(new[] { "(Archive) 1 False", "Closed Loans 2 True", "My Pipeline 3 False" },
						lv.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text + " " + i.Checked));
					lv.Items[2].Checked = true;
					lv.Items[1].Checked = false;
					// Unchecking Closed Loans removed the lowercase "closed loans" entry, and
					// checking My Pipeline added its display name.
					Assert.Equal(new[] { "My Pipeline" }, lst);
				}
				TestUtil.ResetCache(typeof(CtrlLoanFolders), "lstAllFolders");
			});
		}

		[Fact]
		public void CtrlSelectUser_FilterAndHiddenUsers()
		{
			TestUtil.UI(() =>
			{
				CtrlSelectUser ctrl = new CtrlSelectUser();
				using (Host(ctrl))
				{
					// ADMIN hides admin despite the case difference, and closer starts selected.
					ctrl.INIT(SESSION, new List<string> { "ADMIN" }, "closer");
					ListView lv = LV(ctrl, "lvUsers");
					Assert.Equal(new[] { "closer", "lofficer", "uwriter" }, Texts(lv));
					Assert.Equal("closer", ctrl.GetSelectedUserID());

					// The filter matches persona names: closer and lofficer both have Loan
					// Officer, and uwriter does not.
					TestUtil.Find<TextBox>(ctrl, "txtFilter").Text = "loan officer";
					Assert.Equal(new[] { "closer", "lofficer" }, Texts(lv));
				}
			});
		}

		[Fact]
		public void CtrlPersonaList_ChecksEditTheList()
		{
			TestUtil.UI(() =>
			{
				List<string> lst = new List<string> { "UNDERWRITER" };
				CtrlPersonaList ctrl = new CtrlPersonaList();
				using (Host(ctrl))
				{
					ctrl.SetData(SESSION, lst);
					ListView lv = LV(ctrl, "lvPersonas");
					Assert.Equal(new[] { "Underwriter" }, lv.CheckedItems.Cast<ListViewItem>().Select(i => i.Text));
					Assert.Equal(new[] { "UNDERWRITER" }, lst);

					// A check change rewrites the list from the checked rows with their display
					// names, so UNDERWRITER becomes Underwriter.
					Row(lv, "Quality Control").Checked = true;
					Assert.Equal(new[] { "Underwriter", "Quality Control" }, lst);
					Row(lv, "Underwriter").Checked = false;
					Assert.Equal(new[] { "Quality Control" }, lst);
				}
			});
		}
	}
}
