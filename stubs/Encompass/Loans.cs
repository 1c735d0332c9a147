// Stand-in for the host SDK's loan objects (EllieMae.Encompass.BusinessObjects.Loans, .Logging, .Templates).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EllieMae.Encompass.BusinessObjects.Loans.Logging;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.Collections;

namespace EllieMae.Encompass.BusinessObjects.Loans
{
    /// <summary>
    /// Keeps each loan in memory, with field values in a case-insensitive dictionary checked
    /// against HostData's descriptors, and documents, conditions and attachments in plain lists.
    /// Locks sit in a static dictionary shared by every session of this process. Lock must come
    /// before Commit, which passes the loan to HostData.SaveLoan. Close unlocks and then blocks
    /// Lock and Commit. Fields, Log, Attachments and BorrowerPairs build a new wrapper over the
    /// loan's lists on each call, and there is always just one borrower pair.
    /// </summary>
    public enum LoanFieldFormat
    {
        NONE, STRING, INTEGER, DECIMAL_1, DECIMAL_2, DECIMAL_3, DECIMAL_4, DECIMAL_5, DECIMAL_6, DECIMAL_7, DECIMAL_9, DECIMAL_10,
        DECIMAL_FREE, DATE, PHONE, SSN, ZIPCODE, YN, X
    }

    public enum MultiInstanceSpecifierType { None, Index, Role, MilestoneName, DocumentID, UnderwritingConditionID, PrePurchaseConditionID, MilestoneTask }

    public class FieldDescriptor
    {
        internal bool InReportingDatabase;
        public string FieldID { get; internal set; }
        public string Description { get; internal set; }
        public LoanFieldFormat Format { get; internal set; }
        public bool IsVirtualField { get; internal set; }
        public bool IsCustomField { get; internal set; }
        public bool MultiInstance { get; internal set; }
        public MultiInstanceSpecifierType InstanceSpecifierType { get; internal set; }
    }

    public class FieldDescriptors
    {
        private HostData DATA;
        internal FieldDescriptors(HostData data) { DATA = data; }

        /// <summary>Null for an unknown field ID.</summary>
        public FieldDescriptor this[string sFieldID] { get { return DATA.FindDescriptor(sFieldID); } }
        public void Refresh() { DATA.LoadDescriptors(); }
        public FieldDescriptorList StandardFields { get { return new FieldDescriptorList(DATA.lstDescriptors.Where(fd => !fd.IsVirtualField && !fd.IsCustomField)); } }
        public FieldDescriptorList VirtualFields { get { return new FieldDescriptorList(DATA.lstDescriptors.Where(fd => fd.IsVirtualField)); } }
        public FieldDescriptorList CustomFields { get { return new FieldDescriptorList(DATA.lstDescriptors.Where(fd => fd.IsCustomField)); } }
    }

    public class LoanFolder
    {
        internal LoanFolder(string sName, string sDisplayName) { Name = sName; DisplayName = sDisplayName; }
        public string Name { get; private set; }
        public string DisplayName { get; private set; }
    }

    public class LoanFolders : ListBase<LoanFolder>
    {
        internal LoanFolders(IEnumerable<LoanFolder> items) : base(items) { }
    }

    public class LoanIdentity
    {
        internal LoanIdentity(string sGuid, string sLoanFolder) { Guid = sGuid; LoanFolder = sLoanFolder; }
        public string Guid { get; private set; }
        public string LoanFolder { get; private set; }
    }

    public class Role
    {
        internal Role(string sAbbreviation) { Abbreviation = sAbbreviation; }
        public string Abbreviation { get; private set; }
    }

    public class Roles : ListBase<Role>
    {
        internal Roles(IEnumerable<Role> items, Role others) : base(items) { Others = others; }
        /// <summary>The pseudo-role of users without a role on the loan.</summary>
        public Role Others { get; private set; }
    }

    public class RoleList : ListBase<Role>
    {
        internal RoleList() : base(new Role[0]) { }
        public void Add(Role role) { if (!lstItems.Contains(role)) lstItems.Add(role); }
    }

    public class BorrowerPair
    {
        internal Loan LOAN;
        internal BorrowerPair(Loan loan) { LOAN = loan; }
    }

    public class BorrowerPairs : ListBase<BorrowerPair>
    {
        internal BorrowerPairs(IEnumerable<BorrowerPair> items) : base(items) { }
    }

    public class LoanLock
    {
        internal Session SESSION;
        public string LockedBy { get; internal set; }
        public DateTime LockedSince { get; internal set; }
    }

    public class Loan
    {
        // Locks of every session in this process, keyed by loan file.
        private static Dictionary<string, LoanLock> dictLocks = new Dictionary<string, LoanLock>(StringComparer.OrdinalIgnoreCase);

        internal Session session;
        internal string sFile;
        internal string FolderName = "";
        internal DateTime DateCreated;
        internal Dictionary<string, string> dictFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal List<TrackedDocument> lstDocs = new List<TrackedDocument>();
        internal List<UnderwritingCondition> lstConds = new List<UnderwritingCondition>();
        internal List<Attachment> lstAttachments = new List<Attachment>();
        private bool bClosed = false;

