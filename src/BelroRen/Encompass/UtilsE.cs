/*
 * Static helpers for an Encompass loan session. They set loan fields with business rules paused,
 * test a user's personas, check that milestones, personas and field IDs exist, handle tracked
 * documents, attachments and underwriting conditions, format dates, and compare a field with an
 * expected value according to the field's format. The methods keep no state. Several build on one
 * another: SetReadOnlyField goes through SetFieldNoRules, and FieldEqualsToValue uses the private
 * digit and date parsers at the end. The Doc_, DocTmpl_ and Cond_ accessors use reflection to
 * reach a non-public instance field of the SDK object and then read or write a property on the
 * object it holds, so they depend on those member names being present at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EllieMae.Encompass.BusinessObjects;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Users;
using EllieMae.Encompass.BusinessEnums;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.Collections;
using EllieMae.Encompass.BusinessObjects.Loans.Logging;
using EllieMae.Encompass.BusinessObjects.Loans.Templates;
using System.Reflection;


namespace BelroRen.Encompass
{
    public class UtilsE
    {
        // Use this method to set a field without trigerring field level business rules (calc logic).
        // This method is useful when business rules cause errors or delays
        public static void SetFieldNoRules(Loan loan, string sFieldID, string sValue)
        {
            // Any exception from the write is held here so that rules can be switched back on
            // before it is rethrown; the rethrow is a new Exception that carries only the message,
            // not the original type or stack trace.
            string sErr = null;

            // The prior setting is remembered so the method re-enables only what it turned off; if
            // rules were already off, they stay off afterwards.
            bool bBusinessRulesEnabled = loan.BusinessRulesEnabled;
            if (bBusinessRulesEnabled == true)
            {
                loan.BusinessRulesEnabled = false;
            }

            try
            {
                loan.Fields[sFieldID].Value = sValue;
            }
            catch (Exception eX)
            {
                sErr = eX.Message;
            }

            if (bBusinessRulesEnabled == true)
            {
                loan.BusinessRulesEnabled = true;
            }

            if (sErr != null)
            {
                throw new Exception(sErr);
            }
        }

        // Use this method to set a field without trigerring field level business rules (calc logic).
        // This method is useful when business rules cause errors or delays
        public static void SetFieldNoRules(Loan loan, string sFieldID, BorrowerPair bp, string sValue)
        {
            // Same sequence as the overload above, but the value is written for one borrower pair.
            string sErr = null;

            bool bBusinessRulesEnabled = loan.BusinessRulesEnabled;
            if (bBusinessRulesEnabled == true)
            {
                loan.BusinessRulesEnabled = false;
            }

            try
            {
                loan.Fields[sFieldID].SetValueForBorrowerPair(bp, sValue);
            }
            catch (Exception eX)
            {
                sErr = eX.Message;
            }

            // Rules are restored before the stored error is rethrown, so a failed write does not
            // leave them disabled.
            if (bBusinessRulesEnabled == true)
            {
                loan.BusinessRulesEnabled = true;
            }

            if (sErr != null)
            {
                throw new Exception(sErr);
            }
        }

        // The only reliable way to set a Read Only field is as follows.
        public static void SetReadOnlyField(Loan loan, string sFieldID, string sValue)
        {
            // The value goes into CX.SET.FIELD.VALUE first; the ID field is then cleared and set,
            // so its last write is always a change from empty to sFieldID, even when it already
            // held that ID.
            UtilsE.SetFieldNoRules(loan, "CX.SET.FIELD.VALUE", sValue);
            UtilsE.SetFieldNoRules(loan, "CX.SET.FIELD.ID", "");
            UtilsE.SetFieldNoRules(loan, "CX.SET.FIELD.ID", sFieldID);
        }

        public static bool IsUserAdminUnderwriterQC(User user)
        {
            // Case-insensitive substring tests on persona names, so for example a persona named
            // "Sysadmin" also counts as "admin".
            return UtilsE.UserPersonaContains(user, "underwriter") || UtilsE.UserPersonaContains(user, "admin") || UtilsE.UserPersonaContains(user, "quality");
        }

        public static bool IsUserAdminOrQC(User user)
        {
            return UtilsE.UserPersonaContains(user, "admin") || UtilsE.UserPersonaContains(user, "quality");
        }

        public static bool IsUserPersonaInList(User user, List<string> lstPersonaNames)
        {
            // Dictionary used as a set of normalized names (upper-cased and trimmed), so
            // duplicates in the list are skipped; a null entry in the list throws on ToUpper.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (lstPersonaNames != null)
            {
                foreach (string s in lstPersonaNames)
                {
                    string sNrm = s.ToUpper().Trim();
                    if (dict.ContainsKey(sNrm) == false)
                    {
                        dict.Add(sNrm, sNrm);
                    }
                }
            }

            // Persona names get the same normalization, so " loan officer" in the list matches a
            // persona "Loan Officer"; a null or empty list leaves the set empty and the result is
            // false.
            foreach (Persona p in user.Personas)
            {
                string s = p.Name.ToUpper().Trim();
                if (dict.ContainsKey(s) == true)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool AllPersonasInListExist(Session session, List<string> lst)
        {
            // A null or empty list returns true; otherwise the loop stops at the first name that
            // PersonaExists rejects.
            if (lst != null)
            {
                foreach (string s in lst)
                {
                    if (PersonaExists(session, s) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        // Checks whether provided session user has a persona that contains a given substring
        public static bool UserPersonaContains(User user, string sPersonaSubstring)
        {
            // Both sides are lower-cased, making this a case-insensitive substring test; an empty
            // substring matches any persona, so it returns true whenever the user has at least one
            // persona.
            sPersonaSubstring = sPersonaSubstring.ToLower();

            foreach (Persona persona in user.Personas)
            {
                string s1 = persona.Name.ToLower();
                if (s1.Contains(sPersonaSubstring) == true)
                {
                    return true;
                }
            }
            return false;
        }

        // Checks whether provided user has sPersona
        public static bool UserHasPersona(User user, string sPersona)
        {
            foreach (Persona persona in user.Personas)
            {
                string s = persona.Name;
                // Whole-name match ignoring case but not surrounding spaces, unlike
                // IsUserPersonaInList, which trims.
                if (s.Equals(sPersona, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static User GetUser(Session session, string sUserID)
        {
            User adm;

            try
            {
                adm = session.Users.GetUser(sUserID);
            }
            catch
            {
                adm = null;
            }
            return adm;
        }

        public static string GetUserPersonas(User user, string sSeparator)
        {
            List<string> lstStr = new List<string>();

            foreach (Persona persona in user.Personas)
            {
                lstStr.Add(persona.Name);
            }

            // Sorted with the default string comparer before joining, e.g. personas "Processor"
            // and "Admin" with ", " give "Admin, Processor"; a user with no personas gives an
            // empty string.
            lstStr.Sort();
            return String.Join(sSeparator, lstStr.ToArray());
        }

        // For @html and @htm ext returns html
        // For @printfile ext returns txt  
        // For no ext returns pdf
        // For all other cases returns ext itself
        public static string EncompassAttachmentExtension(string sName)
        {
            string sExt = Utils.FileExt(sName);
            // EndsWith is used, so any extension ending in html or htm (for example "xhtml") maps
            // to "html"; the checks ignore case, but the final branch returns sExt in its original
            // casing.
            if (sExt.ToLower().EndsWith("html") || sExt.ToLower().EndsWith("htm"))
            {
                return "html";
            }
            else if (sExt.ToLower().EndsWith("printfile"))
            {
                return "txt";
            }
            else if (sExt.Length < 1)
            {
                return "pdf";
            }
            else
            {
                return sExt;
            }
        }

        public static void AddAttachmentToTheTopOfDoc(TrackedDocument doc, Attachment att)
        {
            // Attachments are read before att is attached, so the loops below move only the
            // earlier ones.
            AttachmentList attachments = doc.GetAttachments();
            doc.Attach(att);
            // Each earlier attachment is detached and attached again after att, so att comes first
            // in attach order.
            foreach (Attachment att2 in attachments)
            {
                doc.Detach(att2);
            }
            foreach (Attachment att3 in attachments)
            {
                doc.Attach(att3);
            }
        }

        public static string Doc_GetDescription(TrackedDocument doc)
        {
            Type type1 = doc.GetType();
            // Reflection on the document's non-public "docItem" field; if that field or the
            // Description property is missing, GetField or GetProperty returns null and the next
            // call throws NullReferenceException.
            FieldInfo fiDI = type1.GetField("docItem", BindingFlags.Instance | BindingFlags.NonPublic);
            object oDI = fiDI.GetValue(doc);
            Type type2 = oDI.GetType();
            PropertyInfo piDescr = type2.GetProperty("Description");
            string sDescr = (string)piDescr.GetValue(oDI, null);
            // A null description is returned as an empty string.
            if (sDescr == null) sDescr = "";
            return sDescr;
        }

        public static void Doc_SetDescription(TrackedDocument doc, string sDescr)
        {
            Type type1 = doc.GetType();
            FieldInfo fiDI = type1.GetField("docItem", BindingFlags.Instance | BindingFlags.NonPublic);
            object oDI = fiDI.GetValue(doc);
            Type type2 = oDI.GetType();
            PropertyInfo piDescr = type2.GetProperty("Description");
            // Writes straight to the inner item's Description through the same reflection path as
            // Doc_GetDescription; nothing here saves the loan.
            piDescr.SetValue(oDI, sDescr, null);
        }

        // Set everyone has access to the document. sExcludeRoleAbbr can be null.
        public static void Doc_SetAccessForEveryone(Loan loan, TrackedDocument doc, string sExcludeRoleAbbr)
        {
            Roles roles = loan.Session.Loans.Roles;
            foreach (Role role in roles)
            {
                if (role != null)
                {
                    // Case-insensitive match; when sExcludeRoleAbbr is null, Equals returns false,
                    // so no role is skipped.
                    if (role.Abbreviation.Equals(sExcludeRoleAbbr, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        continue;
                    }
                    doc.RoleAccessList.Add(role);
                }
            }
        }

        // Set everyone has access to the document, including non-roled. sExcludeRoleAbbr can be null.
        public static void Doc_SetAccessForEveryoneAndOthers(Loan loan, TrackedDocument doc, string sExcludeRoleAbbr)
        {
            Roles roles = loan.Session.Loans.Roles;
            foreach (Role role in roles)
            {
                if (role != null)
                {
                    if (role.Abbreviation.Equals(sExcludeRoleAbbr, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        continue;
                    }
                    doc.RoleAccessList.Add(role);
                }
            }

            // The Others role is added after the loop and is not subject to the exclusion check.
            Role others = roles.Others;
            doc.RoleAccessList.Add(others);
        }

        public static string DocTmpl_GetDescription(DocumentTemplate template)
        {
            Type type1 = template.GetType();
            // Same reflection pattern as Doc_GetDescription, but through the template's non-public
            // "docTemplate" field.
            FieldInfo fiDT = type1.GetField("docTemplate", BindingFlags.Instance | BindingFlags.NonPublic);
            object oDT = fiDT.GetValue(template);
            Type type2 = oDT.GetType();
            PropertyInfo piDescr = type2.GetProperty("Description");
            string sDescr = (string)piDescr.GetValue(oDT, null);
            if (sDescr == null) sDescr = "";
            return sDescr;
        }

        public static int Cond_GetDaysTillDue(UnderwritingCondition cond)
        {
            Type type1 = cond.GetType();
            // Reads the condition's non-public "logItem" field; the int cast unboxes DaysTillDue
            // and throws if that property holds anything other than an int.
            FieldInfo fiLI = type1.GetField("logItem", BindingFlags.Instance | BindingFlags.NonPublic);
            object oLI = fiLI.GetValue(cond);
            Type type2 = oLI.GetType();
            PropertyInfo piDue = type2.GetProperty("DaysTillDue");
            int nDays = (int)piDue.GetValue(oLI, null);
            return nDays;
        }

        public static void Cond_SetDaysTillDue(UnderwritingCondition cond, int nDays)
        {
            Type type1 = cond.GetType();
            FieldInfo fiLI = type1.GetField("logItem", BindingFlags.Instance | BindingFlags.NonPublic);
            object oLI = fiLI.GetValue(cond);
            Type type2 = oLI.GetType();
            PropertyInfo piDue = type2.GetProperty("DaysTillDue");
            // The value is boxed as an int, so the property on the inner item has to accept int.
            piDue.SetValue(oLI, nDays, null);
        }

        public static string Cond_GetRequestedFrom(UnderwritingCondition cond)
        {
            Type type1 = cond.GetType();
            FieldInfo fiLI = type1.GetField("logItem", BindingFlags.Instance | BindingFlags.NonPublic);
            object oLI = fiLI.GetValue(cond);
            Type type2 = oLI.GetType();
            PropertyInfo piVal = type2.GetProperty("RequestedFrom");
            // May return null, unlike the description getters, which map null to an empty string.
            string sVal = (string)piVal.GetValue(oLI, null);
            return sVal;
        }

        public static void Cond_SetRequestedFrom(UnderwritingCondition cond, string sRequestedFrom)
        {
            Type type1 = cond.GetType();
            FieldInfo fiLI = type1.GetField("logItem", BindingFlags.Instance | BindingFlags.NonPublic);
            object oLI = fiLI.GetValue(cond);
            Type type2 = oLI.GetType();
            PropertyInfo piVal = type2.GetProperty("RequestedFrom");
            piVal.SetValue(oLI, sRequestedFrom, null);
        }

        public static List<TrackedDocument> AllDocumentsWithTitle(Loan loan, string sDocTitle)
        {
            List<TrackedDocument> lstDocs = new List<TrackedDocument>();

            LogEntryList allDocs = loan.Log.TrackedDocuments.GetDocumentsByTitle(sDocTitle);
            foreach (LogEntry logEntry in allDocs)
            {
                // Each entry from the title lookup is cast to TrackedDocument; an entry of another
                // type throws InvalidCastException.
                TrackedDocument doc = (TrackedDocument)logEntry;
                lstDocs.Add(doc);
            }

            return lstDocs;
        }

        public static AttachmentList AllAttachmentsForDoc(Loan loan, string sDocTitle)
        {
            // Collects the attachments of every document with the title into one new list, in
            // document order and then attachment order, with no duplicate removal.
            AttachmentList allAtt = new AttachmentList();

            List<TrackedDocument> lstDocs = AllDocumentsWithTitle(loan, sDocTitle);
            foreach (TrackedDocument doc in lstDocs)
            {
                AttachmentList attDocs = doc.GetAttachments();
                foreach (Attachment att in attDocs)
                {
                    allAtt.Add(att);
                }
            }

            return allAtt;
        }

        public static bool IsValidFieldID(Session session, string sFieldID)
        {
            // Both an exception from the descriptor indexer and a null descriptor give false.
            try
            {
                FieldDescriptor fd = session.Loans.FieldDescriptors[sFieldID];
                if (fd != null)
                    return true;
            }
            catch
            {
            }

            return false;
        }

        public static bool IsValidFieldIDList(Session session, List<string> lstFieldIDs)
        {
            // A null or empty list counts as valid; otherwise the first unknown ID returns false.
            if (lstFieldIDs != null)
            {
                foreach (string s in lstFieldIDs)
                {
                    if (IsValidFieldID(session, s) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static bool MilestoneExists(Session session, string sMilestone)
        {
            Milestones myMilestones = session.Loans.Milestones;
            foreach (Milestone curr in myMilestones)
            {
                // Archived milestones are skipped, so a name that exists only as an archived
                // milestone gives false.
                if (curr.IsArchived == false)
                {
                    if (curr.Name.Equals(sMilestone, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool PersonaExists(Session session, string sPersona)
        {
            Personas myPersonas = session.Users.Personas;
            foreach (Persona curr in myPersonas)
            {
                // Whole-name comparison ignoring case, with no trimming.
                if (curr.Name.Equals(sPersona, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return true;
                }
            }
            return false;
        }

        // Converts a date to a string using provide format. If date is null-type empty string ("") is returned.
        // If date value is not DateTime type then an attempt is made to parse it.
        // On any error empty string ("") is returned.
        public static string DateStr(object oDate, string sFormat)
        {
            string sRet;

            if (oDate != null)
            {
                DateTime dt;
                try
                {
                    // The unboxing cast succeeds only for a boxed DateTime; any other type throws
                    // and falls through to the parse attempt. An invalid sFormat also throws here,
                    // fails again in the fallback, and ends as "".
                    dt = (DateTime)oDate;
                    sRet = dt.ToString(sFormat);
                }
                catch
                {
                    try
                    {
                        // Fallback parses the object's text under the current culture; text that
                        // does not parse yields "".
                        sRet = DateTime.Parse(oDate.ToString()).ToString(sFormat);
                    }
                    catch
                    {
                        sRet = "";
                    }
                }
            }
            else
            {
                sRet = "";
            }

            return sRet;
        }

        public static string DateStr1(object oDate)
        {
            // Fixed formats: MM is month and mm is minutes, and HH in DateStr2 is the 24-hour
            // clock.
            return DateStr(oDate, "MM/dd/yyyy");
        }

        public static string DateStr2(object oDate)
        {
            return DateStr(oDate, "MM/dd/yyyy HH:mm");
        }

        // Set throwOnDecimalParseError to null to prevent exception thrown on parsing. 
        public static bool FieldEqualsToValue(Loan loan, string sFieldID, string sExpectedValue, string sThrowOnDecimalParseError)
        {
            // A null sExpectedValue throws here; the value is trimmed so that surrounding spaces
            // never cause a mismatch.
            sExpectedValue = sExpectedValue.Trim();


            // Case insensitive - Good for comparing decimal values
            string sCurrValue = loan.Fields[sFieldID].UnformattedValue.Trim();
            string sFormVal = loan.Fields[sFieldID].FormattedValue.Trim();
            // First pass: a case-insensitive match against either the unformatted or the formatted
            // value returns true at once. Only on a miss does the format-specific comparison below
            // run.
            if (sCurrValue.Equals(sExpectedValue, StringComparison.OrdinalIgnoreCase) == true ||
                sFormVal.Equals(sExpectedValue, StringComparison.OrdinalIgnoreCase) == true)
            {
                return true;
            }

            // The descriptor's format selects the comparison; formats not listed, such as plain
            // text, fall through to false after the text mismatch.
            FieldDescriptor fd = loan.Session.Loans.FieldDescriptors[sFieldID];
            if (fd.Format == LoanFieldFormat.DECIMAL_1 || fd.Format == LoanFieldFormat.DECIMAL_10 || fd.Format == LoanFieldFormat.DECIMAL_2 ||
                fd.Format == LoanFieldFormat.DECIMAL_3 || fd.Format == LoanFieldFormat.DECIMAL_4 || fd.Format == LoanFieldFormat.DECIMAL_5 ||
                fd.Format == LoanFieldFormat.DECIMAL_6 || fd.Format == LoanFieldFormat.DECIMAL_7 || fd.Format == LoanFieldFormat.DECIMAL_9 ||
                fd.Format == LoanFieldFormat.DECIMAL_FREE || fd.Format == LoanFieldFormat.INTEGER)
            {
                decimal dblCurrValue = loan.Fields[sFieldID].ToDecimal();
                decimal dblExpectedValue;
                // When parsing fails and sThrowOnDecimalParseError is null, the expected value
                // stays 0, so a field holding 0 matches any unparseable text.
                dblExpectedValue = 0;
                try
                {
                    // Currency style allows symbols and group separators under the current
                    // culture, so in a US culture "$1,500.00" parses to 1500 and equals a field
                    // value of 1500, because decimal equality ignores trailing zeros.
                    dblExpectedValue = decimal.Parse(sExpectedValue, System.Globalization.NumberStyles.Currency);
                }
                catch
                {
                    if (sThrowOnDecimalParseError != null)
                    {
                        throw new Exception(sThrowOnDecimalParseError);
                    }
                }
                if (dblCurrValue == dblExpectedValue)
                {
                    return true;
                }
            }
            else if (fd.Format == LoanFieldFormat.DATE)
            {
                // Both sides are parsed with DateTime.MinValue as the fallback, and only the date
                // parts are compared, so two unparseable values compare equal.
                DateTime dtCurrValue = ParseDateMinValueOnError(sFormVal);
                DateTime dtExpectedValue = ParseDateMinValueOnError(sExpectedValue);

                if (dtCurrValue.Date == dtExpectedValue.Date)
                {
                    return true;
                }
            }
            else if (fd.Format == LoanFieldFormat.PHONE || fd.Format == LoanFieldFormat.SSN)
            {
                // Digits-only comparison, so "(123) 456-7890" equals "1234567890".
                string sCurrValue2 = NumberStrOnly(loan.Fields[sFieldID].UnformattedValue);
                string sExpectedValue2 = NumberStrOnly(sExpectedValue);

                if (sCurrValue2.Equals(sExpectedValue2) == true)
                {
                    return true;
                }
            }
            else if (fd.Format == LoanFieldFormat.ZIPCODE)
            {
                string sCurrValue2 = NumberStrOnly(loan.Fields[sFieldID].UnformattedValue);
                string sExpectedValue2 = NumberStrOnly(sExpectedValue);

                // Only the first five digits are compared on each side, so ZIP+4 "12345-6789"
                // matches "12345".
                if (sCurrValue2.Length > 5)
                    sCurrValue2 = sCurrValue2.Substring(0, 5);

                if (sExpectedValue2.Length > 5)
                    sExpectedValue2 = sExpectedValue2.Substring(0, 5);

                if (sCurrValue2.Equals(sExpectedValue2) == true)
                {
                    return true;
                }
            }

            return false;
        }

        private static string NumberStrOnly(string s)
        {
            // Keeps only the ASCII digits 0 to 9 and drops every other character; a null input
            // throws.
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c >= '0' && c <= '9')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static DateTime ParseDateMinValueOnError(string s)
        {
            DateTime dt = DateTime.MinValue;

            // TryParse sets dt to DateTime.MinValue when it fails, and its return value is not
            // checked; parsing uses the current culture.
            DateTime.TryParse(s, out dt);

            return dt;
        }
    }
}
