/*
 * Static helpers that turn Encompass template values into display text and back. They cover
 * null-safe strings, role abbreviations, Yes/No, the five condition "prior to" codes, and document
 * template type and description. Unknown codes are shown with a "U-" prefix so they stay visible.
 * Unknown names are passed back unchanged.
 */
using System;
using System.Reflection;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Loans.Templates;

namespace BelroRen.Encompass
{
    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    public class TranslateTemplates
    {
        public enum ConditionCategory
        {
            Assets, Credit, Income, Legal, Misc, Property
        }
        /// <summary>
        /// These are the same five codes that PriorTo_IDtoName and PriorTo_NameToID compare,
        /// case-insensitively.
        /// </summary>
        public enum ConditionPriorTo
        {
            PTA, PTD, PTF, AC, PTP
        }

        public static string EmptyIfNull(string s)
        {
            if (s == null) return "";
            return s;
        }
        public static string RoleAbbr(Role role)
        {
            if (role == null || role.Abbreviation == null) return "";
            return role.Abbreviation;
        }

        /// <summary>
        /// Null or whitespace gives "", and "ptd" gives "Docs". An unrecognized code such as "XYZ"
        /// gives "U-XYZ". Fed back to PriorTo_NameToID, "U-XYZ" comes back as "U-XYZ" rather than
        /// "XYZ".
        /// </summary>
        public static string PriorTo_IDtoName(string sPriorTo)
        {
            if (string.IsNullOrWhiteSpace(sPriorTo)) return "";
            if (sPriorTo.Equals("PTA", StringComparison.OrdinalIgnoreCase)) return "Approval";
            if (sPriorTo.Equals("PTD", StringComparison.OrdinalIgnoreCase)) return "Docs";
            if (sPriorTo.Equals("PTF", StringComparison.OrdinalIgnoreCase)) return "Funding";
            if (sPriorTo.Equals("AC", StringComparison.OrdinalIgnoreCase)) return "Closing";
            if (sPriorTo.Equals("PTP", StringComparison.OrdinalIgnoreCase)) return "Purchase";
            return "U-" + sPriorTo;
        }
        /// <summary>
        /// This is the inverse of PriorTo_IDtoName for the five known names, so "docs" gives "PTD".
        /// Any other non-blank text is returned as given.
        /// </summary>
        public static string PriorTo_NameToID(string sPriorTo)
        {
            if (string.IsNullOrWhiteSpace(sPriorTo)) return "";
            if (sPriorTo.Equals("Approval", StringComparison.OrdinalIgnoreCase)) return "PTA";
            if (sPriorTo.Equals("Docs", StringComparison.OrdinalIgnoreCase)) return "PTD";
            if (sPriorTo.Equals("Funding", StringComparison.OrdinalIgnoreCase)) return "PTF";
            if (sPriorTo.Equals("Closing", StringComparison.OrdinalIgnoreCase)) return "AC";
            if (sPriorTo.Equals("Purchase", StringComparison.OrdinalIgnoreCase)) return "PTP";
            return sPriorTo;
        }

        public static string BoolYN(bool b)
        {
            if (b) return "Yes";
            return "No";
        }

        /// <summary>
        /// Reads the description through reflection, because it is taken from a non-public instance
        /// field named "docTemplate" and then from that object's public Description property. If
        /// that field or property is not found on the runtime types, GetField or GetProperty
        /// returns null and the next call throws a NullReferenceException. A null description
        /// becomes "".
        /// </summary>
        public static string DocTmpl_GetDescription(DocumentTemplate template)
        {
            Type t1 = template.GetType();
            FieldInfo fi = t1.GetField("docTemplate", BindingFlags.Instance | BindingFlags.NonPublic);
            object o = fi.GetValue(template);

            Type t2 = o.GetType();
            PropertyInfo fi2 = t2.GetProperty("Description");
            string sDesc = (string) fi2.GetValue(o, null);
            return EmptyIfNull(sDesc);
        }

        public static string DocTmpl_Type(DocumentTemplate template)
        {
            switch (template.Type)
            {
                case DocumentTemplateType.CustomForm: return "Custom Form";    // == 2
                case DocumentTemplateType.Form:       return "Standard Form";  // == 1
                case DocumentTemplateType.Needed:     return "Needed";         // == 3
                case DocumentTemplateType.None:       return "";               // == 0
                case DocumentTemplateType.Other:      return "Other";          // == 100
                // An enum value with no case here shows as "U-" plus its number, for example
                // "U-5".
                default: return "U-" + ((int)template.Type).ToString();
            }
        }

    } // end class TranslateTemplates
} // end namespace