        internal Loan(Session s, string file) { session = s; sFile = file; }

        public Session Session { get { return session; } }
        public string Guid { get; internal set; }
        public string LoanNumber { get { return GetValue("364"); } }
        public LoanFields Fields { get { return new LoanFields(this); } }
        public LoanLog Log { get { return new LoanLog(this); } }
        public LoanAttachments Attachments { get { return new LoanAttachments(this); } }
        public BorrowerPairs BorrowerPairs { get { return new BorrowerPairs(new[] { new BorrowerPair(this) }); } }
        public bool BusinessRulesEnabled { get; set; } = true;

        public void Lock()
        {
            CheckOpen();
            lock (dictLocks)
            {
                LoanLock lk;
                // A lock here lives only in this process's dictionary, so another process never
                // sees it, unlike Encompass, where the server holds loan locks and other users'
                // sessions see them. Locking again from the holding session changes nothing.
                if (dictLocks.TryGetValue(sFile, out lk) && lk.SESSION != session)
                    throw new Exception("The loan is locked by " + lk.LockedBy);
                if (lk == null)
                    dictLocks[sFile] = new LoanLock { SESSION = session, LockedBy = session.UserID, LockedSince = DateTime.Now };
            }
        }

        /// <summary>The lock held on the loan by any session, or null.</summary>
        public LoanLock GetCurrentLock()
        {
            lock (dictLocks)
            {
                LoanLock lk;
                return dictLocks.TryGetValue(sFile, out lk) ? lk : null;
            }
        }

        public bool Locked { get { LoanLock lk = GetCurrentLock(); return lk != null && lk.SESSION == session; } }

        public void Unlock()
        {
            lock (dictLocks)
            {
                if (Locked) dictLocks.Remove(sFile);
            }
        }

        /// <summary>Writes the loan back to its file; the loan must be locked by this session.</summary>
        public void Commit()
        {
            CheckOpen();
            if (!Locked) throw new Exception("The loan must be locked before it is saved");
            HostData.SaveLoan(this);
        }

        public void Close()
        {
            Unlock();
            bClosed = true;
        }

        private void CheckOpen()
        {
            if (bClosed) throw new Exception("The loan is closed");
        }

        internal FieldDescriptor Descriptor(string sFieldID)
        {
            FieldDescriptor fd = session.Data.FindDescriptor(sFieldID);
            if (fd == null) throw new Exception("Field '" + sFieldID + "' is not defined");
            return fd;
        }

        internal string GetValue(string sFieldID)
        {
            FieldDescriptor fd = Descriptor(sFieldID);
            if (fd.FieldID.Equals("LOANFOLDER", StringComparison.OrdinalIgnoreCase)) return FolderName;
            if (fd.FieldID.Equals("GUID", StringComparison.OrdinalIgnoreCase)) return Guid;
            string s;
            return dictFields.TryGetValue(fd.FieldID, out s) ? s : "";
        }

        internal void SetValue(string sFieldID, string sValue)
        {
            FieldDescriptor fd = Descriptor(sFieldID);
            if (fd.IsVirtualField) throw new Exception("Field '" + fd.FieldID + "' is read-only");
            dictFields[fd.FieldID] = FieldFormat.Normalize(fd, sValue);
        }
    }

    public class LoanFields
    {
        private Loan LOAN;
        internal LoanFields(Loan loan) { LOAN = loan; }
        /// <summary>Throws for a field ID without a descriptor.</summary>
        public LoanField this[string sFieldID] { get { return new LoanField(LOAN, LOAN.Descriptor(sFieldID)); } }
    }

    public class LoanField
    {
        private Loan LOAN;
        private FieldDescriptor FD;
        internal LoanField(Loan loan, FieldDescriptor fd) { LOAN = loan; FD = fd; }

        public object Value { get { return UnformattedValue; } set { LOAN.SetValue(FD.FieldID, value == null ? "" : value.ToString()); } }
        public string UnformattedValue { get { return LOAN.GetValue(FD.FieldID); } }
        public string FormattedValue { get { return FieldFormat.Format(FD, UnformattedValue); } }

        public decimal ToDecimal()
        {
            string s = UnformattedValue.Trim();
            if (s == "") return 0;
            return decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        public void SetValueForBorrowerPair(BorrowerPair pair, string sValue)
        {
            if (pair == null || pair.LOAN != LOAN) throw new Exception("The borrower pair does not belong to this loan");
            LOAN.SetValue(FD.FieldID, sValue);
        }
    }

    public class Attachment
    {
        internal Loan LOAN;
        internal string sPath;
        internal byte[] arrContent;

        internal Attachment(Loan loan, string sName, string sTitle) { LOAN = loan; Name = sName; Title = sTitle; }

        /// <summary>The stored file name, with its extension.</summary>
        public string Name { get; private set; }
        public string Title { get; private set; }

