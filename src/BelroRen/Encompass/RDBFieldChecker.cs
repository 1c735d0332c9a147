/*
 * Checks whether field IDs exist in the reporting database. On the first check it loads every
 * reporting field ID from the session into a static set, and later checks answer from that set
 * whatever session they are given. IDs are matched after upper-casing, trimming and removing a
 * leading "FIELDS." prefix, both when loading and when checking. The two throwing variants raise
 * an Exception that names the missing IDs. CheckFieldDontThrow returns a bool instead.
 */
using System;
using System.Collections.Generic;
using EllieMae.Encompass.Client;

namespace BelroRen.Encompass
{
    class RDBFieldChecker
    {
        /// <summary>
        /// Null until the first check. After that it holds the normalized IDs for the rest of the
        /// process.
        /// </summary>
        private static HashSet<string> hashRdbFieldIDs = null;

        // ------------------------
        public static void CheckFieldListThrowOnError(Session session, List<string> lstFieldIDs)
        {
            List<string> badIDs = new List<string>();
            foreach (string sOne in lstFieldIDs)
            {
                if (!RDBFieldChecker.CheckFieldDontThrow(session, sOne)) {
                    badIDs.Add(sOne);
                }
            }
            // Every ID was found, so nothing is thrown.
            if (badIDs.Count == 0) return;

            if (badIDs.Count == 1) {
                throw new Exception("Field [" + badIDs[0] + "] does not exist in RDB");
            }
            // With two or more misses, all of them are listed, one per line, in input order.
            throw new Exception("Fields do not exist in RDB:\r\n\r\n" + string.Join("\r\n", badIDs));
        }

        // ------------------------
        public static void CheckFieldThrowOnError(Session session, string sFieldID)
        {
            if (!CheckFieldDontThrow(session, sFieldID)) {
                throw new Exception("Field [" + sFieldID + "] does not exist in RDB");
            }
        }

        // ------------------------
        public static bool CheckFieldDontThrow(Session session, string sFieldID)
        {
            if (hashRdbFieldIDs == null) {
                // Filled aside and kept only once complete, so a failed or concurrent load never
                // leaves an empty or partial set in the cache.
                HashSet<string> hashLoaded = new HashSet<string>();

                // This is the only call that reaches the server. It runs once per process unless
                // it throws, in which case the cache stays null and the next check tries again.
                EllieMae.Encompass.Collections.ReportingFieldDescriptorList rdblist = session.Reports.GetReportingDatabaseFields();
                foreach (EllieMae.Encompass.Reporting.ReportingFieldDescriptor rdbFD in rdblist) {
                    string sID = MakeFieldKey(rdbFD.FieldID);
                    if (sID.StartsWith("FIELDS.", StringComparison.OrdinalIgnoreCase)) {
                        sID = sID.Substring("FIELDS.".Length);
                    }
                    // IDs that normalize to the same key collapse into one entry.
                    if (!hashLoaded.Contains(sID)) hashLoaded.Add(sID);
                }
                hashRdbFieldIDs = hashLoaded;
            }

            // The lookup key is built the same way as the stored keys, so " fields.4000 " becomes
            // "4000" before the lookup.
            sFieldID = MakeFieldKey(sFieldID);
            return hashRdbFieldIDs.Contains(sFieldID);
        }
        // ------------------------
        private static string MakeFieldKey(string sFieldID)
        {
            string sRet = sFieldID.ToUpper().Trim();
            if (sRet.StartsWith("FIELDS.", StringComparison.OrdinalIgnoreCase)) {
                sRet = sRet.Substring("FIELDS.".Length);
            }
            return sRet;
        }

    }
}
