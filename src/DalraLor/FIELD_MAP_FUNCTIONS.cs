// Project: Loan Export
// File: FIELD_MAP_FUNCTIONS.cs
// Purpose:
//    * Special functions for computed mapping
//    * Each "Special function" of the form "Special_xxx()" will be
//      automatically listed in Settings for the field map
//    * Each special function can use Attributes [RequiredFields] to specify which
//      fields must be present in the mapping

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EllieMae.Encompass.BusinessObjects.Loans;
using BelroRen;

namespace DalraLor
{
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class FIELD_MAP_FUNCTIONS
    {
        /// <summary>
        /// Loan read by FieldStr and set only by the constructor, so the Special_ methods and
        /// ExecSpecialFunction need an instance built with a loan, while the static helpers never
        /// use it.
        /// </summary>
        private Loan LOAN = null;

        public FIELD_MAP_FUNCTIONS(Loan loan)
        {
            LOAN = loan;
        }

        // Check if it exists in this class. Use the name "Special_"+mapping
        public static bool CheckIfSpecialFunctionExists(string sFunctionName)
        {
            try
            {
                Type thisType = typeof(FIELD_MAP_FUNCTIONS);
                // Any public instance method with this exact, case-sensitive name counts, so
                // FieldStr or ExecSpecialFunction also report as existing; a null name or an
                // overloaded name throws, and the catch turns that into false.
                MethodInfo theMethod = thisType.GetMethod(sFunctionName, BindingFlags.Public | BindingFlags.Instance);
                if (theMethod != null)
                    return true;
            }
            catch { }
            return false;
        }

        // Get its required field list by embedded attribute 'RequiredFields'
        public static List<string> GetSpecialFunctionRequiredFields(string sFunctionName)
        {
            List<string> lstRequiredFields = new List<string>();
            try
            {
                Type thisType = typeof(FIELD_MAP_FUNCTIONS);
                MethodInfo theMethod = thisType.GetMethod(sFunctionName, BindingFlags.Public | BindingFlags.Instance);
                if (theMethod != null)
                {
                    // A matching method with no RequiredFields attribute leaves attrib null, so
                    // the next line throws and the catch returns the list still empty.
                    FIELD_MAP_FUNCTIONS.RequiredFields attrib = theMethod.GetCustomAttribute<FIELD_MAP_FUNCTIONS.RequiredFields>();
                    // Entries are not trimmed after the comma split: "364, 4002" yields "364" and
                    // " 4002".
                    string[] arFields = attrib.FieldList.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string sField in arFields)
                    {
                        lstRequiredFields.Add(sField);
                    }
                }
            }
            catch { }
            // The sort runs on every path, including the empty list from a failed lookup.
            lstRequiredFields.Sort(BelroRen.Sorting.SortByNumberThenLetters);
            return lstRequiredFields;
        }

        // Enumerate all special functions for combo box
        public static void EnumerateSpecialFunctionsInComboBox(ComboBox cbo, string sSelectFunction)
        {
            List<string> lstFunctions = EnumerateSpecialFunctions();
            cbo.Items.Clear();
            // Index 0 is always a blank entry, so function entries start at index 1.
            cbo.Items.Add("");
            int iSelect = -1;
            foreach (string sFunction in lstFunctions)
            {
                int iIndex = cbo.Items.Add(sFunction);
                // Exact, case-sensitive match; because of the blank entry, the second function
                // found lands at index 2.
                if (sFunction.Equals(sSelectFunction))
                    iSelect = iIndex;
            }
            // With no match, including an empty or null name, no item is selected after the Clear.
            if (iSelect >= 0)
                cbo.SelectedIndex = iSelect;
        }

        /// <summary>
        /// Reflect the class to get the special functions we have implemented
        /// </summary>
        static private List<string> EnumerateSpecialFunctions()
        {
            List<string> lstFunctions = new List<string>();

            Type thisType = typeof(FIELD_MAP_FUNCTIONS);
            // GetMethods also returns inherited public methods such as ToString, which the prefix
            // filter drops; the list keeps reflection's order and is not sorted.
            MethodInfo[] theMethods = thisType.GetMethods(BindingFlags.Public | BindingFlags.Instance);
            foreach (MethodInfo mi in theMethods)
            {
                if (mi.Name.StartsWith("Special_"))
                    lstFunctions.Add(mi.Name);
            }
            return lstFunctions;
        }

        /// <summary>
        /// Execute
        /// </summary>
        public string ExecSpecialFunction(string sFunctionName)
        {
            Type thisType = typeof(FIELD_MAP_FUNCTIONS);
            // An unknown name leaves theMethod null and Invoke throws, so callers check with
            // CheckIfSpecialFunctionExists first; an exception inside the called method arrives
            // wrapped in TargetInvocationException.
            MethodInfo theMethod = thisType.GetMethod(sFunctionName, BindingFlags.Public | BindingFlags.Instance);
            object result = theMethod.Invoke(this, null);
            return result.ToString();
        }