        /// <summary>The file as stored.</summary>
        public byte[] DataOriginal
        {
            get
            {
                if (arrContent == null) arrContent = File.ReadAllBytes(sPath);
                return arrContent;
            }
        }

        /// <summary>The content as PDF: a PDF as it is, an image or a text file laid on PDF pages.</summary>
        public byte[] Data { get { return PdfConvert.ToPdf(DataOriginal, Path.GetExtension(Name)); } }
    }

    public class LoanAttachments : ListBase<Attachment>
    {
        private Loan LOAN;
        internal LoanAttachments(Loan loan) : base(loan.lstAttachments) { LOAN = loan; }

        /// <summary>Adds the data as a new attachment whose file has the given extension.</summary>
        public Attachment AddObjectImage(DataObject obj, string sExtension)
        {
            Attachment att = new Attachment(LOAN, "Image_" + System.Guid.NewGuid().ToString("N") + "." + sExtension.TrimStart('.').ToLower(), "Image");
            att.arrContent = obj.Data;
            LOAN.lstAttachments.Add(att);
            return att;
        }

        public void Remove(Attachment att)
        {
            LOAN.lstAttachments.Remove(att);
            foreach (TrackedDocument doc in LOAN.lstDocs) doc.lstAttachments.Remove(att);
        }
    }
}

namespace EllieMae.Encompass.BusinessObjects.Loans.Logging
{
    public class LogEntry
    {
        internal LogEntry(string sTitle) { Title = sTitle; }
        public string Title { get; private set; }
    }

    public class TrackedDocument : LogEntry
    {
        internal class DocItem
        {
            public string Description { get; set; }
        }

        private DocItem docItem = new DocItem();
        internal Loan LOAN;
        internal List<Attachment> lstAttachments = new List<Attachment>();

        internal TrackedDocument(Loan loan, string sTitle, string sDescription) : base(sTitle)
        {
            LOAN = loan;
            docItem.Description = sDescription;
            RoleAccessList = new RoleList();
        }

        internal string Description { get { return docItem.Description; } }

        public RoleList RoleAccessList { get; private set; }

        public AttachmentList GetAttachments() { return new AttachmentList(lstAttachments); }

        /// <summary>Moves the attachment of the same loan to the end of this document.</summary>
        public void Attach(Attachment att)
        {
            if (att.LOAN != LOAN) throw new Exception("The attachment belongs to another loan");
            foreach (TrackedDocument doc in LOAN.lstDocs) doc.lstAttachments.Remove(att);
            lstAttachments.Add(att);
            if (!LOAN.lstAttachments.Contains(att)) LOAN.lstAttachments.Add(att);
        }

        public void Detach(Attachment att) { lstAttachments.Remove(att); }
    }

    public class UnderwritingCondition : LogEntry
    {
        internal class LogItem
        {
            public int DaysTillDue { get; set; }
            public string RequestedFrom { get; set; }
        }

        private LogItem logItem = new LogItem();

        internal UnderwritingCondition(string sTitle, int nDaysTillDue, string sRequestedFrom) : base(sTitle)
        {
            logItem.DaysTillDue = nDaysTillDue;
            logItem.RequestedFrom = sRequestedFrom;
        }

        internal int DaysTillDue { get { return logItem.DaysTillDue; } }
        internal string RequestedFrom { get { return logItem.RequestedFrom; } }
    }

    public class LogTrackedDocuments : ListBase<TrackedDocument>
    {
        internal LogTrackedDocuments(IEnumerable<TrackedDocument> items) : base(items) { }

        public LogEntryList GetDocumentsByTitle(string sTitle)
        {
            return new LogEntryList(lstItems.Where(d => d.Title.Equals(sTitle, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public class LogUnderwritingConditions : ListBase<UnderwritingCondition>
    {
        internal LogUnderwritingConditions(IEnumerable<UnderwritingCondition> items) : base(items) { }
    }

    public class LoanLog
    {
        private Loan LOAN;
        internal LoanLog(Loan loan) { LOAN = loan; }
        public LogTrackedDocuments TrackedDocuments { get { return new LogTrackedDocuments(LOAN.lstDocs); } }
        public LogUnderwritingConditions UnderwritingConditions { get { return new LogUnderwritingConditions(LOAN.lstConds); } }
    }
}

namespace EllieMae.Encompass.BusinessObjects.Loans.Templates
{
    public enum DocumentTemplateType { None = 0, Form = 1, CustomForm = 2, Needed = 3, Other = 100 }

    public class DocumentTemplate
    {
        internal class DocTemplate
        {
            public string Description { get; set; }
        }

        private DocTemplate docTemplate = new DocTemplate();

        internal DocumentTemplate(string sDescription, DocumentTemplateType type)
        {
            docTemplate.Description = sDescription;
            Type = type;
        }

        public DocumentTemplateType Type { get; private set; }
    }

    public class DocumentTemplates : ListBase<DocumentTemplate>
    {
        internal DocumentTemplates(IEnumerable<DocumentTemplate> items) : base(items) { }
    }
}
