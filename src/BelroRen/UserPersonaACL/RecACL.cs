/*
 * Holds access rules for users: a bypass list, per-user entries and per-persona entries. User IDs
 * are trimmed and matched ignoring case. Persona entries apply only when the user's personas hit
 * the entry's for-list and miss its without-list. GetCopy produces an independent duplicate by
 * serializing to XML and back, so every public field must be something the XML serializer can
 * write and read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;

using EllieMae.Encompass.BusinessObjects;
using EllieMae.Encompass.BusinessObjects.Users;

using BelroRen.Encompass;

namespace BelroRen.UserPersonaACL
{
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class RecACL
	{
		public List<string> lstBypassUsers = null;
		public List<RecUserAccess> lstUserACL = null;		// [OPTIONAL]	user specific permissions
		public List<RecPersonaAccess> lstPersonaACL = null;	// [OPTIONAL]	persona specific permissions

		public bool IsUserBypassed(User user)
		{
			// A null bypass list means nobody is bypassed. Both IDs are trimmed, so " jdoe "
			// matches "JDOE".
			if (lstBypassUsers != null) {
				string sSearchID = user.ID.Trim();
				foreach (string sUserID in lstBypassUsers) {
					string sCheckID = sUserID.Trim();
					if (sSearchID.Equals(sCheckID, StringComparison.OrdinalIgnoreCase)) {
						return true;
					}
				}
			}
			return false;
		}

		public bool IsUserOrPersonaSet(User user)
		{
			// Returns true when either a per-user entry or a matching persona entry exists. If
			// neither exists, no rule applies to this user.
			RecUserAccess recUAC = FindUserAccess(user);
			if (recUAC != null) {
				return true;					// user is set
			}

			RecPersonaAccess recPAC = GetPersonaProfileForUser(user);
			if (recPAC != null) {
				return true;
			}

			return false;						// user is not
		}

		private RecUserAccess FindUserAccess(User user)
		{
			if ((lstUserACL != null) && (lstUserACL.Count > 0)) {
				string sSearchID = user.ID.Trim();
				// The first matching entry wins, so an entry that repeats an earlier ID is never
				// returned.
				foreach (RecUserAccess recUAC in lstUserACL) {
					string sCheckID = recUAC.UserID.Trim();
					if (sSearchID.Equals(sCheckID, StringComparison.OrdinalIgnoreCase)) {
						return recUAC;		// Found it!
					}
				}
			}

			return null;	// Not Found...
		}

		private RecPersonaAccess GetPersonaProfileForUser(User user)
		{
			if (lstPersonaACL != null) {
				// Entries are tried in list order, and the first one the helper places the user
				// in, but not excluded by, is returned. When several entries match, their order
				// decides which one applies.
				foreach (RecPersonaAccess recPAC in lstPersonaACL) {
					bool bIsInList = UtilsE.IsUserPersonaInList(user, recPAC.lstForPersonas);
					if (bIsInList) {		// The reason why I am stopping at this point is,
						bool bNotInList = UtilsE.IsUserPersonaInList(user, recPAC.lstWithoutPersonas);
						if (!bNotInList) {	// I don't want to explain 'without personas'
							return recPAC;	// logic to ALL the users/coders!
						}
					}
				}
			}

			return null;
		}

		public RecACL GetCopy()
		{
			string sXML = null;

			// The XML round trip creates new lists and entry objects, so editing the copy leaves
			// this instance unchanged.
			var oSerializer = new XmlSerializer(typeof(RecACL));
			using (var textWriter = new StringWriter()) {
				oSerializer.Serialize(textWriter, this);
				sXML = textWriter.ToString();
			}

			using (var textReader = new StringReader(sXML)) {
				return (RecACL) oSerializer.Deserialize(textReader);
			}
		}

		public class RecUserAccess
		{
			public string UserID = "";

			/// <summary>
			/// Uses string.CompareTo, which is culture-sensitive and does not ignore case, unlike
			/// the ID lookups above. A null record compares equal to anything.
			/// </summary>
			public static int SortByUserID(RecUserAccess x, RecUserAccess y)
			{
				if ((x == null) || (y == null))
					return 0;

				return x.UserID.CompareTo(y.UserID);
			}
		}

		public class RecPersonaAccess
		{
			public List<string> lstForPersonas = new List<string>();
			public List<string> lstWithoutPersonas = new List<string>();

			public string GetForPersonasStr()
			{
				return PersonaListStr(lstForPersonas);
			}

			public string GetWithoutPersonasStr()
			{
				return PersonaListStr(lstWithoutPersonas);
			}

			public static int SortByName(RecPersonaAccess x, RecPersonaAccess y)
			{
				if ((x == null) || (y == null))
					return 0;

				// Orders by the joined for-personas text, for example ["A","B"] becomes "A, B",
				// and falls back to the without-personas text only on a tie.
				string sNameX = PersonaListStr(x.lstForPersonas);
				string sNameY = PersonaListStr(y.lstForPersonas);
				int nCompare = sNameX.CompareTo(sNameY);
				if (nCompare == 0) {
					sNameX = PersonaListStr(x.lstWithoutPersonas);
					sNameY = PersonaListStr(y.lstWithoutPersonas);
					nCompare = sNameX.CompareTo(sNameY);
				}

				return nCompare;
			}

			private static string PersonaListStr(List<string> lst)
			{
				// A null list yields an empty string, so it sorts before any non-empty list.
				if (lst == null)
					return "";

				return string.Join(", ", lst.ToArray());
			}
		}
	}
}