        // Example: this function requires fields ID 19 (Loan Purpose)
        [FIELD_MAP_FUNCTIONS.RequiredFields("19")]
        public string Special_LoanPurposeTranslation()
        {
            // Translation is Loan Purpose (ID 19)
            //    ConstructionToPermanent   R
            //    NoCash-Out Refinance      R
            //    Purchase                  P
            //    ConstructionOnly          P
            //    Cash-Out Refinance        R

            string T = FieldStr("19");
            string sResult = "";

            switch (T)
            {
                case "ConstructionToPermanent":
                    sResult = "R";
                    break;
                case "NoCash-Out Refinance":
                    sResult = "R";
                    break;
                case "Purchase":
                    sResult = "P";
                    break;
                case "ConstructionOnly":
                    sResult = "P";
                    break;
                case "Cash-Out Refinance":
                    sResult = "R";
                    break;
                // Any other value, including an empty field or different casing, is returned as
                // read.
                default:
                    sResult = T;
                    break;
            }

            return sResult;
        }

        /// <summary>
        /// The comma split in GetSpecialFunctionRequiredFields turns this text into "2001", " IF
        /// ESCROW: VEND.X396" and " IF TITLE: VEND.X398".
        /// </summary>
        [FIELD_MAP_FUNCTIONS.RequiredFields("2001, IF ESCROW: VEND.X396, IF TITLE: VEND.X398")]
        public string Special_BankABANumber()
        {
            string T = FieldStr("2001");
            // Only the trimmed value "2" selects VEND.X398; any other value of field 2001,
            // including empty, falls to VEND.X396.
            if (T == "2")
                return FieldStr("VEND.X398");
            else
                return FieldStr("VEND.X396");
        }

        [FIELD_MAP_FUNCTIONS.RequiredFields("2001, IF ESCROW: VEND.X397, IF TITLE: VEND.X399")]
        public string Special_BankAccountNumber()
        {
            string T = FieldStr("2001");
            // Same rule as Special_BankABANumber, choosing between VEND.X399 and VEND.X397.
            if (T == "2")
                return FieldStr("VEND.X399");
            else
                return FieldStr("VEND.X397");
        }

        [FIELD_MAP_FUNCTIONS.RequiredFields("4000, 4001, 4002, 4003")]
        public string Special_BorrFullName()
        {
            string sName = FieldStr("4000") + " " + FieldStr("4001") + " " + FieldStr("4002") + " " + FieldStr("4003");
            // One Replace pass turns each pair of spaces into one, so a single empty field
            // disappears: "John", "", "Smith", "" gives "John  Smith " then "John Smith"; two
            // adjacent empty fields leave three spaces, which reduce only to two.
            sName = sName.Replace("  ", " ").Trim();
            return sName;
        }

        [FIELD_MAP_FUNCTIONS.RequiredFields("4000, 4001, 4002, 4003")]
        public string Special_BorrFullNameRev()
        {
            // "Smith", "Jr", "John", "A" gives "Smith Jr, John A"; with first and middle empty the
            // result is "Smith Jr," because Trim keeps the comma.
            string sName = FieldStr("4002") + " " + FieldStr("4003");
            sName = sName.Replace("  ", " ").Trim();
            sName = sName + ", " + FieldStr("4000") + " " + FieldStr("4001");
            sName = sName.Replace("  ", " ").Trim();
            return sName;
        }

        [FIELD_MAP_FUNCTIONS.RequiredFields("4004, 4005, 4006, 4007")]
        public string Special_CoBorrFullName()
        {
            string sName = FieldStr("4004") + " " + FieldStr("4005") + " " + FieldStr("4006") + " " + FieldStr("4007");
            sName = sName.Replace("  ", " ").Trim();
            return sName;
        }

        [FIELD_MAP_FUNCTIONS.RequiredFields("4004, 4005, 4006, 4007")]
        public string Special_CoBorrFullNameRev()
        {
            // Same ordering and spacing as Special_BorrFullNameRev, using co-borrower fields 4004
            // to 4007.
            string sName = FieldStr("4006") + " " + FieldStr("4007");
            sName = sName.Replace("  ", " ").Trim();
            sName = sName + ", " + FieldStr("4004") + " " + FieldStr("4005");
            sName = sName.Replace("  ", " ").Trim();
            return sName;
        }

        [FIELD_MAP_FUNCTIONS.RequiredFields("364, 4002")]
        public string Special_FtpFileName()
        {
            // Local time to the second gives "<364>_<4002>_yyyyMMdd_HHmmss.pdf"; two calls in the
            // same second return the same name, and empty fields leave adjacent underscores.
            string sFileName = FieldStr("364") + "_" + FieldStr("4002") + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".pdf";
            return sFileName;
        }

        /// <summary>
        /// Quickly get the field value as a string
        /// </summary>
        public string FieldStr(string sFieldID)
        {
            // Every special function reads through here, so comparisons such as T == "2" see the
            // trimmed value.
            return LOAN.Fields[sFieldID].UnformattedValue.Trim();
        }

        /// <summary>
        /// This attribute marks required fields in Special_* functions
        /// </summary>
        public class RequiredFields : System.Attribute
        {
            public string FieldList { get; set; }

            public RequiredFields(string s)
            {
                this.FieldList = s;
            }
        }
    }
}
