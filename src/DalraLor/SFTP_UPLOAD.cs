using Renci.SshNet;
using System;
using System.IO;

namespace DalraLor
{
    class SFTP_UPLOAD
    {
        /// <summary>
        /// Offers password and private-key authentication, with the key file read from "rsa.key"
        /// relative to the working directory when it is there. Any failure is rethrown as a plain
        /// Exception prefixed with the last stage reached.
        /// </summary>
        public static void UploadFileThrowOnError(RecSETTINGS settings, string sFileName, byte[] file_bytes)
        {
            string sStage = "Unknown Error";

            try
            {
                const string sRSAKeyFile = "rsa.key";
                ConnectionInfo connectionInfo = new ConnectionInfo(settings.DortaDorSftpServer,
                settings.DortaDorSftpPort, settings.DortaDorSftpUser,
                    new PasswordAuthenticationMethod(settings.DortaDorSftpUser, settings.GetDortaDorSftpPassword()),
                    new PrivateKeyAuthenticationMethod(settings.DortaDorSftpUser, File.Exists(sRSAKeyFile)
                        ? new PrivateKeyFile[] { new PrivateKeyFile(sRSAKeyFile) } : new PrivateKeyFile[0]));

                // sStage is set before each step so the error message names the step that failed.
                sStage = "Cannot Connect to SFTP Server";
                using (var sftp = new SftpClient(connectionInfo))
                {
                    sftp.Connect();
                    using (var ms = new MemoryStream(file_bytes))
                    {                        
                        sStage = "Cannot Upload File";
                        sftp.UploadFile(ms, settings.DortaDorSftpUploadDir + "/" + sFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(sStage + ": " + ex.Message);
            }

        }

    }
}
