// Stand-in for the host SDK's users, personas and data objects (EllieMae.Encompass.BusinessObjects, .Users).
using System.Collections.Generic;

namespace EllieMae.Encompass.BusinessObjects
{
    /// <summary>
    /// Holds users, personas and data objects as plain values set in constructors, and a user's
    /// Personas wraps its internal list.
    /// </summary>
    public class DataObject
    {
        public DataObject(byte[] data) { Data = data; }
        public byte[] Data { get; private set; }
    }
}

namespace EllieMae.Encompass.BusinessObjects.Users
{
    public class Persona
    {
        internal Persona(string sName, int nDisplayOrder) { Name = sName; DisplayOrder = nDisplayOrder; }
        public string Name { get; private set; }
        public int DisplayOrder { get; private set; }
    }

    public class Personas : Collections.ListBase<Persona>
    {
        internal Personas(IEnumerable<Persona> items) : base(items) { }
    }

    public class UserPersonas : Collections.ListBase<Persona>
    {
        internal UserPersonas(IEnumerable<Persona> items) : base(items) { }
    }

    public class User
    {
        internal List<Persona> lstPersonas = new List<Persona>();
        internal User(string sID, string sFirstName, string sLastName) { ID = sID; FirstName = sFirstName; LastName = sLastName; }
        public string ID { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public UserPersonas Personas { get { return new UserPersonas(lstPersonas); } }
    }
}
