using System;
using System.Collections.Generic;

namespace BelroRen.UserPersonaACL
{
    using Encompass = EllieMae.Encompass;

    /// <summary>
    /// Utility functions for reading Encompass user personas
    /// </summary>
    public class AclUtils
    {
        /// <summary>
        /// Checks if a user has a particular persona assigned
        /// </summary>
        /// <param name="user">Encompass user</param>
        /// <param name="sPersona">persona to check</param>
        /// <returns>true if user has persona</returns>
        public static bool UserHasPersona(Encompass.BusinessObjects.Users.User user, string sPersona)
        {
            // IMPORTANT:
            //
            // Calling any method or property of an arbitrary User object (like user.Personas) invokes a remote server Web Service.
            // Exceptions will be thrown if the service is not available, if the user has been removed, and if your code
            // doesn't have permission to access the User object.
            //
            // You must THROUGHOUGHLY TEST whatever you deploy, including any code that calls these APIs:
            // IT MUST NEVER THROW ANY EXCEPTION

            Encompass.BusinessObjects.Users.UserPersonas roles = user.Personas;
            // Persona names are matched case-insensitively, so "Underwriter" and "UNDERWRITER"
            // count as the same role. An empty collection returns false.
            foreach (Encompass.BusinessObjects.Users.Persona objRole in roles)
            {
                if (objRole.Name.Equals(sPersona, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if a persona exists in Encompass
        /// </summary>
        /// <param name="session">Encompass session</param>
        /// <param name="sPersona">persona to chekc</param>
        /// <returns>true if exists</returns>
        public static bool PesonaExists(Encompass.Client.Session session, string sPersona)
        {
            // This enumerates every persona defined on the server, not just those assigned to one
            // user, so each call is a server round trip.
            Encompass.BusinessObjects.Users.Personas personas = session.Users.Personas;
            foreach (Encompass.BusinessObjects.Users.Persona one in personas)
            {
                if (one.Name.Equals(sPersona, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets personas list string
        /// </summary>
        /// <param name="user">user</param>
        /// <param name="sSeparator">list separator</param>
        /// <returns>personas list string</returns>
        public static string GetUserPersonas(Encompass.BusinessObjects.Users.User user, string sSeparator)
        {
            // IMPORTANT:
            //
            // Calling any method or property of an arbitrary User object (like user.Personas) invokes a remote server Web Service.
            // Exceptions will be thrown if the service is not available, if the user has been removed, and if your code
            // doesn't have permission to access the User object.
            //
            // You must THROUGHOUGHLY TEST whatever you deploy, including any code that calls these APIs:
            // IT MUST NEVER THROW ANY EXCEPTION

            List<string> lst = new List<string>();
            // Reading user.Personas goes to the server and can throw. The caller in CtrlSelectUser
            // calls this once per user in its load loop.
            Encompass.BusinessObjects.Users.UserPersonas roles = user.Personas;
            foreach (Encompass.BusinessObjects.Users.Persona objRole in roles)
            {
                lst.Add(objRole.Name);
            }
            // The sort is culture-aware, so the text is stable for the same set of personas. For
            // example, Processor and Closer join with " " as "Closer Processor". A user with no
            // personas yields "".
            lst.Sort();

            return String.Join(sSeparator, lst.ToArray());
        }

        /// <summary>
        /// Gets a user (without exceptions)
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="sUserID">user id</param>
        /// <returns>user object or null</returns>
        public static Encompass.BusinessObjects.Users.User GetUser(Encompass.Client.Session session, string sUserID)
        {
            // Every exception is swallowed, including an unknown ID, a lost connection or missing
            // permission, so callers must treat null as "not available" rather than "does not
            // exist".
            try
            {
                return session.Users.GetUser(sUserID);
            }
            catch
            {
            }
            return null;
        }


        /// <summary>
        /// Populates the first combo box with all Encompass personas
        /// </summary>
        /// <param name="cbo">combo box object</param>
        /// <param name="sPreSelect">persona to preselect</param>
        /// <param name="bIncludeEmpty">include the text NOT SELECTED</param>
        public static void ShowPersonasInCombo(Encompass.Client.Session session, System.Windows.Forms.ComboBox cbo, string sPreselect, bool bIncludeEmpty)
        {
            // Passing null as the ignore list means no persona is hidden.
            ShowPersonasInCombo(session, cbo, sPreselect, null, bIncludeEmpty);
        }

        /// <summary>
        /// Populates the first combo box with all Encompass personas
        /// </summary>
        /// <param name="cbo">combo box object</param>
        /// <param name="sPreSelect">persona to preselect</param>
        /// <param name="lstIgnorePersonas">list of personas not to show</param>
        /// <param name="bIncludeEmpty">include the text NOT SELECTED</param>
        public static void ShowPersonasInCombo(Encompass.Client.Session session, System.Windows.Forms.ComboBox cbo, string sPreselect, List<string> lstIgnorePersonas, bool bIncludeEmpty)
        {
            // Ignored names are stored upper-cased and trimmed, and the server names are
            // normalised the same way before lookup, so " closer " hides "Closer". A null entry in
            // the list would throw on ToUpper.
            Dictionary<string, string> dictIgnorePersonas = new Dictionary<string, string>();
            if (lstIgnorePersonas != null)
            {
                foreach(string sPersona in lstIgnorePersonas)
                {
                    string sPersonaUpper = sPersona.ToUpper().Trim();
                    dictIgnorePersonas[sPersonaUpper] = sPersonaUpper;
                }
            }

            //:::: need to sort it by personas displayorder (since encompass is REALLY putting some random order into personas list)

            List<Encompass.BusinessObjects.Users.Persona> lstPersonas = new List<Encompass.BusinessObjects.Users.Persona>();
            Encompass.BusinessObjects.Users.Personas personas = session.Users.Personas;
            foreach (Encompass.BusinessObjects.Users.Persona one in personas)
            {
                string sPersonaNameUpper = one.Name.ToUpper().Trim();
                if (dictIgnorePersonas.ContainsKey(sPersonaNameUpper) == false)
                {
                    lstPersonas.Add(one);
                }
            }

            //:::: sort personas by display order
            lstPersonas.Sort(SortPersonasByDisplayOrder);

            //:::: finally add to combobox
            cbo.Items.Clear();

            // The placeholder is always added first, so when it is present the persona indexes are
            // shifted by one. It is preselected only when sPreselect is null or empty.
            if (bIncludeEmpty)
            {
                int iIndex = cbo.Items.Add("<NOT SELECTED>");
                if (sPreselect == null || sPreselect.Length < 1)
                {
                    cbo.SelectedIndex = iIndex;
                }
            }
            
            foreach (Encompass.BusinessObjects.Users.Persona persona in lstPersonas)
            {
                int iIndex = cbo.Items.Add(persona.Name);
                // If two personas match sPreselect case-insensitively, the later one wins. If none
                // match and there is no placeholder, nothing is selected.
                if (sPreselect != null)
                {
                    if (persona.Name.Equals(sPreselect, StringComparison.OrdinalIgnoreCase))
                    {
                        cbo.SelectedIndex = iIndex;
                    }
                }

            }
        }

        /// <summary>
        /// Sort personas for combobox list by their display order
        /// </summary>
        /// <param name="x">persona</param>
        /// <param name="y">persona</param>
        /// <returns>sort result</returns>
        private static int SortPersonasByDisplayOrder(EllieMae.Encompass.BusinessObjects.Users.Persona x, EllieMae.Encompass.BusinessObjects.Users.Persona y)
        {
            // A null entry is treated as equal to anything. List.Sort is not stable, so personas
            // with the same DisplayOrder may come out in any order.
            if (x == null || y == null) return 0;
            return x.DisplayOrder.CompareTo(y.DisplayOrder);
        }


        /// <summary>
        /// Populates a combo box with milestones
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="cbo">combo</param>
        /// <param name="sPreselect">preselect value</param>
        public static void ShowMilestonesInCombo(Encompass.Client.Session session, System.Windows.Forms.ComboBox cbo, string sPreselect)
        {
            cbo.Items.Clear();

            // Archived milestones are skipped, but non-archived ones keep the server's enumeration
            // order because no sort is applied.
            Encompass.BusinessEnums.Milestones milestones = session.Loans.Milestones;
            foreach (Encompass.BusinessEnums.Milestone m in milestones)
            {
                if (m.IsArchived == false)
                {
                    int iIndex = cbo.Items.Add(m.Name);
                    if (sPreselect != null)
                    {
                        if (m.Name.Equals(sPreselect, StringComparison.OrdinalIgnoreCase))
                        {
                            cbo.SelectedIndex = iIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets what is selected in a combo box (may return empty string)
        /// </summary>
        /// <param name="cbo">combo</param>
        /// <returns>selected string</returns>
        public static string GetComboSelection(System.Windows.Forms.ComboBox cbo)
        {
            // SelectedIndex is -1 when nothing is selected. In that case this returns "" instead
            // of null, so callers can compare without a null check.
            if (cbo.SelectedIndex < 0) return "";
            return cbo.Items[cbo.SelectedIndex].ToString();
        }



    }
}
