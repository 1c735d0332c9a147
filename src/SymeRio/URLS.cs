using System;

namespace SymeRio
{
    public class URLs
    {
        string sRoot = null;

        public URLs(string sRoot)
        {
            this.sRoot = sRoot;
            // Ensures a trailing slash, so roots "x" and "x/" both give "x/auth".
            if (!this.sRoot.EndsWith("/")) this.sRoot += "/";
        }

        public string Auth
        {
            get { return sRoot + "auth"; }
        }
        public string Files
        {
            get { return sRoot + "files"; }
        }
    }
}
