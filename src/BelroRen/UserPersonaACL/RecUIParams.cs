/*
 * Holds captions and titles for a settings screen, each containing the placeholder DOACTION. The
 * parameterless constructor keeps the placeholder; the other constructor replaces every occurrence
 * with the given action name.
 */
using System;

using EllieMae.Encompass.BusinessObjects;
using EllieMae.Encompass.BusinessObjects.Users;

namespace BelroRen.UserPersonaACL
{
	public class RecUIParams
	{
		public string ActionName = "DOACTION";
		public string Label_BypassUsers = "Bypass these users.  These users will not DOACTION";
		public string Label_UserAction = "DOACTION for Users.  Ignore Persona Rules Below:";
		public string Label_PersonaAction = "DOACTION for Personas.  After User Rules Above:";
		public string UserCheck_FormTitle = "Current User Settings for DOACTION";
		public string UserCheck_ListColumn = "DOACTION";

		public RecUIParams()
		{
		}

		public RecUIParams(string sAction)
		{
			ActionName = sAction;
			// For example, "Lock" turns this into "Bypass these users.  These users will not
			// Lock".
			Label_BypassUsers = Label_BypassUsers.Replace("DOACTION", sAction);
			Label_UserAction = Label_UserAction.Replace("DOACTION", sAction);
			Label_PersonaAction = Label_PersonaAction.Replace("DOACTION", sAction);
			UserCheck_FormTitle = UserCheck_FormTitle.Replace("DOACTION", sAction);
			UserCheck_ListColumn = UserCheck_ListColumn.Replace("DOACTION", sAction);
		}
	}
}
