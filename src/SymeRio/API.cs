/*
 * Client for a web service that takes loan file data. GetAuthToken form-posts the credentials to
 * the auth URL and keeps the returned token. PostLoanData sends the credentials as request headers
 * rather than the token, so it does not need GetAuthToken to run first. It posts the field values
 * as JSON, either with the file embedded as base64 or flagged as sent separately. All JSON passes
 * through one static serializer shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Runtime.Serialization;     // DataContractAttribute

namespace SymeRio
{
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    [DataContract]
    public class API
    {
        /// <summary>
        /// Built once in the static constructor and used by the static serialize helpers.
        /// </summary>
        static private JavaScriptSerializer _json = null;

        static API()
        {
            _json = new JavaScriptSerializer();
            // Raised so that requests carrying large base64 attachments are not rejected for their
            // length.
            _json.MaxJsonLength = 100200300;
        }


        URLs urls = null;
        string ApiUser = "";
        string ApiPassword = "";
        bool testing = false;

        string AuthToken = "";
        DateTime dtTokenExpires = DateTime.MinValue;

        /// <summary>
        /// The root URL is normalized by URLs. testMode makes PostLoanData write each request body
        /// to disk.
        /// </summary>
        public API(string sRootUrl, string sUser, string sPassword, bool testMode = false)
        {
            urls = new URLs(sRootUrl);
            ApiUser = sUser;
            ApiPassword = sPassword;
            testing = testMode;
        }


        public string GetAuthToken()
        {
            // Both values are percent-escaped so that characters such as '&' or '=' cannot split
            // the form fields.
            string sPostParams = "api-username=" + Uri.EscapeDataString(ApiUser) + "&api-password=" + Uri.EscapeDataString(ApiPassword);

            string sResponse = JsonWebRequest.DoPost(urls.Auth, 15000,
                "application/x-www-form-urlencoded", sPostParams);

            // The service answers with a JSON array, and only its first element's token is used;
            // an empty array or an empty token throws.
            var response = DeSerializeFromJSON<RecAuth[]>(sResponse);

            if (response == null || response.Length < 1)
            {
                throw new Exception("Web Service Auth - bad response");
            }

            if (string.IsNullOrEmpty(response[0].token))
            {
                throw new Exception("Web Service Auth - bad token");
            }

            AuthToken = response[0].token;
            return AuthToken;
        }


        /// <summary>
        /// A non-null file_bytes is sent inline as base64 with file_sent_through_sftp false. A null
        /// file_bytes sends only the flag set to true, with no attachment. Returns the uuid only
        /// when status is "OK" in any letter case and uuid is non-empty; otherwise it throws.
        /// </summary>
        public string PostLoanData(Dictionary<string,string> dictFieldValues, string sFileName, byte[] file_bytes)
        {
            Dictionary<string, string> dictHeaders = new Dictionary<string, string>();
            dictHeaders.Add("api-username", ApiUser );
            dictHeaders.Add("api-password", ApiPassword);

            RecFileRequest dataToPost = new RecFileRequest();
            dataToPost.file_data = dictFieldValues;
            
            if( file_bytes != null )
            {
                dataToPost.file_sent_through_sftp = false;
                dataToPost.file_attachment = new RecFileAttachment();
                dataToPost.file_attachment.name = sFileName;
                dataToPost.file_attachment.content = Convert.ToBase64String(file_bytes);
            }
            else
            {
                dataToPost.file_sent_through_sftp = true;
                dataToPost.file_attachment = null;
            }


            string sPostParams = SerializeToJSON(dataToPost);

            // Names the dump after the "Originator Loan Number" value, or else after the first
            // field's value. Any failure, including First() on an empty dictionary, is swallowed
            // so that the post still goes ahead.
            if (testing)
            {
                try
                {
                    if (dictFieldValues.ContainsKey("Originator Loan Number")){
                        BelroRen.Utils.WriteToFile(@"C:\TEST\DortaDor_Export_" + dictFieldValues["Originator Loan Number"] + "_REQUEST.json", sPostParams);
                    }
                    else
                    {
                        BelroRen.Utils.WriteToFile(@"C:\TEST\DortaDor_Export_" + dictFieldValues.First().Value + "_REQUEST.json", sPostParams);
                    } 
                }
                catch
                {
                }
            }

            string sResponse = JsonWebRequest.DoPost(urls.Files, 300000, // timeout 5 minutes 
               "application/json", dictHeaders, sPostParams);

            var response = DeSerializeFromJSON<RecFileResponse>(sResponse);

            if (response.status.Equals("OK", StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrEmpty(response.uuid))
            {
                return response.uuid;
            }
            else
            {
                throw new Exception("Response does not contain UUID");
            }
        }


        public static string SerializeToJSON( Object O )
        {
            string sJSON = _json.Serialize(O);
            return sJSON;
        }

        public static T DeSerializeFromJSON<T>( string s )
        {
            T obj = _json.Deserialize<T>(s);
            return obj;
        }


        /// <summary>
        /// The earlier replacements collapse commas that are already followed by a line break, so
        /// the last replacement does not double them. For example, {"a":1,"b":2} becomes
        /// {"a":1,\r\n"b":2}.
        /// </summary>
        public static string JsonQuickFormat(string sJson)
        {
            return sJson.Replace(":[{", ":\r\n[{").Replace("},{", "},\r\n{").Replace(",\r\n\"", ",\"").Replace(",\r\"", ",\"")
                .Replace(",\n\"", ",\"").Replace(",\"", ",\r\n\"");
        }

        /// <summary>
        /// The field names must match the JSON keys, because the serializer maps public fields by
        /// name.
        /// </summary>
        private class RecAuth
        {
            public string token = "";
            public long expires = 0;
        }

        private class RecFileRequest
        {
            public Dictionary<string, string> file_data = null;
            public bool file_sent_through_sftp = false;
            public RecFileAttachment file_attachment = null;
        }

        private class RecFileResponse
        {
            public string status = "";
            public string client_id = "";
            public string uuid = "";
        }

        private class RecFileAttachment
        {
            public string name = "";
            public string content = "";
        }
    }
}
