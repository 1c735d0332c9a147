/*
 * Runs a small window that edits an ACL and saves it back to an XML file. Main starts the session,
 * loads the ACL from the file when it exists, and takes a snapshot of its XML. It then hands the
 * same ACL object to the control. On each idle pass, the ACL is serialized again and compared with
 * the snapshot, and only a difference rewrites the file. ShowChecks then reprints the per-user
 * checks.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using BelroRen.UserPersonaACL;
using EllieMae.Encompass.BusinessObjects.Users;
using EllieMae.Encompass.Client;

namespace AclExample
{
    /// <summary>
    /// CtrlUsersAndPersonas over a RecACL kept in an XML file, on a stand-in session.
    /// Usage: AclExample.exe [data folder, "" for stubs/SampleData] [acl xml file, default acl.xml]
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Shared by Main and ShowChecks, which lists the session's users.
        /// </summary>
        static Session SESSION;
        static RecACL ACL;
        static string sXmlPath;
        static string sSavedXml;
        static TextBox txtChecks;
        static readonly XmlSerializer xs = new XmlSerializer(typeof(RecACL));

        [STAThread]
        static void Main(string[] args)
        {
            // An empty first argument also falls through to the folder search.
            string sDataFolder = args.Length > 0 && args[0] != "" ? args[0] : FindSampleData();
            // Made absolute once, so the title and every save use one path even if the current
            // folder changes later.
            sXmlPath = Path.GetFullPath(args.Length > 1 ? args[1] : "acl.xml");

            SESSION = new Session();
            SESSION.Start(sDataFolder, "admin");

            ACL = new RecACL();
            // Without the file the ACL starts empty, and the file is first written after the first
            // edit.
            if (File.Exists(sXmlPath))
            {
                using (StreamReader sr = new StreamReader(sXmlPath)) ACL = (RecACL)xs.Deserialize(sr);
            }
            // The snapshot is taken after loading, so the first idle pass sees no change and does
            // not rewrite the file just opened.
            sSavedXml = ToXml();

            Form frm = new Form { Text = "ACL Example - " + sXmlPath, Width = 760, Height = 700, Font = new System.Drawing.Font("Tahoma", 9F) };
            CtrlUsersAndPersonas ctrl = new CtrlUsersAndPersonas { Dock = DockStyle.Fill };
            txtChecks = new TextBox { Dock = DockStyle.Bottom, Height = 110, Multiline = true, ReadOnly = true };
            frm.Controls.Add(ctrl);
            frm.Controls.Add(txtChecks);
            // The control edits this ACL object in place, which is why serializing it is enough to
            // see its edits.
            ctrl.SetDATA(SESSION, ACL, new RecUIParams("Export"));
            ShowChecks();

            // The control edits ACL in place and raises no event: save whenever its XML changes.
            Application.Idle += delegate
            {
                string sXml = ToXml();
                // Idle fires often, so unchanged XML returns before any file write.
                if (sXml == sSavedXml) return;
                using (StreamWriter sw = new StreamWriter(sXmlPath)) xs.Serialize(sw, ACL);
                sSavedXml = sXml;
                ShowChecks();
            };
            Application.Run(frm);
        }

        static string ToXml()
        {
            using (StringWriter sw = new StringWriter())
            {
                xs.Serialize(sw, ACL);
                return sw.ToString();
            }
        }

        static void ShowChecks()
        {
            StringBuilder sb = new StringBuilder();
            foreach (User user in SESSION.Users.GetAllUsers())
            {
                // One line per user from the two ACL checks, reprinted after every save.
                sb.AppendLine(user.ID + ":  IsUserBypassed=" + ACL.IsUserBypassed(user) + ",  IsUserOrPersonaSet=" + ACL.IsUserOrPersonaSet(user));
            }
            txtChecks.Text = sb.ToString();
        }

        /// <summary>stubs/SampleData in a parent folder of the exe or of the current folder.</summary>
        static string FindSampleData()
        {
            foreach (string sStart in new[] { AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory })
            {
                // Climbs through parent folders until the root, whose Parent is null.
                for (DirectoryInfo di = new DirectoryInfo(sStart); di != null; di = di.Parent)
                {
                    string s = Path.Combine(di.FullName, "stubs", "SampleData");
                    if (Directory.Exists(s)) return s;
                }
            }
            throw new DirectoryNotFoundException("stubs/SampleData not found: give the data folder as the first argument");
        }
    }
}
