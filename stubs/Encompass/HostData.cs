// Stand-in for the host's server data: loads and saves the data folder a stand-in session starts on.
//
// Data folder format (all XML attributes are plain text):
//   Host.xml            <Host> with, in any order:
//                         <Persona Name DisplayOrder/>   <User ID FirstName LastName Personas="a;b"/>
//                         <Role Abbreviation Name [Others="true"]/> (Name is for the reader)   <Milestone Name [IsArchived="true"]/>
//                         <Folder Name DisplayName/>   <DocumentTemplate Name Description Type/>
//                         <Field ID Description Format(LoanFieldFormat) Type(Standard|Virtual|Custom)
//                                [RDB="true"] [Multi(MultiInstanceSpecifierType)]/>
//   Loans/*.xml         one loan a file: <Loan Guid Folder DateCreated(yyyy-MM-dd)>
//                         <Field ID>unformatted value</Field>
//                         <Document Title Description [Access="LO;Others"]><Attachment Title File/></Document>
//                         <Attachment Title File/> (on the loan, in no document)
//                         <Condition Title DaysTillDue RequestedFrom/>
//   Files/<File>        attachment files (the name's extension gives the type)
//   CustomData/<name>   custom data objects
// Field 364 is the loan number; "Loan.BorrowerLastName" is field 4002, "Loan.DateFunded" field MS.FUN.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using EllieMae.Encompass.BusinessEnums;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.BusinessObjects.Loans.Logging;
using EllieMae.Encompass.BusinessObjects.Loans.Templates;
using EllieMae.Encompass.BusinessObjects.Users;
using EllieMae.Encompass.Client;

namespace EllieMae.Encompass
{
    internal class HostData
    {
        internal string sFolder;
        internal List<Persona> lstPersonas = new List<Persona>();
        internal List<User> lstUsers = new List<User>();
        internal List<Role> lstRoles = new List<Role>();
        internal Role roleOthers;
        internal List<Milestone> lstMilestones = new List<Milestone>();
        internal List<LoanFolder> lstFolders = new List<LoanFolder>();
        internal List<DocumentTemplate> lstTemplates = new List<DocumentTemplate>();
        internal List<FieldDescriptor> lstDescriptors;
        private Dictionary<string, FieldDescriptor> dictDescriptors;

