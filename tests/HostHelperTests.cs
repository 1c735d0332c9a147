/*
 * Checks helper code against sample-data sessions: the RDB field checker and the export loan query
 * with its folders and filters. They also cover value comparison by field format, date strings and
 * setting fields with business rules off. Other tests read and write non-public document and
 * condition members, look up users, personas and milestones, and translate condition prior-to
 * codes. The last test covers the keyword matcher. Tests that need a session start their own
 * through TestUtil.NewSession, and the query test commits its loan edits through that session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelroRen;
using BelroRen.Encompass;
using DalraLor;
using EllieMae.Encompass.BusinessObjects;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Loans.Logging;
using EllieMae.Encompass.BusinessObjects.Loans.Templates;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.Query;
using Xunit;

namespace LoanExport.Tests
{
	public class HostHelperTests
	{
		[Fact]
		public void RDBFieldChecker_PrefixCaseAndListMessage()
		{
			// a load that fails (a session not started) leaves nothing cached
			TestUtil.ResetCache(typeof(RDBFieldChecker), "hashRdbFieldIDs");
			Assert.Throws<NullReferenceException>(() => RDBFieldChecker.CheckFieldDontThrow(new Session(), "364"));
			Session session = TestUtil.NewSession();
			// Letter case, a leading "fields." and trailing blanks are ignored when matching.
			Assert.True(RDBFieldChecker.CheckFieldDontThrow(session, "fields.cx.dd.export "));
			Assert.True(RDBFieldChecker.CheckFieldDontThrow(session, "MS.FUN"));
			// CX.DD.NOTES is a valid field id, as the persona test below shows, but it is not in
			// the RDB, so this returns false instead of throwing.
			Assert.False(RDBFieldChecker.CheckFieldDontThrow(session, "CX.DD.NOTES"));
			Assert.Equal("Field [4001] does not exist in RDB", Assert.Throws<Exception>(() => RDBFieldChecker.CheckFieldThrowOnError(session, "4001")).Message);
			RDBFieldChecker.CheckFieldListThrowOnError(session, new List<string> { "364", "Fields.2000" });
			// One missing id gives the single-field message. Two or more give a list in input
			// order, after a blank line, with one id per line.
			Assert.Equal("Field [4001] does not exist in RDB", Assert.Throws<Exception>(() =>
				RDBFieldChecker.CheckFieldListThrowOnError(session, new List<string> { "364", "4001" })).Message);
			Assert.Equal("Fields do not exist in RDB:\r\n\r\n4001\r\nCX.DD.NOTES", Assert.Throws<Exception>(() =>
				RDBFieldChecker.CheckFieldListThrowOnError(session, new List<string> { "4001", "364", "CX.DD.NOTES" })).Message);
		}

		[Fact]
		public void GetLoans_FoldersFiltersAndSort()
		{
			Session session = TestUtil.NewSession();
			RecSETTINGS settings = TestUtil.Settings(session);
			// Joins folder:number pairs in returned order, so both order and content are compared.
			Func<RecOneLoanSummary.QueryType, string> list = q => string.Join(" ",
				RecOneLoanSummary.GetLoans(session, settings, q).Select(r => r.LoanFolder + ":" + r.LoanNumber));
			// ForExport sorts by folder, then by number. ErrorsOnly keeps only 1005, the loan with
			// an export error stored.
			Assert.Equal("Closed Loans:1002 Closed Loans:1003 My Pipeline:1001 My Pipeline:1005", list(RecOneLoanSummary.QueryType.ForExport));
			RecOneLoanSummary rec = RecOneLoanSummary.GetLoans(session, settings, RecOneLoanSummary.QueryType.ErrorsOnly).Single();
			Assert.Equal(new[] { "1005", "Lee", "X", "Missing Files: Appraisal" }, new[] { rec.LoanNumber, rec.LastName, rec.ExportX, rec.ExportError });
			Assert.Equal("04/05/2024", UtilsE.DateStr(RecOneLoanSummary.GetLoans(session, settings, RecOneLoanSummary.QueryType.ForExport)[0].FundedDate, "MM/dd/yyyy"));

			// After these three committed edits, ForExport keeps only 1003 and ErrorsOnly is
			// empty.
			foreach (string[] arr in new[] { new[] { "1001", "2000", "INV-1" }, new[] { "1002", "CX.DD.EXPORT.SUCCESS", "X" }, new[] { "1005", "CX.DD.EXPORT", "" } })
			{
				Loan loan = TestUtil.OpenLoan(session, arr[0]);
				loan.Lock();
				loan.Fields[arr[1]].Value = arr[2];
				loan.Commit();
				loan.Close();
			}
			Assert.Equal("Closed Loans:1003", list(RecOneLoanSummary.QueryType.ForExport));
			Assert.Equal("", list(RecOneLoanSummary.QueryType.ErrorsOnly));

			// The folder name matches without case: "archive" selects Archive.
			settings.lstLoanFolders = new List<string> { "archive" };
			Assert.Equal("Archive:1006", list(RecOneLoanSummary.QueryType.ForExport));
			// An error field id that is not in the RDB makes the query throw the checker's
			// message.
			settings.EncompassFieldID_Error = "CX.DD.NOTES";
			Assert.Equal("Field [CX.DD.NOTES] does not exist in RDB", Assert.Throws<Exception>(() => list(RecOneLoanSummary.QueryType.ForExport)).Message);
			settings.lstLoanFolders.Clear();
			// The query refuses an empty folder list.
			Assert.Equal("Please set up batch loan folders", Assert.Throws<Exception>(() => list(RecOneLoanSummary.QueryType.ForExport)).Message);
		}

		[Fact]
		public void FieldEqualsToValue_ByFormat()
		{
			Loan loan = TestUtil.OpenLoan(TestUtil.NewSession(), "1001");
			// A null error text makes bad input return false, where the "bad number" case below
			// throws.
			Func<string, string, bool> eq = (sID, sValue) => UtilsE.FieldEqualsToValue(loan, sID, sValue, null);
			// Text compares trimmed and without case.
			Assert.True(eq("4002", " smith "));
			// Field 364 compares as text, so a leading zero makes the values differ.
			Assert.False(eq("364", "01001"));
			// Numeric fields ignore group separators and compare the exact value, so one cent more
			// fails.
			Assert.True(eq("1109", "350,000"));
			Assert.False(eq("1109", "350000.01"));
			Assert.True(eq("4", "360.00"));
			// With a message given, unparsable input throws that message; with null it returns
			// false.
			Assert.Equal("bad number", Assert.Throws<Exception>(() => UtilsE.FieldEqualsToValue(loan, "3", "6,1x", "bad number")).Message);
			Assert.False(eq("3", "6,1x"));
			// Dates compare by day, so the next day fails.
			Assert.True(eq("748", "2024-03-15"));
			Assert.False(eq("748", "2024-03-16"));
			// The SSN and phone inputs match with spaces or dots between their digit groups, and a
			// changed digit fails.
			Assert.True(eq("65", "123 45 6789"));
			Assert.True(eq("66", "217.555.0101"));
			Assert.False(eq("66", "217.555.0102"));
			// A ZIP+4 entry matches, while a different 5-digit zip does not.
			Assert.True(eq("15", "62701-9999"));
			Assert.False(eq("15", "62702"));
		}

		[Fact]
		public void DateStr_DateTextNullAndGarbage()
		{
			// DateStr2 adds a 24-hour time. DateStr1 parses text, and returns an empty string for
			// both null and unparsable input.
			Assert.Equal("03/15/2024 14:05", UtilsE.DateStr2(new DateTime(2024, 3, 15, 14, 5, 0)));
			Assert.Equal("03/15/2024", UtilsE.DateStr1("2024-03-15T10:00:00"));
			Assert.Equal("2024", UtilsE.DateStr(new DateTime(2024, 1, 2), "yyyy"));
			Assert.Equal("", UtilsE.DateStr1(null));
			Assert.Equal("", UtilsE.DateStr1("not a date"));
		}

		[Fact]
		public void SetFieldNoRules_RestoresRulesFlagAndKeepsMessage()
		{
			Session session = TestUtil.NewSession();
			Loan loan = TestUtil.OpenLoan(session, "1001");
			// "$1,500" is stored as 1500.00, and the rules flag is back on afterwards.
			UtilsE.SetFieldNoRules(loan, "1109", "$1,500");
			Assert.Equal("1500.00", loan.Fields["1109"].UnformattedValue);
			Assert.True(loan.BusinessRulesEnabled);
			// A rejected value throws a message with id, format and value, and the flag is still
			// restored.
			Exception ex = Assert.Throws<Exception>(() => UtilsE.SetFieldNoRules(loan, "1109", "abc"));
			Assert.Equal("Invalid value for field '1109' (DECIMAL_2): abc", ex.Message);
			Assert.True(loan.BusinessRulesEnabled);

			// With rules already off, the flag stays off. The borrower-pair overload throws when
			// given a pair from another loan.
			loan.BusinessRulesEnabled = false;
			UtilsE.SetFieldNoRules(loan, "4000", loan.BorrowerPairs[0], "Jim");
			Assert.Equal("Jim", loan.Fields["4000"].UnformattedValue);
			Assert.Throws<Exception>(() => UtilsE.SetFieldNoRules(loan, "4000", TestUtil.OpenLoan(session, "1002").BorrowerPairs[0], "X"));
			Assert.False(loan.BusinessRulesEnabled);
		}

		[Fact]
		public void DocumentAndConditionHelpers_ReadNonPublicMembers()
		{
			Session session = TestUtil.NewSession();
			Loan loan = TestUtil.OpenLoan(session, "1001");
			// The title matches without case.
			TrackedDocument doc = UtilsE.AllDocumentsWithTitle(loan, "appraisal").Single();
			Assert.Equal("Full appraisal of the property", UtilsE.Doc_GetDescription(doc));
			// A null description reads back as empty.
			UtilsE.Doc_SetDescription(doc, null);
			Assert.Equal("", UtilsE.Doc_GetDescription(doc));
			Assert.Equal(new[] { "CD Draft", "CD Final" }, UtilsE.AllAttachmentsForDoc(loan, "Closing Disclosure").Select(a => a.Title));
			// An unknown title gives an empty list rather than null.
			Assert.Equal(0, UtilsE.AllAttachmentsForDoc(loan, "None").Count);

			// The new attachment goes before the existing Appraisal Report.
			Attachment att = loan.Attachments.AddObjectImage(new DataObject(new byte[] { 1 }), "png");
			UtilsE.AddAttachmentToTheTopOfDoc(doc, att);
			Assert.Equal(new[] { "Image", "Appraisal Report" }, doc.GetAttachments().Select(a => a.Title));

			TrackedDocument cd = UtilsE.AllDocumentsWithTitle(loan, "Closing Disclosure")[0];
			// Access goes to every role except the one passed, matched without case: LO and CL
			// remain.
			UtilsE.Doc_SetAccessForEveryone(loan, cd, "uw");
			Assert.Equal(new[] { "LO", "CL" }, cd.RoleAccessList.Select(r => r.Abbreviation));
			TrackedDocument photos = UtilsE.AllDocumentsWithTitle(loan, "Property Photos")[0];
			// Every role gets access, and the extra abbreviation OTH is added last.
			UtilsE.Doc_SetAccessForEveryoneAndOthers(loan, photos, "OTH");
			Assert.Equal(new[] { "LO", "UW", "CL", "OTH" }, photos.RoleAccessList.Select(r => r.Abbreviation));

			UnderwritingCondition cond = loan.Log.UnderwritingConditions[1];
			Assert.Equal(10, UtilsE.Cond_GetDaysTillDue(cond));
			Assert.Equal("Insurance Agent", UtilsE.Cond_GetRequestedFrom(cond));
			UtilsE.Cond_SetDaysTillDue(cond, 2);
			UtilsE.Cond_SetRequestedFrom(cond, null);
			Assert.Equal(2, UtilsE.Cond_GetDaysTillDue(cond));
			// A null requested-from reads back as null, unlike a null document description, which
			// reads back as empty.
			Assert.Null(UtilsE.Cond_GetRequestedFrom(cond));
		}

		[Fact]
		public void PersonaMilestoneAndFieldIdChecks()
		{
			Session session = TestUtil.NewSession();
			var admin = UtilsE.GetUser(session, "admin");
			var lo = UtilsE.GetUser(session, "lofficer");
			var uw = UtilsE.GetUser(session, "uwriter");
			var closer = UtilsE.GetUser(session, "closer");
			Assert.Null(UtilsE.GetUser(session, "nobody"));
			// admin and uwriter pass both checks; lofficer and closer fail.
			Assert.Equal(new[] { true, true, false, false }, new[] { admin, uw, lo, closer }.Select(UtilsE.IsUserAdminUnderwriterQC));
			Assert.Equal(new[] { true, true, false }, new[] { admin, uw, closer }.Select(UtilsE.IsUserAdminOrQC));
			// A substring match without case passes, but UserHasPersona needs the whole persona
			// name, also without case.
			Assert.True(UtilsE.UserPersonaContains(closer, "OFFICER"));
			Assert.False(UtilsE.UserHasPersona(closer, "officer"));
			Assert.True(UtilsE.UserHasPersona(closer, "loan OFFICER"));
			// List entries are trimmed and must match a whole name; a partial name or a null list
			// gives false.
			Assert.True(UtilsE.IsUserPersonaInList(closer, new List<string> { " loan officer ", "Nobody", "nobody" }));
			Assert.False(UtilsE.IsUserPersonaInList(lo, new List<string> { "Loan" }));
			Assert.False(UtilsE.IsUserPersonaInList(lo, null));
			Assert.Equal("Quality Control; Underwriter", UtilsE.GetUserPersonas(uw, "; "));
			// A null list counts as all personas existing, and each name must match a persona in
			// full, without case.
			Assert.True(UtilsE.AllPersonasInListExist(session, new List<string> { "closer", "UNDERWRITER" }) && UtilsE.AllPersonasInListExist(session, null));
			Assert.False(UtilsE.AllPersonasInListExist(session, new List<string> { "Closer", "Under" }));
			// Milestone names match without case.
			Assert.True(UtilsE.MilestoneExists(session, "processing"));
			Assert.False(UtilsE.MilestoneExists(session, "Pre-Approval"));
			Assert.True(UtilsE.IsValidFieldIDList(session, new List<string> { "4000", "cx.dd.notes" }) && UtilsE.IsValidFieldIDList(session, null));
			Assert.False(UtilsE.IsValidFieldIDList(session, new List<string> { "4000", "NOPE" }));
		}

		[Fact]
		public void TranslateTemplates_CodesAndTemplates()
		{
			Session session = TestUtil.NewSession();
			// For every ConditionPriorTo code, going from a lower-cased id to a name and from the
			// upper-cased name back to an id returns the code, so both directions ignore case.
			foreach (string sCode in Enum.GetNames(typeof(TranslateTemplates.ConditionPriorTo)))
				Assert.Equal(sCode, TranslateTemplates.PriorTo_NameToID(TranslateTemplates.PriorTo_IDtoName(sCode.ToLower()).ToUpper()));
			Assert.Equal("Funding", TranslateTemplates.PriorTo_IDtoName("ptf"));
			// An unknown code becomes "U-" plus the code, and NameToID gives such a name back
			// unchanged.
			Assert.Equal("U-XYZ", TranslateTemplates.PriorTo_IDtoName("XYZ"));
			Assert.Equal("U-XYZ", TranslateTemplates.PriorTo_NameToID("U-XYZ"));
			// Blank and null inputs all give empty strings.
			Assert.Equal("", TranslateTemplates.PriorTo_IDtoName(" ") + TranslateTemplates.PriorTo_NameToID(null) + TranslateTemplates.EmptyIfNull(null));
			Assert.Equal("YesNo", TranslateTemplates.BoolYN(true) + TranslateTemplates.BoolYN(false));
			Assert.Equal("|UW", TranslateTemplates.RoleAbbr(null) + "|" + TranslateTemplates.RoleAbbr(session.Loans.Roles[1]));
			var templates = session.Loans.DocumentTemplates;
			Assert.Equal(new[] { "Needed", "Standard Form", "Custom Form" }, templates.Select(TranslateTemplates.DocTmpl_Type));
			Assert.Equal(new[] { "Full appraisal of the property", "Final closing disclosure", "" }, templates.Select(TranslateTemplates.DocTmpl_GetDescription));
			// The helper in UtilsE must return the same descriptions as TranslateTemplates.
			Assert.Equal(templates.Select(TranslateTemplates.DocTmpl_GetDescription), templates.Select(UtilsE.DocTmpl_GetDescription));
		}

		[Fact]
		public void KeywordMatcher_AllKeywordsAsSubstrings()
		{
			// Keywords are split on spaces only and must each occur as a substring, ignoring case.
			// A tab stays inside a keyword, and null never matches.
			KeywordMatcher km = new KeywordMatcher("  loan   RATE ");
			Assert.True(km.IsSet());
			Assert.True(km.Matches("Rates of the LOANS"));
			Assert.False(km.Matches("loan only"));
			Assert.False(km.Matches(null));
			Assert.False(new KeywordMatcher("a\tb").Matches("a b"));
			Assert.True(new KeywordMatcher("a\tb").Matches("xa\tby"));
			// A matcher with no keywords is not set and matches any non-null text.
			KeywordMatcher empty = new KeywordMatcher("   ");
			Assert.False(empty.IsSet());
			Assert.True(empty.Matches(""));
			Assert.False(empty.Matches(null));
		}
	}
}
