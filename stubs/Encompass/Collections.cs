// Stand-in for the host SDK's collections, query criteria, reporting cursor and enums (EllieMae.Encompass.Collections, .Query, .Reporting, .Cursors, .BusinessEnums).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Loans.Logging;
using EllieMae.Encompass.BusinessObjects.Users;
using EllieMae.Encompass.Reporting;

namespace EllieMae.Encompass.Collections
{
    public abstract class ListBase<T> : IEnumerable<T>
    {
        internal List<T> lstItems;
        internal ListBase(IEnumerable<T> items) { lstItems = new List<T>(items); }
        public int Count { get { return lstItems.Count; } }
        public T this[int nIndex] { get { return lstItems[nIndex]; } }
        public IEnumerator<T> GetEnumerator() { return lstItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return lstItems.GetEnumerator(); }
    }

    public class StringList : ListBase<string>
    {
        public StringList(string[] arrItems) : base(arrItems) { }
    }

    public class AttachmentList : ListBase<Attachment>
    {
        public AttachmentList() : base(new Attachment[0]) { }
        internal AttachmentList(IEnumerable<Attachment> items) : base(items) { }
        public void Add(Attachment att) { lstItems.Add(att); }
    }

    public class LogEntryList : ListBase<LogEntry>
    {
        internal LogEntryList(IEnumerable<LogEntry> items) : base(items) { }
    }

    public class UserList : ListBase<User>
    {
        internal UserList(IEnumerable<User> items) : base(items) { }
    }

    public class LoanIdentityList : ListBase<LoanIdentity>
    {
        internal LoanIdentityList(IEnumerable<LoanIdentity> items) : base(items) { }
    }

    public class ReportingFieldDescriptorList : ListBase<ReportingFieldDescriptor>
    {
        internal ReportingFieldDescriptorList(IEnumerable<ReportingFieldDescriptor> items) : base(items) { }
    }

    public class FieldDescriptorList : ListBase<FieldDescriptor>
    {
        internal FieldDescriptorList(IEnumerable<FieldDescriptor> items) : base(items) { }
    }
}

namespace EllieMae.Encompass.BusinessEnums
{
    public class Milestone
    {
        internal Milestone(string sName, bool bArchived) { Name = sName; IsArchived = bArchived; }
        public string Name { get; private set; }
        public bool IsArchived { get; private set; }
    }

    public class Milestones : Collections.ListBase<Milestone>
    {
        internal Milestones(IEnumerable<Milestone> items) : base(items) { }
    }
}

namespace EllieMae.Encompass.Query
{
    public enum StringFieldMatchType { Exact, CaseInsensitive }

    public abstract class QueryCriterion
    {
        public QueryCriterion And(QueryCriterion crit) { return new JoinedCriterion(this, crit, true); }
        public QueryCriterion Or(QueryCriterion crit) { return new JoinedCriterion(this, crit, false); }
        internal abstract bool Matches(Loan loan);
    }

    internal class JoinedCriterion : QueryCriterion
    {
        private QueryCriterion A, B;
        private bool bAnd;
        internal JoinedCriterion(QueryCriterion a, QueryCriterion b, bool and) { A = a; B = b; bAnd = and; }
        internal override bool Matches(Loan loan) { return bAnd ? A.Matches(loan) && B.Matches(loan) : A.Matches(loan) || B.Matches(loan); }
    }

    /// <summary>
    /// Compares the reporting value of the field with the value; include=false negates the match.
    /// </summary>
    public class StringFieldCriterion : QueryCriterion
    {
        private string sField, sValue;
        private StringFieldMatchType matchType;
        private bool bInclude;

        public StringFieldCriterion(string sFieldName, string sValue, StringFieldMatchType matchType, bool bInclude)
        {
            sField = sFieldName;
            this.sValue = sValue ?? "";
            this.matchType = matchType;
            this.bInclude = bInclude;
        }

        internal override bool Matches(Loan loan)
        {
            ReportValue.Check(loan.session.Data, sField);
            string s = ReportValue.GetString(loan, sField);
            bool bMatch = matchType == StringFieldMatchType.Exact ? s == sValue : s.Equals(sValue, StringComparison.OrdinalIgnoreCase);
            return bMatch == bInclude;
        }
    }
}

namespace EllieMae.Encompass.Reporting
{
    public class ReportingFieldDescriptor
    {
        internal ReportingFieldDescriptor(string sFieldID) { FieldID = sFieldID; }
        public string FieldID { get; private set; }
    }

    public class LoanReportData
    {
        private Dictionary<string, object> dictValues;
        internal LoanReportData(string sGuid, Dictionary<string, object> dict) { Guid = sGuid; dictValues = dict; }
        public string Guid { get; private set; }
        public object this[string sFieldName] { get { return dictValues[sFieldName]; } }
    }
}

namespace EllieMae.Encompass.Cursors
{
    public class LoanReportCursor
    {
        private List<LoanReportData> lstRows;
        internal LoanReportCursor(List<LoanReportData> lst) { lstRows = lst; }
        public int Count { get { return lstRows.Count; } }
        public LoanReportData GetItem(int nIndex) { return lstRows[nIndex]; }
        public void Close() { lstRows = new List<LoanReportData>(); }
    }
}
