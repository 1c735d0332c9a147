/*
 * Tests the field-map special functions and the loan export processor against loans from a fresh
 * temp copy of the sample data. Each test starts its own session with TestUtil.NewSession, so
 * edits to loans or settings stay inside that test's copy. Special functions are called by name
 * through ExecSpecialFunction, and the static helpers are used to list them, check that they exist
 * and read their required fields. The processor tests build a LOAN_EXPORT_PROCESSOR from the saved
 * settings and a loan, call ReadLoanData, and then check dictFieldValues, the document lists and
 * the merged PDF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BelroRen;
using BelroRen.Encompass;
using DalraLor;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Client;
using iTextSharp.text.pdf;
using Xunit;

namespace LoanExport.Tests
{
	public class ProcessorTests
	{
		/// <summary>
		/// Builds one field-map row with the same string in EncompassFieldID, FixedValue and
		/// SpecialFunction, so the row works whichever of the three its MapType selects; for
		/// example, Map("loan_number", Value, "dup", true) is a required fixed value "dup".
		/// </summary>
		static RecSETTINGS.RecOneFieldMap Map(string sExportID, RecSETTINGS.FieldMapType type, string s, bool bRequired)
		{
			return new RecSETTINGS.RecOneFieldMap { ExportFieldID = sExportID, MapType = type, EncompassFieldID = s, FixedValue = s, SpecialFunction = s, RequiredField = bRequired };
		}

		/// <summary>
		/// Counts the pages of an in-memory PDF with iTextSharp's PdfReader and closes the reader
		/// before it returns the count.
		/// </summary>
		static int Pages(byte[] arrPdf)
		{
			PdfReader reader = new PdfReader(arrPdf);
			int n = reader.NumberOfPages;
			reader.Close();
			return n;
		}

		[Fact]
		public void SpecialFunctions_OnSampleLoans()
		{
			Session session = TestUtil.NewSession();
			// Each call of run opens the loan through OpenLoan, wraps it in a new
			// FIELD_MAP_FUNCTIONS and calls the function by its name.
			Func<string, string, string> run = (sLoan, sFunc) => new FIELD_MAP_FUNCTIONS(TestUtil.OpenLoan(session, sLoan)).ExecSpecialFunction(sFunc);
			// Loans 1001, 1002, 1003 and 1005 translate to the purpose codes P, R, R and P, in
			// that order.
			Assert.Equal("P R R P", string.Join(" ", new[] { "1001", "1002", "1003", "1005" }.Select(s => run(s, "Special_LoanPurposeTranslation"))));
			Loan loan = TestUtil.OpenLoan(session, "1004");
			// Field 19 of loan 1004 is set to "Other", and the translation is expected to pass
			// that value through unchanged; here the method is called directly, not by name.
			loan.Fields["19"].Value = "Other";
			Assert.Equal("Other", new FIELD_MAP_FUNCTIONS(loan).Special_LoanPurposeTranslation());
			Assert.Equal("071000013 123456789012", run("1001", "Special_BankABANumber") + " " + run("1001", "Special_BankAccountNumber"));
			Assert.Equal("021000089 44002211", run("1002", "Special_BankABANumber") + " " + run("1002", "Special_BankAccountNumber"));
			Assert.Equal("John A Smith Jr|Smith Jr, John A|Jane Smith|Smith, Jane", string.Join("|", new[] {
				"Special_BorrFullName", "Special_BorrFullNameRev", "Special_CoBorrFullName", "Special_CoBorrFullNameRev" }.Select(s => run("1001", s))));
			Assert.Equal("Maria Garcia|Garcia, Maria", run("1002", "Special_BorrFullName") + "|" + run("1002", "Special_BorrFullNameRev"));
			// The file name starts with the loan number and the borrower's last name, followed by
			// an eight-digit and a six-digit group, so it is checked by pattern rather than as
			// exact text.
			Assert.Matches(@"^1001_Smith_\d{8}_\d{6}\.pdf$", run("1001", "Special_FtpFileName"));
			// An unknown function name must throw; any exception type passes.
			Assert.ThrowsAny<Exception>(() => run("1001", "Special_Nope"));
		}

		[Fact]
		public void SpecialFunctions_ListingRequiredFieldsAndExists()
		{
			TestUtil.UI(() =>
			{
				ComboBox cbo = new ComboBox();
				// Fills the combo box with the special function names and selects the name passed
				// in.
				FIELD_MAP_FUNCTIONS.EnumerateSpecialFunctionsInComboBox(cbo, "Special_BorrFullName");
				// The items are sorted ordinally before the comparison, so only the set of names
				// is checked, and it includes one empty entry.
				Assert.Equal(new[] { "", "Special_BankABANumber", "Special_BankAccountNumber", "Special_BorrFullName", "Special_BorrFullNameRev",
					"Special_CoBorrFullName", "Special_CoBorrFullNameRev", "Special_FtpFileName", "Special_LoanPurposeTranslation" },
					cbo.Items.Cast<string>().OrderBy(s => s, StringComparer.Ordinal));
				Assert.Equal("Special_BorrFullName", cbo.SelectedItem);
				// Selection is case-sensitive: the lower-case name leaves nothing selected.
				FIELD_MAP_FUNCTIONS.EnumerateSpecialFunctionsInComboBox(cbo, "special_borrfullname");
				Assert.Equal(-1, cbo.SelectedIndex);
			});
			Assert.Equal(new[] { "19" }, FIELD_MAP_FUNCTIONS.GetSpecialFunctionRequiredFields("Special_LoanPurposeTranslation"));
			// Entries after the first keep their leading space, for example " 4002", and are
			// compared exactly as returned.
			Assert.Equal(new[] { "364", " 4002" }, FIELD_MAP_FUNCTIONS.GetSpecialFunctionRequiredFields("Special_FtpFileName"));
			// An entry can carry a condition, such as " IF ESCROW: VEND.X396".
			Assert.Equal(new[] { "2001", " IF ESCROW: VEND.X396", " IF TITLE: VEND.X398" }, FIELD_MAP_FUNCTIONS.GetSpecialFunctionRequiredFields("Special_BankABANumber"));
			// ExecSpecialFunction is not treated as a special function, so it has no required
			// fields.
			Assert.Empty(FIELD_MAP_FUNCTIONS.GetSpecialFunctionRequiredFields("ExecSpecialFunction"));
			Assert.Empty(FIELD_MAP_FUNCTIONS.GetSpecialFunctionRequiredFields("Special_Nope"));
			Assert.True(FIELD_MAP_FUNCTIONS.CheckIfSpecialFunctionExists("Special_CoBorrFullNameRev"));
			// The existence check is case-sensitive as well.
			Assert.False(FIELD_MAP_FUNCTIONS.CheckIfSpecialFunctionExists("special_coborrfullnamerev"));
			Assert.False(FIELD_MAP_FUNCTIONS.CheckIfSpecialFunctionExists("Special_Nope"));
		}

		[Fact]
		public void ReadLoanData_ValuesDocsAndMergedPdf()
		{
			Session session = TestUtil.NewSession();
			RecSETTINGS settings = TestUtil.Settings(session);
			Loan loan = TestUtil.OpenLoan(session, "1001");
			List<string> lstProgress = new List<string>();
			LOAN_EXPORT_PROCESSOR proc = new LOAN_EXPORT_PROCESSOR(settings, loan);
			proc.OnUpdateProgress += s => lstProgress.Add(s);
			// ReadLoanData fills dictFieldValues, reads the mapped documents while raising
			// progress events, and records any missing required documents.
			proc.ReadLoanData();
			Assert.Equal("1001|John A Smith Jr|P|350000.00|62701|071000013|123456789012|LoanExport", string.Join("|", new[] {
				"loan_number", "borrower_name", "loan_purpose", "loan_amount", "property_zip", "bank_aba", "bank_account", "source" }.Select(s => proc.dictFieldValues[s])));
			// The file_name value from the field map equals what GetFtpFileName returns.
			Assert.Equal(proc.dictFieldValues["file_name"], proc.GetFtpFileName());
			// The last progress message names the fourth of four document maps.
			Assert.Equal("Reading Docs 4 of 4: Underwriting Notes", lstProgress.Last());
			Assert.Empty(proc.lstMissingRequiredDocs);
			// One document map can yield several files (Property Photos gives two), and the files
			// are listed in map order.
			Assert.Equal(new[] { "Appraisal/Appraisal Report", "Closing Disclosure/CD Final", "Property Photos/Front View", "Property Photos/Back View", "Underwriting Notes/UW Notes" },
				proc.lstExportDocFiles.Select(r => r.ExportName + "/" + r.eFolderDocFile));
			// RequiredStr gives "Y" for files from required maps and an empty string otherwise.
			Assert.Equal("Y,Y,,,", string.Join(",", proc.lstExportDocFiles.Select(r => r.RequiredStr())));
			Assert.All(proc.lstExportDocFiles, r => Assert.Equal("PDF", Utils.GetFileExtensionBasedOnContent(r.file_content)));
			// The five files merge into a six-page PDF.
			Assert.Equal(6, Pages(proc.MergeAllFilesIntoSinglePDF()));

			// an attachment stored without extension holding a PNG: detected by content and converted
			Attachment att = loan.Attachments.AddObjectImage(new EllieMae.Encompass.BusinessObjects.DataObject(File.ReadAllBytes(Path.Combine(
				TestUtil.SampleDataFolder, "Files", "1001_front.png"))), "");
			UtilsE.AllDocumentsWithTitle(loan, "Property Photos")[0].Attach(att);
			// The attachment count is taken after adding the PNG, so the later check shows that
			// ReadLoanData adds no attachment while it converts the image.
			int nAttachments = loan.Attachments.Count;
			// Calling ReadLoanData again on the same processor rebuilds lstExportDocFiles.
			proc.ReadLoanData();
			Assert.Equal(6, proc.lstExportDocFiles.Count);
			// The image becomes the third Property Photos file (index 4), placed before
			// Underwriting Notes, and is converted to PDF.
			Assert.Equal("Image", proc.lstExportDocFiles[4].eFolderDocFile);
			Assert.Equal("PDF", Utils.GetFileExtensionBasedOnContent(proc.lstExportDocFiles[4].file_content));
			Assert.Equal(nAttachments, loan.Attachments.Count);
			// The converted image adds one page, giving seven.
			Assert.Equal(7, Pages(proc.MergeAllFilesIntoSinglePDF()));
		}

		[Fact]
		public void ReadLoanData_DuplicatesRequiredFieldsAndMissingDocs()
		{
			Session session = TestUtil.NewSession();
			RecSETTINGS settings = TestUtil.Settings(session);
			// A second loan_number row with the fixed value "dup" is added, but the value stays
			// "1005", so the first row for an export ID wins.
			settings.lstFieldMap.Add(Map("loan_number", RecSETTINGS.FieldMapType.Value, "dup", true));
			// Without the file-name row, GetFtpFileName falls back to "LoanDocs_" plus the loan
			// number.
			settings.lstFieldMap.RemoveAll(m => m.SpecialFunction == "Special_FtpFileName");
			LOAN_EXPORT_PROCESSOR proc = new LOAN_EXPORT_PROCESSOR(settings, TestUtil.OpenLoan(session, "1005"));
			proc.ReadLoanData();
			Assert.Equal("1005", proc.dictFieldValues["loan_number"]);
			Assert.Equal("LoanDocs_1005.pdf", proc.GetFtpFileName());
			// Loan 1005 has no Appraisal: it is listed as a missing required document without
			// throwing, and only Closing Disclosure is exported.
			Assert.Equal(new[] { "Appraisal" }, proc.lstMissingRequiredDocs);
			Assert.Equal(new[] { "Closing Disclosure" }, proc.lstExportDocFiles.Select(r => r.ExportName));

			settings.lstFieldMap.Add(Map("middle", RecSETTINGS.FieldMapType.Field, "4001", false));
			// "middle" gets two rows: field 4001, not required, then the fixed value "M",
			// required.
			settings.lstFieldMap.Add(Map("middle", RecSETTINGS.FieldMapType.Value, "M", true));
			// A value of only spaces counts as blank.
			settings.lstFieldMap.Add(Map("blank_value", RecSETTINGS.FieldMapType.Value, "  ", true));
			proc = new LOAN_EXPORT_PROCESSOR(settings, TestUtil.OpenLoan(session, "1003"));
			Exception ex = Assert.Throws<Exception>(() => proc.ReadLoanData());
			// The blank required fields are named in map order, and "middle" is among them even
			// though its later row is a fixed "M".
			Assert.Equal("Required fields are blank: loan_amount, middle, blank_value", ex.Message);
			// The exception comes before any documents are read, so lstExportDocFiles is still
			// null.
			Assert.Null(proc.lstExportDocFiles);
		}
	}
}
