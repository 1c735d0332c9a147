// Stand-in for the host SDK's client session (EllieMae.Encompass.Client): a session over a data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EllieMae.Encompass.BusinessObjects;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Loans.Templates;
using EllieMae.Encompass.BusinessObjects.Users;
using EllieMae.Encompass.BusinessEnums;
using EllieMae.Encompass.Collections;
using EllieMae.Encompass.Cursors;
using EllieMae.Encompass.Query;
using EllieMae.Encompass.Reporting;

namespace EllieMae.Encompass.Client
{
    public class Session
    {
        internal HostData Data;
        internal string UserID;

        public Users Users { get; private set; }
        public Loans Loans { get; private set; }
        public Reports Reports { get; private set; }
        public DataExchange DataExchange { get; private set; }

        /// <summary>
        /// Starts the session on a data folder as the given user (the user must exist there).
        /// </summary>
        public void Start(string sDataFolder, string sUserID)
        {
            // Unlike the SDK's Session.Start, which connects to a server with a user ID and a
            // password, this stub reads a local data folder and checks only that the user ID is
            // listed in its Host.xml.
            HostData data = new HostData(sDataFolder);
            if (data.FindUser(sUserID) == null) throw new Exception("User not found: " + sUserID);
            Data = data;
            UserID = data.FindUser(sUserID).ID;
            Users = new Users(this);
            Loans = new Loans(this);
            Reports = new Reports(this);
            DataExchange = new DataExchange(this);
        }
    }

    public class Users
    {
        private Session SESSION;
        internal Users(Session session) { SESSION = session; }

        public Personas Personas { get { return new Personas(SESSION.Data.lstPersonas); } }

        /// <summary>Null for an unknown user ID.</summary>
        public User GetUser(string sUserID) { return SESSION.Data.FindUser(sUserID); }

        public UserList GetAllUsers() { return new UserList(SESSION.Data.lstUsers); }
    }

    public class Loans
    {
        private Session SESSION;
        internal Loans(Session session) { SESSION = session; FieldDescriptors = new FieldDescriptors(session.Data); }

        public FieldDescriptors FieldDescriptors { get; private set; }
        public LoanFolders Folders { get { return new LoanFolders(SESSION.Data.lstFolders); } }
        public Milestones Milestones { get { return new Milestones(SESSION.Data.lstMilestones); } }
        public Roles Roles { get { return new Roles(SESSION.Data.lstRoles, SESSION.Data.roleOthers); } }
        public DocumentTemplates DocumentTemplates { get { return new DocumentTemplates(SESSION.Data.lstTemplates); } }

        public Loan Open(string sGuid)
        {
            string sFile = SESSION.Data.FindLoanFile(sGuid);
            if (sFile == null) throw new Exception("Loan not found: " + sGuid);
            return HostData.LoadLoan(SESSION, sFile);
        }

        public LoanIdentityList Query(QueryCriterion crit)
        {
            List<LoanIdentity> lst = new List<LoanIdentity>();
            // Where the SDK runs the query on the server, this stub loads and parses every loan
            // file in the data folder on each call and tests the criterion in memory.
            foreach (Loan loan in SESSION.Data.LoadAllLoans(SESSION))
            {
                if (crit == null || crit.Matches(loan))
                    lst.Add(new LoanIdentity(loan.Guid, loan.FolderName));
            }
            return new LoanIdentityList(lst);
        }
    }

    public class Reports
    {
        private Session SESSION;
        internal Reports(Session session) { SESSION = session; }

        public ReportingFieldDescriptorList GetReportingDatabaseFields()
        {
            List<ReportingFieldDescriptor> lst = new List<ReportingFieldDescriptor>();
            foreach (FieldDescriptor fd in SESSION.Data.lstDescriptors)
            {
                if (fd.InReportingDatabase) lst.Add(new ReportingFieldDescriptor("Fields." + fd.FieldID));
            }
            return new ReportingFieldDescriptorList(lst);
        }

        public LoanReportCursor OpenReportCursor(StringList fields, QueryCriterion crit)
        {
            foreach (string sName in fields) ReportValue.Check(SESSION.Data, sName);
            List<LoanReportData> lst = new List<LoanReportData>();
            foreach (Loan loan in SESSION.Data.LoadAllLoans(SESSION))
            {
                if (crit != null && !crit.Matches(loan)) continue;
                Dictionary<string, object> dict = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (string sName in fields) dict[sName] = ReportValue.Get(loan, sName);
                lst.Add(new LoanReportData(loan.Guid, dict));
            }
            return new LoanReportCursor(lst);
        }
    }

    public class DataExchange
    {
        private Session SESSION;
        internal DataExchange(Session session) { SESSION = session; }

        private string FilePath(string sName) { return Path.Combine(SESSION.Data.sFolder, "CustomData", sName); }

        /// <summary>Null when the object does not exist.</summary>
        public DataObject GetCustomDataObject(string sName)
        {
            string sFile = FilePath(sName);
            if (!File.Exists(sFile)) return null;
            return new DataObject(File.ReadAllBytes(sFile));
        }

        public void SaveCustomDataObject(string sName, DataObject obj)
        {
            string sFile = FilePath(sName);
            Directory.CreateDirectory(Path.GetDirectoryName(sFile));
            File.WriteAllBytes(sFile, obj.Data);
        }
    }
}
