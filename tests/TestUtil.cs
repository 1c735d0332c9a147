using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LoanExport.Tests
{
	/// <summary>
	/// Runs test code on one shared UI thread and answers the modal windows it opens: each new modal
	/// form goes to the next handler queued with OnNextDialog; a message box is recorded in Messages
	/// and closed; a modal form left without a handler is closed after a few seconds, so nothing hangs.
	/// </summary>
	public static class TestUtil
	{
		public static readonly List<string> Messages = new List<string>();

		static Control s_marshal;
		static readonly Queue<Action<Form>> s_handlers = new Queue<Action<Form>>();
		static readonly Dictionary<Form, DateTime> s_seen = new Dictionary<Form, DateTime>();
		static Exception s_handlerError;

		/// <summary>Queues the action that gets the next modal form opened.</summary>
		public static void OnNextDialog(Action<Form> onForm)
		{
			s_handlers.Enqueue(onForm);
		}

		/// <summary>Runs the action on the UI thread, with Messages cleared first, and rethrows its
		/// exception or a dialog handler's.</summary>
		public static void UI(Action action)
		{
			EnsureThread();
			Exception error = null;
			s_marshal.Invoke((MethodInvoker)delegate
			{
				Messages.Clear();
				s_handlers.Clear();
				s_handlerError = null;
				try { action(); }
				catch (Exception ex) { error = ex; }
				if (error == null) error = s_handlerError;
				if (error == null && s_handlers.Count > 0) error = new Exception("A queued dialog never opened");
			});
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>Pumps the UI thread until the condition holds (or the time runs out).</summary>
		public static bool WaitFor(Func<bool> condition, int nTimeoutMs = 60000)
		{
			DateTime dtEnd = DateTime.Now.AddMilliseconds(nTimeoutMs);
			while (!condition())
			{
				if (DateTime.Now > dtEnd) return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}

		static void EnsureThread()
		{
			if (s_marshal != null) return;
			ManualResetEvent evReady = new ManualResetEvent(false);
			Thread th = new Thread(() =>
			{
				s_marshal = new Control();
				s_marshal.CreateControl();
				IntPtr h = s_marshal.Handle;
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += Timer_Tick;
				timer.Start();
				evReady.Set();
				Application.Run();
			});
			th.SetApartmentState(ApartmentState.STA);
			th.IsBackground = true;
			th.Start();
			evReady.WaitOne();
		}

		static void Timer_Tick(object sender, EventArgs e)
		{
			foreach (Form frm in Application.OpenForms.Cast<Form>().ToList())
			{
				if (!frm.Visible || s_seen.ContainsKey(frm) && frm.GetType().Name != "MessageBoxForm"
					&& DateTime.Now - s_seen[frm] < TimeSpan.FromSeconds(20))
					continue;
				if (frm.GetType().Name == "MessageBoxForm")
				{
					if (s_seen.ContainsKey(frm)) continue;
					s_seen[frm] = DateTime.Now;
					var fldText = frm.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
					Messages.Add(fldText != null ? (string)fldText.GetValue(frm) : frm.Text);
					frm.Close();
				}
				else if (s_seen.ContainsKey(frm))
				{
					// a modal form that nobody closed: close it so the test run goes on
					s_seen[frm] = DateTime.MaxValue;
					if (s_handlerError == null) s_handlerError = new Exception("Dialog left open: " + frm.Text);
					frm.Close();
				}
				else if (frm.Modal)
				{
					s_seen[frm] = DateTime.Now;
					if (s_handlers.Count == 0) continue;
					// run outside the Tick, so a message box the handler opens is answered too
					Action<Form> onForm = s_handlers.Dequeue();
					s_marshal.BeginInvoke((MethodInvoker)delegate
					{
						try { onForm(frm); }
						catch (Exception ex) { if (s_handlerError == null) s_handlerError = ex; frm.Close(); }
					});
				}
			}
		}

		/// <summary>The repository's stubs/SampleData folder.</summary>
		public static readonly string SampleDataFolder = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/SampleData"));

		/// <summary>Copies stubs/SampleData to a new temp folder and gives its path.</summary>
		public static string CopySampleData()
		{
			string sTo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "le-" + Guid.NewGuid().ToString("N"));
			foreach (string sFile in System.IO.Directory.GetFiles(SampleDataFolder, "*", System.IO.SearchOption.AllDirectories))
			{
				string sDest = sTo + sFile.Substring(SampleDataFolder.Length);
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(sDest));
				System.IO.File.Copy(sFile, sDest);
			}
			return sTo;
		}

		/// <summary>Starts a stand-in session on the folder (a fresh temp copy of stubs/SampleData by default).</summary>
		public static EllieMae.Encompass.Client.Session NewSession(string sUserID = "admin", string sFolder = null)
		{
			var session = new EllieMae.Encompass.Client.Session();
			session.Start(sFolder ?? CopySampleData(), sUserID);
			return session;
		}

		/// <summary>Opens the loan with that number.</summary>
		public static EllieMae.Encompass.BusinessObjects.Loans.Loan OpenLoan(EllieMae.Encompass.Client.Session session, string sNumber)
		{
			return session.Loans.Open(session.Loans.Query(new EllieMae.Encompass.Query.StringFieldCriterion("Loan.LoanNumber", sNumber, EllieMae.Encompass.Query.StringFieldMatchType.Exact, true))[0].Guid);
		}

		/// <summary>The settings saved in the session's custom data.</summary>
		public static DalraLor.RecSETTINGS Settings(EllieMae.Encompass.Client.Session session)
		{
			return new BelroRen.Encompass.CustomDataFile(session, "DortaDorLoanExport.xml").DeserializeXML<DalraLor.RecSETTINGS>();
		}

		/// <summary>The SETTINGS that the plug-in's handler has loaded.</summary>
		public static DalraLor.RecSETTINGS PluginSettings(ElteVel.FormPlugin plugin)
		{
			var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			object fh = typeof(ElteVel.FormPlugin).GetField("fh", flags).GetValue(plugin);
			return (DalraLor.RecSETTINGS)fh.GetType().GetField("SETTINGS", flags).GetValue(fh);
		}

		/// <summary>Empties a class's static cache, so the next use fills it again.</summary>
		public static void ResetCache(Type type, string sField)
		{
			type.GetField(sField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}

		/// <summary>Finds a child control by name anywhere in the form.</summary>
		public static T Find<T>(Control parent, string sName) where T : Control
		{
			return (T)parent.Controls.Find(sName, true).First();
		}
	}
}
