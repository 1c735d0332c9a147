/*
 * Holds the export settings as public fields with defaults. The settings dialog copies them
 * through XmlSerializer and saves them through CustomDataFile. Both passwords are kept only in
 * encoded fields, which the Get and Set pairs decode and encode with RegSettings. The nested
 * records describe one export field and one document rule, and the document rule also carries the
 * matching logic used to pick documents and their attachments.
 */
using System;
using System.Collections.Generic;

using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Loans.Logging;

using BelroRen;
using BelroRen.Encompass;

namespace DalraLor
{
    public class RecSETTINGS
    {
        /// <summary>
        /// Chooses which member supplies an exported value: Field uses EncompassFieldID, Value uses
        /// FixedValue and Function uses SpecialFunction.
        /// </summary>
        public enum FieldMapType { Field, Value, Function }

        // partner web service
        public string SymeRioURL = "";
        public string DortaDorApiUser = "";
        /// <summary>
        /// Holds the encoded form; read and write it through GetDortaDorApiPassword and
        /// SetDortaDorApiPassword.
        /// </summary>
        public string DortaDorApiPasswordE = "";

        // SFTP
        public bool UseSFTP = false;
        public string DortaDorSftpServer = "";
        /// <summary>
        /// The default is 22, the standard SSH port used by SFTP.
        /// </summary>
        public int DortaDorSftpPort = 22;
        public string DortaDorSftpUser = "";
        public string DortaDorSftpPasswordE = "";
        public string DortaDorSftpUploadDir = "";

        // export status fields
        public string EncompassFieldID_Export = "";
        public string EncompassFieldID_Time = "";
        public string EncompassFieldID_Success = "";
        public string EncompassFieldID_SuccessID = "";
        public string EncompassFieldID_Error = "";

        public List<string> lstLoanFolders = new List<string>();
        public string LoanExportReviewFormName = "";
        public bool TestOutputFiles = false;

        /// <summary>
        /// Order is kept as arranged with the Up and Down buttons in the settings dialog.
        /// </summary>
        public List<RecOneFieldMap> lstFieldMap = new List<RecOneFieldMap>();
        public List<RecOneDocMap> lstDocMap = new List<RecOneDocMap>();

        public string GetDortaDorApiPassword()
        {
            return RegSettings.DecodePwd(DortaDorApiPasswordE);
        }

        public void SetDortaDorApiPassword(string sPwd)
        {
            DortaDorApiPasswordE = RegSettings.EncodePwd(sPwd);
        }

        public string GetDortaDorSftpPassword()
        {
            return RegSettings.DecodePwd(DortaDorSftpPasswordE);
        }

        public void SetDortaDorSftpPassword(string sPwd)
        {
            DortaDorSftpPasswordE = RegSettings.EncodePwd(sPwd);
        }

        // --------------------------------------------------

        public class RecOneFieldMap
        {
            public string ExportFieldID = "";
            public FieldMapType MapType = FieldMapType.Field;
            public string EncompassFieldID = "";
            public string FixedValue = "";
            public string SpecialFunction = "";
            public bool RequiredField = false;
        }

        public class RecOneDocMap
        {
            public string Description = "";
            public bool Required = false;
            public string DocFilter = "";
            public string FileFilter = "";
            public List<RecOneDocMap_EncompassDocMatch> lstEncompassDocs = new List<RecOneDocMap_EncompassDocMatch>();

            public bool DocFilterMatches(TrackedDocument doc)
            {
                // Tests the document's description against DocFilter using KeywordMatcher's rules.
                return new KeywordMatcher(DocFilter).Matches(UtilsE.Doc_GetDescription(doc));
            }

            public List<Attachment> GetMatchingFiles(TrackedDocument doc)
            {
                // Returns the attachments whose title matches FileFilter, in GetAttachments order;
                // the list is empty when none match.
                KeywordMatcher km = new KeywordMatcher(FileFilter);
                List<Attachment> lst = new List<Attachment>();
                foreach (Attachment att in doc.GetAttachments())
                {
                    if (km.Matches(att.Title))
                        lst.Add(att);
                }
                return lst;
            }
        }

        public class RecOneDocMap_EncompassDocMatch
        {
            public string DocTitle = "";

            public bool DocTitleMatches(TrackedDocument doc)
            {
                // Both titles are trimmed and compared ordinally without case, so " Appraisal "
                // matches "APPRAISAL".
                return String.Equals(doc.Title.Trim(), DocTitle.Trim(), StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
