// Stand-in for the host's window: a loan open on a custom form that holds the plug-in's four buttons.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EllieMae.Encompass.Automation;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Client;
using EllieMae.Encompass.Query;

namespace EncompassHost
{
    /// <summary>
    /// Usage: EncompassHost.exe [data folder, "" for stubs/SampleData] [loan number, default the first loan]
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Starts a session on the data folder as admin, then opens and locks the loan given by
        /// number, or the first one found. It then shows a window whose four buttons click the
        /// like-named controls of the current FormPlugin. A new plug-in is made whenever
        /// EncompassApplication.Changed reports a different current loan.
        /// </summary>
        static readonly string[] arrButtons = { "btnSettings", "btnExport", "btnBatchExport", "btnErrorReport" };
        static readonly string[] arrTexts = { "Settings", "Export This Loan", "Batch Export", "Error Report" };
        static ElteVel.FormPlugin FRM;

        [STAThread]
        static void Main(string[] args)
        {
            Session session = new Session();
            session.Start(args.Length > 0 && args[0] != "" ? args[0] : FindSampleData(), "admin");
            var ids = session.Loans.Query(args.Length > 1
                ? new StringFieldCriterion("Loan.LoanNumber", args[1], StringFieldMatchType.Exact, true) : null);
            Loan loan = session.Loans.Open(ids[0].Guid);
            loan.Lock();

            Form frm = new Form { Text = "Loan Export", Width = 640, Height = 130, Font = new Font("Tahoma", 9F) };
            Label lblLoan = new Label { Dock = DockStyle.Top, Height = 28, TextAlign = ContentAlignment.MiddleLeft };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Fill };
            for (int i = 0; i < arrButtons.Length; i++)
            {
                string sName = arrButtons[i];
                Button btn = new Button { Name = sName, Text = arrTexts[i], Width = 145, Height = 28 };
                btn.Click += delegate { ((EllieMae.Encompass.Forms.Button)FRM.FindControl(sName)).PerformClick(); };
                pnlButtons.Controls.Add(btn);
            }
            frm.Controls.Add(pnlButtons);
            frm.Controls.Add(lblLoan);

            // As the host rebuilds its form, a newly opened loan gets a new plug-in instance.
            EncompassApplication.Changed += delegate
            {
                Loan current = EncompassApplication.CurrentLoan;
                if (current != null && (FRM == null || FRM.Loan != current))
                {
                    FRM = new ElteVel.FormPlugin();
                    FRM.AttachForm(current, arrButtons);
                    FRM.CreateControls();
                }
                lblLoan.Text = (current == null ? "No loan" : "Loan " + current.LoanNumber) + " - Form: " + EncompassApplication.CurrentFormName;
            };
            EncompassApplication.Start(session, loan, "Loan Export");
            Application.Run(frm);
        }

        /// <summary>stubs/SampleData in a parent folder of the current folder or of the exe.</summary>
        static string FindSampleData()
        {
            foreach (string sStart in new[] { Environment.CurrentDirectory, AppDomain.CurrentDomain.BaseDirectory })
            {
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
