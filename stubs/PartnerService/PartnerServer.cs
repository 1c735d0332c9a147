// Stand-in for the partner's loan-file web service: POST /auth gives a token, POST /files stores a loan's data and file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace PartnerService
{
    public class PartnerServer
    {
        static JavaScriptSerializer _json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        public int Port;
        string sUser, sPassword, sStoreDir;
        HttpListener listener;

        /// <summary>Port 0 takes a free port.</summary>
        public PartnerServer(int nPort, string sUser, string sPassword, string sStoreDir)
        {
            if (nPort == 0)
            {
                var tcp = new TcpListener(IPAddress.Loopback, 0);
                tcp.Start();
                nPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
                tcp.Stop();
            }
            Port = nPort;
            this.sUser = sUser;
            this.sPassword = sPassword;
            this.sStoreDir = sStoreDir;
        }

        public string RootUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        public void Start()
        {
            Directory.CreateDirectory(sStoreDir);
            listener = new HttpListener();
            listener.Prefixes.Add(RootUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch { return; }
                try { Handle(ctx); }
                catch (Exception ex) { try { Answer(ctx, 500, new { error = ex.Message }); } catch { } }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string sBody;
            using (var sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                sBody = sr.ReadToEnd();
            string sPath = ctx.Request.Url.AbsolutePath;

            if (ctx.Request.HttpMethod != "POST" || (sPath != "/auth" && sPath != "/files"))
            {
                Answer(ctx, 404, new { error = "not found" });
                return;
            }

            var creds = sPath == "/auth" ? HttpUtility.ParseQueryString(sBody) : ctx.Request.Headers;
            if (creds["api-username"] != sUser || creds["api-password"] != sPassword)
            {
                Answer(ctx, 401, new { error = "invalid api-username or api-password" });
                return;
            }

            if (sPath == "/auth")
            {
                long nExpires = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds();
                Answer(ctx, 200, new[] { new { token = Guid.NewGuid().ToString("N"), expires = nExpires } });
                return;
            }

            string sError = StoreFile(sBody, out string sUuid);
            if (sError != null)
                Answer(ctx, 400, new { error = sError });
            else
                Answer(ctx, 201, new { status = "OK", client_id = sUser, uuid = sUuid });
        }

        /// <summary>Returns an error text for a body that is not a file request, else stores it.</summary>
        string StoreFile(string sBody, out string sUuid)
        {
            sUuid = null;
            Dictionary<string, object> dictReq;
            try { dictReq = _json.Deserialize<Dictionary<string, object>>(sBody); }
            catch (Exception ex) { return "body is not JSON: " + ex.Message; }

            if (!(Get(dictReq, "file_data") is Dictionary<string, object> dictData))
                return "file_data must be an object";
            if (!(Get(dictReq, "file_sent_through_sftp") is bool bSftp))
                return "file_sent_through_sftp must be true or false";

            object oAtt = Get(dictReq, "file_attachment");
            string sName = null;
            byte[] bytesFile = null;
            if (oAtt != null)
            {
                var dictAtt = oAtt as Dictionary<string, object>;
                sName = Get(dictAtt, "name") as string;
                string sContent = Get(dictAtt, "content") as string;
                if (string.IsNullOrEmpty(sName) || sContent == null)
                    return "file_attachment needs name and content";
                try { bytesFile = Convert.FromBase64String(sContent); }
                catch (FormatException) { return "file_attachment content is not base64"; }
            }
            else if (!bSftp)
                return "file_attachment is missing and the file is not sent through SFTP";

            sUuid = Guid.NewGuid().ToString();
            string sDir = Path.Combine(sStoreDir, sUuid);
            Directory.CreateDirectory(sDir);
            File.WriteAllText(Path.Combine(sDir, "file_data.json"), _json.Serialize(dictData));
            if (bytesFile != null)
                File.WriteAllBytes(Path.Combine(sDir, Path.GetFileName(sName)), bytesFile);
            return null;
        }

        static object Get(Dictionary<string, object> dict, string sKey)
        {
            return dict != null && dict.TryGetValue(sKey, out object o) ? o : null;
        }

        static void Answer(HttpListenerContext ctx, int nStatus, object oBody)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(_json.Serialize(oBody));
            ctx.Response.StatusCode = nStatus;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>PartnerService.exe port user password store-folder</summary>
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: PartnerService.exe <port> <api-user> <api-password> <store-folder>");
                return 2;
            }
            var server = new PartnerServer(int.Parse(args[0]), args[1], args[2], args[3]);
            server.Start();
            Console.WriteLine("Partner service on " + server.RootUrl + " storing in " + Path.GetFullPath(args[3]));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
