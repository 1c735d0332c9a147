/*
 * Tests uploads to an SFTP server whose upload folder can also be read as a local path, so each
 * test checks arrival by reading the file directly. Host, port, user, password, upload folder and
 * key file come from SFTP_* environment variables, with defaults. Uploaded files get GUID names so
 * runs don't collide, and each is deleted in a finally block.
 */
using System;
using System.IO;
using DalraLor;
using Xunit;

namespace LoanExport.Tests
{
	/// <summary>Against the SFTP server of stubs/start-sftp.sh (SFTP_* variables override its values).</summary>
	public class SftpTests
	{
		static string Env(string sName, string sDefault)
		{
			return Environment.GetEnvironmentVariable(sName) ?? sDefault;
		}

		static readonly string sUploadDir = Env("SFTP_UPLOAD_DIR", "/home/ddsftp/upload");

		/// <summary>
		/// A null password or folder falls back to the environment value or its default.
		/// </summary>
		static RecSETTINGS Settings(string sPassword, string sDir)
		{
			var settings = new RecSETTINGS();
			settings.DortaDorSftpServer = Env("SFTP_HOST", "127.0.0.1");
			settings.DortaDorSftpPort = int.Parse(Env("SFTP_PORT", "2222"));
			settings.DortaDorSftpUser = Env("SFTP_USER", "ddsftp");
			settings.DortaDorSftpUploadDir = sDir ?? sUploadDir;
			settings.SetDortaDorSftpPassword(sPassword ?? Env("SFTP_PASSWORD", "ddsftp-pass"));
			return settings;
		}

		[Fact]
		public void UploadFile_ArrivesWhole()
		{
			byte[] bytesFile = new byte[300000];
			// The fixed seed 5 makes the 300000 random bytes the same on every run.
			new Random(5).NextBytes(bytesFile);
			string sName = "test-" + Guid.NewGuid().ToString("N") + ".pdf";

			SFTP_UPLOAD.UploadFileThrowOnError(Settings(null, null), sName, bytesFile);

			string sPath = Path.Combine(sUploadDir, sName);
			try { Assert.Equal(bytesFile, File.ReadAllBytes(sPath)); }
			finally { File.Delete(sPath); }
		}

		[Fact]
		public void UploadFile_WithKeyFileAndWrongPassword_UsesKey()
		{
			string sName = "key-" + Guid.NewGuid().ToString("N") + ".pdf";
			// The client key is copied to "rsa.key" in the working directory; the upload then
			// succeeds despite the wrong password, which shows that the key was used.
			File.Copy(Env("SFTP_KEY", "/var/lib/loanexport-sftp/client_ed25519"), "rsa.key", true);
			try { SFTP_UPLOAD.UploadFileThrowOnError(Settings("wrong-pass", null), sName, new byte[] { 7, 8 }); }
			finally { File.Delete("rsa.key"); }

			string sPath = Path.Combine(sUploadDir, sName);
			try { Assert.Equal(new byte[] { 7, 8 }, File.ReadAllBytes(sPath)); }
			finally { File.Delete(sPath); }
		}

		[Theory]
		[InlineData("wrong-pass", null, "Cannot Connect to SFTP Server: ")]
		[InlineData(null, "/no-such-folder", "Cannot Upload File: ")]
		public void Failure_NamesStage(string sPassword, string sDir, string sStage)
		{
			// The exception message starts with the stage that failed, either the connection or
			// the upload.
			var ex = Assert.Throws<Exception>(() => SFTP_UPLOAD.UploadFileThrowOnError(Settings(sPassword, sDir), "never.pdf", new byte[] { 1 }));

			Assert.StartsWith(sStage, ex.Message);
			// No file is left behind after a failure.
			Assert.False(File.Exists(Path.Combine(sUploadDir, "never.pdf")));
		}
	}
}
