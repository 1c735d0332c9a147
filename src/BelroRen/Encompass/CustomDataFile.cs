/*
 * Reads and writes one named custom data object of the session as XML. FileExists tests for the
 * object, DeserializeXML turns its bytes into a T, and SerializeXML replaces its bytes with T
 * serialized.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using EllieMae.Encompass.BusinessObjects;
using EllieMae.Encompass.Client;

namespace BelroRen.Encompass
{
    /// <summary>
    /// A named custom data object of the session, read and written as XML.
    /// </summary>
    public class CustomDataFile
    {
        private Session SESSION = null;
        private string sName = null;

        public CustomDataFile(Session session, string sName)
        {
            this.SESSION = session;
            this.sName = sName;
        }

        /// <summary>
        /// False when the object is missing or cannot be read.
        /// </summary>
        public bool FileExists()
        {
            try
            {
                // A null object counts as missing, and so does any exception from the lookup.
                return SESSION.DataExchange.GetCustomDataObject(sName) != null;
            }
            catch
            {
                return false;
            }
        }

        public T DeserializeXML<T>()
        {
            // A null result here throws when Data is read, so FileExists is the check to make
            // first.
            DataObject obj = SESSION.DataExchange.GetCustomDataObject(sName);
            using (MemoryStream ms = new MemoryStream(obj.Data))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(ms);
            }
        }

        public void SerializeXML<T>(T obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new XmlSerializer(typeof(T)).Serialize(ms, obj);
                // ToArray takes only the bytes written, and saving under the same name replaces
                // the stored data.
                SESSION.DataExchange.SaveCustomDataObject(sName, new DataObject(ms.ToArray()));
            }
        }
    }
}
