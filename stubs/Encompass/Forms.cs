// Stand-in for the host SDK's custom forms, plug-in attribute and application automation (EllieMae.Encompass.Forms, .ComponentModel, .Automation).
using System;
using System.Collections.Generic;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Client;

namespace EllieMae.Encompass.ComponentModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute { }
}

namespace EllieMae.Encompass.Forms
{
    public class Button
    {
        public event EventHandler Click;

        /// <summary>Raises Click, as a click on the host's button does.</summary>
        public void PerformClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }
    }

    /// <summary>A custom input form: the host attaches the loan and the design (the button names).</summary>
    public class Form
    {
        private string[] arrControlNames = new string[0];
        private Dictionary<string, Button> dictControls = new Dictionary<string, Button>(StringComparer.OrdinalIgnoreCase);

        public Loan Loan { get; private set; }

        public void AttachForm(Loan loan, params string[] sControlNames)
        {
            Loan = loan;
            arrControlNames = sControlNames;
        }

        /// <summary>Builds the controls of the attached design.</summary>
        public virtual void CreateControls()
        {
            dictControls.Clear();
            foreach (string sName in arrControlNames) dictControls[sName] = new Button();
        }

        /// <summary>The control with that name, or null.</summary>
        public object FindControl(string sName)
        {
            Button btn;
            return dictControls.TryGetValue(sName, out btn) ? btn : null;
        }
    }
}

namespace EllieMae.Encompass.Automation
{
    public enum EncompassScreen { Loans }

    public class Screen { }

    public class Screens
    {
        public Screen this[EncompassScreen screen] { get { return new LoansScreen(); } }
    }

    /// <summary>The loans screen, working on the host's current loan.</summary>
    public class LoansScreen : Screen
    {
        /// <summary>Closes the current loan, saving it first when bSave.</summary>
        public void Close(bool bSave)
        {
            Loan loan = EncompassApplication.CurrentLoan;
            if (loan == null) return;
            if (bSave) loan.Commit();
            loan.Close();
            EncompassApplication.SetCurrent(null, EncompassApplication.CurrentFormName);
        }

        /// <summary>Closes the current loan, then opens and locks the given one.</summary>
        public Loan Open(string sGuid)
        {
            Close(false);
            Loan loan = EncompassApplication.Session.Loans.Open(sGuid);
            loan.Lock();
            EncompassApplication.SetCurrent(loan, EncompassApplication.CurrentFormName);
            return loan;
        }

        public void GoToForm(string sFormName)
        {
            EncompassApplication.SetCurrent(EncompassApplication.CurrentLoan, sFormName);
        }
    }

    /// <summary>The host's state: its session, the open loan and the form shown.</summary>
    public static class EncompassApplication
    {
        public static Session Session { get; private set; }
        public static Loan CurrentLoan { get; private set; }
        public static string CurrentFormName { get; private set; }
        public static Screens Screens { get; } = new Screens();

        /// <summary>Raised when the current loan or form changes.</summary>
        public static event EventHandler Changed;

        public static void Start(Session session, Loan loan, string sFormName)
        {
            Session = session;
            SetCurrent(loan, sFormName);
        }

        internal static void SetCurrent(Loan loan, string sFormName)
        {
            CurrentLoan = loan;
            CurrentFormName = sFormName;
            if (Changed != null) Changed(null, EventArgs.Empty);
        }
    }
}
