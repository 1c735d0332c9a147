/*
 * Lists loans from the report database that lie in the configured loan folders and match one of
 * two export-status filters. Each result row becomes a summary record, and the list is sorted by
 * folder and then loan number. GetLoans first checks that the four status fields exist in the
 * report database. It then joins the folder criteria with the filter criteria, reads each cursor
 * row through GetField and closes the cursor even when reading fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EllieMae.Encompass.Client;
using EllieMae.Encompass.Collections;
using EllieMae.Encompass.Query;
using EllieMae.Encompass.Reporting;
using EllieMae.Encompass.Cursors;

using DalraLor;
using BelroRen.Encompass;

namespace DalraLor
{
    /// <summary>
    /// Text fields are empty when the report value is null. GetLoans never sets ExportSuccessID,
    /// ExportFiles or MissingFiles, so they keep their defaults.
    /// </summary>
    public class RecOneLoanSummary
    {
        public string LoanGuid = "";
        public string LoanFolder = "";
        public string LoanNumber = "";
        public string LastName = "";
        public string FundedDate = "";
        public string ExportX = "";
        public string ExportTime = "";
        public string ExportSuccess = "";
        public string ExportSuccessID = "";
        public string ExportError = "";

        public int ExportFiles = 0;
        public int MissingFiles = 0;


        public enum QueryType { ForExport = 1, ErrorsOnly = 2 };
        public static List<RecOneLoanSummary> GetLoans(Session session, RecSETTINGS settings, QueryType query_type)
        {
            List<RecOneLoanSummary> lst_loans = new List<RecOneLoanSummary>();

            // At least one folder is needed, because the folder criterion is the base that the
            // status filters are joined to.
            if ((settings.lstLoanFolders == null) || (settings.lstLoanFolders.Count < 1))
            {
                throw new Exception("Please set up batch loan folders");
            }

            // check fields are in Report DB
            RDBFieldChecker.CheckFieldThrowOnError(session, settings.EncompassFieldID_Export);
            RDBFieldChecker.CheckFieldThrowOnError(session, settings.EncompassFieldID_Time);
            RDBFieldChecker.CheckFieldThrowOnError(session, settings.EncompassFieldID_Success);
            RDBFieldChecker.CheckFieldThrowOnError(session, settings.EncompassFieldID_Error);

            QueryCriterion crit = null;
            // Folders are joined with Or and compared case-insensitively: folders A and B give
            // folder = A or folder = B.
            foreach (string one_folder in settings.lstLoanFolders)
            {
                StringFieldCriterion folder_crit = new StringFieldCriterion("Loan.LoanFolder", one_folder, StringFieldMatchType.CaseInsensitive, true);
                if (crit == null) crit = folder_crit;
                else crit = crit.Or(folder_crit);
            }


            if (query_type == QueryType.ErrorsOnly)
            {
                StringFieldCriterion export_blank = new StringFieldCriterion("Fields." + settings.EncompassFieldID_Export, "", StringFieldMatchType.Exact, false);
                StringFieldCriterion error_not_blank = new StringFieldCriterion("Fields." + settings.EncompassFieldID_Error, "", StringFieldMatchType.Exact, false);
                QueryCriterion export_blank_and_error_not_blank = export_blank.And(error_not_blank);
                // The export and error criteria are joined with And and then added to the folder
                // criterion, so they apply within the chosen folders only.
                crit = crit.And(export_blank_and_error_not_blank);
            }
            else if (query_type == QueryType.ForExport)
            {
                StringFieldCriterion export_blank = new StringFieldCriterion("Fields." + settings.EncompassFieldID_Export, "", StringFieldMatchType.Exact, false);

                StringFieldCriterion error_blank = new StringFieldCriterion("Fields." + settings.EncompassFieldID_Error, "", StringFieldMatchType.Exact, true);

                StringFieldCriterion success_blank = new StringFieldCriterion("Fields." + settings.EncompassFieldID_Success, "", StringFieldMatchType.Exact, true);

                StringFieldCriterion file_number_blank = new StringFieldCriterion("Fields.2000", "", StringFieldMatchType.Exact, true);

                // The export, success and field 2000 criteria are joined with And into a single
                // condition for the folder criterion.
                QueryCriterion export_blank_error_blank_success_blank_and_filenumber_blank = export_blank.And(success_blank).And(file_number_blank);

                crit = crit.And(export_blank_error_blank_success_blank_and_filenumber_blank);

            }//various option
            else
            {
                throw new Exception("Unexpected query_type: " + query_type.ToString());
            }


            // Each name requested here has to match the key GetField later reads, or that value
            // comes back empty.
            string[] lst_fields = { "Loan.LoanFolder",
                                    "Loan.LoanNumber",
                                    "Loan.BorrowerLastName",
                                    "Loan.DateFunded",
                                    "Fields.2000",
                                    "Fields." + settings.EncompassFieldID_Export,
                                    "Fields." + settings.EncompassFieldID_Time,
                                    "Fields." + settings.EncompassFieldID_Success,
                                    "Fields." + settings.EncompassFieldID_Error
                                    };

            StringList fields = new StringList(lst_fields);

            // The cursor holds all matching loans; the loop reads them by index from 0 to Count -
            // 1.
            LoanReportCursor curs_loans = session.Reports.OpenReportCursor(fields, crit);
            try
            {
                for (int ii = 0; ii < curs_loans.Count; ii++)
                {
                    LoanReportData data = curs_loans.GetItem(ii);
                    RecOneLoanSummary rec = new RecOneLoanSummary();
                    rec.LoanGuid = data.Guid;
                    rec.LoanFolder = GetField(data, "Loan.LoanFolder");
                    rec.LoanNumber = GetField(data, "Loan.LoanNumber");
                    rec.LastName = GetField(data, "Loan.BorrowerLastName");
                    rec.FundedDate = GetField(data, "Loan.DateFunded");
                    rec.ExportX = GetField(data, "Fields." + settings.EncompassFieldID_Export);
                    rec.ExportTime = GetField(data, "Fields." + settings.EncompassFieldID_Time);
                    rec.ExportSuccess = GetField(data, "Fields." + settings.EncompassFieldID_Success);
                    rec.ExportError = GetField(data, "Fields." + settings.EncompassFieldID_Error);

                    lst_loans.Add(rec);
                } //next loan
                

            } //end try
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs whether reading succeeds or throws, so the cursor is always released.
                curs_loans.Close();
            }

            // The report order is replaced by folder order and then loan number order.
            lst_loans.Sort(SortByLoanFolderThenNumber);

            return lst_loans;
        }//end of GetLoans

        /// <summary>
        /// Turns a missing or null report value into an empty string, so the record fields are
        /// never null.
        /// </summary>
        private static string GetField(LoanReportData data, string sFieldID)
        {
            string sRetVal = "";
            object oFld = data[sFieldID];
            if (oFld != null)
            {
                sRetVal = oFld.ToString();
            }
            return sRetVal;
        }//end GetField

        private static int SortByLoanFolderThenNumber(RecOneLoanSummary x, RecOneLoanSummary y)
        {
            if ((x == null) || (y == null)) return 0;
            // The text comparison is culture-aware, not numeric, so loan number "100" sorts before
            // "99".
            int iReturn = string.Compare(x.LoanFolder, y.LoanFolder);
            if (iReturn == 0)
            {
                return string.Compare(x.LoanNumber, y.LoanNumber);
            }
            return iReturn;
        }//end SortByLoanFolderThenNumber




    }//end of RecOneLoanSummary
}