        internal HostData(string sDataFolder)
        {
            sFolder = Path.GetFullPath(sDataFolder);
            XElement host = XDocument.Load(Path.Combine(sFolder, "Host.xml")).Root;
            foreach (XElement e in host.Elements("Persona"))
                lstPersonas.Add(new Persona(Att(e, "Name"), int.Parse(Att(e, "DisplayOrder", "0"))));
            foreach (XElement e in host.Elements("User"))
            {
                User user = new User(Att(e, "ID"), Att(e, "FirstName"), Att(e, "LastName"));
                foreach (string sName in Att(e, "Personas").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    user.lstPersonas.Add(lstPersonas.First(p => p.Name.Equals(sName.Trim(), StringComparison.OrdinalIgnoreCase)));
                lstUsers.Add(user);
            }
            foreach (XElement e in host.Elements("Role"))
            {
                Role role = new Role(Att(e, "Abbreviation"));
                if (Att(e, "Others") == "true") roleOthers = role;
                else lstRoles.Add(role);
            }
            foreach (XElement e in host.Elements("Milestone"))
                lstMilestones.Add(new Milestone(Att(e, "Name"), Att(e, "IsArchived") == "true"));
            foreach (XElement e in host.Elements("Folder"))
                lstFolders.Add(new LoanFolder(Att(e, "Name"), Att(e, "DisplayName", Att(e, "Name"))));
            foreach (XElement e in host.Elements("DocumentTemplate"))
                lstTemplates.Add(new DocumentTemplate(Att(e, "Description"),
                    (DocumentTemplateType)Enum.Parse(typeof(DocumentTemplateType), Att(e, "Type", "None"))));
            LoadDescriptors();
        }

        internal void LoadDescriptors()
        {
            List<FieldDescriptor> lst = new List<FieldDescriptor>();
            XElement host = XDocument.Load(Path.Combine(sFolder, "Host.xml")).Root;
            foreach (XElement e in host.Elements("Field"))
            {
                string sType = Att(e, "Type", "Standard");
                string sMulti = Att(e, "Multi");
                lst.Add(new FieldDescriptor
                {
                    FieldID = Att(e, "ID"),
                    Description = Att(e, "Description"),
                    Format = (LoanFieldFormat)Enum.Parse(typeof(LoanFieldFormat), Att(e, "Format", "STRING")),
                    IsVirtualField = sType == "Virtual",
                    IsCustomField = sType == "Custom",
                    InReportingDatabase = Att(e, "RDB") == "true",
                    MultiInstance = sMulti != "",
                    InstanceSpecifierType = sMulti == "" ? MultiInstanceSpecifierType.None : (MultiInstanceSpecifierType)Enum.Parse(typeof(MultiInstanceSpecifierType), sMulti),
                });
            }
            Dictionary<string, FieldDescriptor> dict = new Dictionary<string, FieldDescriptor>(StringComparer.OrdinalIgnoreCase);
            foreach (FieldDescriptor fd in lst) dict[fd.FieldID] = fd;
            lstDescriptors = lst;
            dictDescriptors = dict;
        }

        internal static string Att(XElement e, string sName, string sDefault = "")
        {
            XAttribute a = e.Attribute(sName);
            return a == null ? sDefault : a.Value;
        }

        internal User FindUser(string sUserID)
        {
            if (sUserID == null) return null;
            return lstUsers.FirstOrDefault(u => u.ID.Equals(sUserID.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        internal FieldDescriptor FindDescriptor(string sFieldID)
        {
            FieldDescriptor fd;
            if (sFieldID == null) return null;
            return dictDescriptors.TryGetValue(sFieldID.Trim(), out fd) ? fd : null;
        }

        private IEnumerable<string> LoanFiles()
        {
            string sDir = Path.Combine(sFolder, "Loans");
            return Directory.Exists(sDir) ? Directory.GetFiles(sDir, "*.xml").OrderBy(f => f, StringComparer.Ordinal) : new string[0];
        }

        internal string FindLoanFile(string sGuid)
        {
            Guid g;
            if (!System.Guid.TryParse(sGuid, out g)) return null;
            foreach (string sFile in LoanFiles())
            {
                Guid gFile;
                if (System.Guid.TryParse(Att(XDocument.Load(sFile).Root, "Guid"), out gFile) && gFile == g) return sFile;
            }
            return null;
        }

        internal List<Loan> LoadAllLoans(Session session)
        {
            return LoanFiles().Select(f => LoadLoan(session, f)).ToList();
        }

        internal static Loan LoadLoan(Session session, string sFile)
        {
            XElement root = XDocument.Load(sFile).Root;
            string sFiles = Path.Combine(session.Data.sFolder, "Files");
            Loan loan = new Loan(session, sFile);
            loan.Guid = Att(root, "Guid");
            loan.FolderName = Att(root, "Folder");
            loan.DateCreated = DateTime.ParseExact(Att(root, "DateCreated"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            foreach (XElement e in root.Elements("Field")) loan.dictFields[Att(e, "ID")] = e.Value;
            foreach (XElement e in root.Elements("Document"))
            {
                TrackedDocument doc = new TrackedDocument(loan, Att(e, "Title"), Att(e, "Description"));
                foreach (XElement a in e.Elements("Attachment"))
                {
                    Attachment att = LoadAttachment(loan, a, sFiles);
                    doc.lstAttachments.Add(att);
                    loan.lstAttachments.Add(att);
                }
                foreach (string sAbbr in Att(e, "Access").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Role role = session.Data.roleOthers != null && session.Data.roleOthers.Abbreviation == sAbbr
                        ? session.Data.roleOthers : session.Data.lstRoles.First(r => r.Abbreviation == sAbbr);
                    doc.RoleAccessList.Add(role);
                }
                loan.lstDocs.Add(doc);
            }
            foreach (XElement a in root.Elements("Attachment")) loan.lstAttachments.Add(LoadAttachment(loan, a, sFiles));
            foreach (XElement e in root.Elements("Condition"))
                loan.lstConds.Add(new UnderwritingCondition(Att(e, "Title"), int.Parse(Att(e, "DaysTillDue", "0")), Att(e, "RequestedFrom")));
            return loan;
        }

        private static Attachment LoadAttachment(Loan loan, XElement a, string sFiles)
        {
            Attachment att = new Attachment(loan, Att(a, "File"), Att(a, "Title"));
            att.sPath = Path.Combine(sFiles, Att(a, "File"));
            return att;
        }

        internal static void SaveLoan(Loan loan)
        {
            string sFiles = Path.Combine(loan.session.Data.sFolder, "Files");
            XElement root = new XElement("Loan", new XAttribute("Guid", loan.Guid), new XAttribute("Folder", loan.FolderName),
                new XAttribute("DateCreated", loan.DateCreated.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
            foreach (KeyValuePair<string, string> kv in loan.dictFields)
                root.Add(new XElement("Field", new XAttribute("ID", kv.Key), kv.Value));
            foreach (TrackedDocument doc in loan.lstDocs)
            {
                XElement e = new XElement("Document", new XAttribute("Title", doc.Title), new XAttribute("Description", doc.Description ?? ""));
                if (doc.RoleAccessList.Count > 0)
                    e.Add(new XAttribute("Access", string.Join(";", doc.RoleAccessList.Select(r => r.Abbreviation))));
                foreach (Attachment att in doc.lstAttachments) e.Add(SaveAttachment(att, sFiles));
                root.Add(e);
            }
            foreach (Attachment att in loan.lstAttachments)
            {
                if (!loan.lstDocs.Any(d => d.lstAttachments.Contains(att))) root.Add(SaveAttachment(att, sFiles));
            }
            foreach (UnderwritingCondition cond in loan.lstConds)
                root.Add(new XElement("Condition", new XAttribute("Title", cond.Title), new XAttribute("DaysTillDue", cond.DaysTillDue),
                    new XAttribute("RequestedFrom", cond.RequestedFrom ?? "")));
            XDocument xdoc = new XDocument(new XComment(" Stand-in host data: one loan (format: stubs/Encompass/HostData.cs). "), root);
            using (XmlWriter w = XmlWriter.Create(loan.sFile, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true, Encoding = new UTF8Encoding(false) }))
                xdoc.Save(w);
        }

        private static XElement SaveAttachment(Attachment att, string sFiles)
        {
            if (att.sPath == null)
            {
                Directory.CreateDirectory(sFiles);
                att.sPath = Path.Combine(sFiles, att.Name);
                File.WriteAllBytes(att.sPath, att.arrContent);
            }
            return new XElement("Attachment", new XAttribute("Title", att.Title), new XAttribute("File", att.Name));
        }
    }

    /// <summary>Field values: normalizing what is set and formatting what is shown, per the field's format.</summary>
    internal static class FieldFormat
    {
        private static readonly CultureInfo US = new CultureInfo("en-US");

        private static int Decimals(LoanFieldFormat f)
        {
            switch (f)
            {
                case LoanFieldFormat.INTEGER: return 0;
                case LoanFieldFormat.DECIMAL_1: return 1;
                case LoanFieldFormat.DECIMAL_2: return 2;
                case LoanFieldFormat.DECIMAL_3: return 3;
                case LoanFieldFormat.DECIMAL_4: return 4;
                case LoanFieldFormat.DECIMAL_5: return 5;
                case LoanFieldFormat.DECIMAL_6: return 6;
                case LoanFieldFormat.DECIMAL_7: return 7;
                case LoanFieldFormat.DECIMAL_9: return 9;
                case LoanFieldFormat.DECIMAL_10: return 10;
                case LoanFieldFormat.DECIMAL_FREE: return 99;
                default: return -1;
            }
        }

        internal static string Normalize(FieldDescriptor fd, string sValue)
        {
            string s = (sValue ?? "").Trim();
            if (s == "") return "";
            int nDec = Decimals(fd.Format);
            try
            {
                if (nDec >= 0)
                {
                    decimal d = decimal.Parse(s, NumberStyles.Currency, US);
                    if (nDec == 0 && d != decimal.Truncate(d)) throw new FormatException();
                    return nDec == 99 ? d.ToString("0.##########", CultureInfo.InvariantCulture) : d.ToString("F" + nDec, CultureInfo.InvariantCulture);
                }
                if (fd.Format == LoanFieldFormat.DATE) return DateTime.Parse(s, US).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new Exception("Invalid value for field '" + fd.FieldID + "' (" + fd.Format + "): " + s);
            }
            return s;
        }

        internal static string Format(FieldDescriptor fd, string s)
        {
            if (s == "") return "";
            int nDec = Decimals(fd.Format);
            decimal d;
            if (nDec >= 0 && decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
                return d.ToString(nDec == 99 ? "#,0.##########" : "#,0." + new string('0', nDec), US).TrimEnd('.');
            string sDigits = new string(s.Where(char.IsDigit).ToArray());
            if (fd.Format == LoanFieldFormat.PHONE && sDigits.Length == 10)
                return "(" + sDigits.Substring(0, 3) + ") " + sDigits.Substring(3, 3) + "-" + sDigits.Substring(6);
            if (fd.Format == LoanFieldFormat.SSN && sDigits.Length == 9)
                return sDigits.Substring(0, 3) + "-" + sDigits.Substring(3, 2) + "-" + sDigits.Substring(5);
            if (fd.Format == LoanFieldFormat.ZIPCODE && sDigits.Length == 9)
                return sDigits.Substring(0, 5) + "-" + sDigits.Substring(5);
            return s;
        }
    }

    /// <summary>Reporting names: "Loan.*" loan properties and "Fields.&lt;id&gt;" for fields in the reporting database.</summary>
    internal static class ReportValue
    {
        private static readonly string[] arrLoanNames = { "Loan.LoanFolder", "Loan.LoanNumber", "Loan.BorrowerLastName", "Loan.DateFunded", "Loan.DateCreated" };

        internal static void Check(HostData data, string sName)
        {
            if (arrLoanNames.Contains(sName, StringComparer.OrdinalIgnoreCase)) return;
            FieldDescriptor fd = sName.StartsWith("Fields.", StringComparison.OrdinalIgnoreCase) ? data.FindDescriptor(sName.Substring(7)) : null;
            if (fd == null || !fd.InReportingDatabase) throw new Exception("Field '" + sName + "' is not in the reporting database");
        }

        private static string FieldID(string sName)
        {
            switch (sName.ToLower())
            {
                case "loan.loannumber": return "364";
                case "loan.borrowerlastname": return "4002";
                case "loan.datefunded": return "MS.FUN";
                default: return sName.Substring(7);
            }
        }

        internal static string GetString(Loan loan, string sName)
        {
            if (sName.Equals("Loan.LoanFolder", StringComparison.OrdinalIgnoreCase)) return loan.FolderName;
            if (sName.Equals("Loan.DateCreated", StringComparison.OrdinalIgnoreCase)) return loan.DateCreated.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            return loan.GetValue(FieldID(sName));
        }

        /// <summary>Dates as DateTime, numbers as decimal (null when blank), anything else as text.</summary>
        internal static object Get(Loan loan, string sName)
        {
            if (sName.Equals("Loan.DateCreated", StringComparison.OrdinalIgnoreCase)) return loan.DateCreated;
            string s = GetString(loan, sName);
            if (sName.Equals("Loan.LoanFolder", StringComparison.OrdinalIgnoreCase)) return s;
            FieldDescriptor fd = loan.Descriptor(FieldID(sName));
            if (fd.Format == LoanFieldFormat.DATE) return s == "" ? (object)null : DateTime.Parse(s, CultureInfo.GetCultureInfo("en-US"));
            if (fd.Format == LoanFieldFormat.INTEGER || fd.Format.ToString().StartsWith("DECIMAL"))
                return s == "" ? (object)null : decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture);
            return s;
        }
    }
}
