/*
 * Tests the partner API client against a PartnerServer that each test instance starts on port 0
 * with its own temporary store folder; Dispose stops the server and deletes that folder. The tests
 * cover getting an auth token and posting loan data with an optional file. Each post writes
 * file_data.json, and the file if one is sent, under a folder named by the returned id. They also
 * cover credentials that contain form-encoding characters, 401 failures that carry both status and
 * body, and a JSON formatter that gives the same text when run twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PartnerService;
using SymeRio;
using Xunit;

namespace LoanExport.Tests
{
	public class ApiTests : IDisposable
	{
		/// <summary>
		/// The folder name holds a new GUID, so test instances never share stored posts; Dispose
		/// removes it recursively.
		/// </summary>
		readonly string sStore = Path.Combine(Path.GetTempPath(), "partner-" + Guid.NewGuid().ToString("N"));
		readonly PartnerServer server;

		public ApiTests()
		{
			server = new PartnerServer(0, "ddapi", "ddapi-pass", sStore);
			server.Start();
		}

		public void Dispose()
		{
			server.Stop();
			Directory.Delete(sStore, true);
		}

		API NewApi(string sPassword = "ddapi-pass")
		{
			return new API(server.RootUrl.TrimEnd('/'), "ddapi", sPassword);
		}

		[Fact]
		public void AuthThenPostLoanWithFile_StoresDataAndFile()
		{
			var api = NewApi();
			Assert.False(string.IsNullOrEmpty(api.GetAuthToken()));

			// The bytes include 0x00, 0xFF and 0x80, so the byte-for-byte comparison below shows
			// the file travels as binary and not as text.
			byte[] bytesPdf = { 0x25, 0x50, 0x44, 0x46, 0x00, 0xFF, 0x80 };
			string sUuid = api.PostLoanData(new Dictionary<string, string> { { "Originator Loan Number", "L-1001" }, { "Borrower", "Jos\u00e9 M\u00fcller" } }, "L-1001.pdf", bytesPdf);

			string sDir = Path.Combine(sStore, sUuid);
			Assert.Equal(bytesPdf, File.ReadAllBytes(Path.Combine(sDir, "L-1001.pdf")));
			// The stored JSON keeps the keys in insertion order and writes the accented characters
			// unescaped.
			Assert.Equal("{\"Originator Loan Number\":\"L-1001\",\"Borrower\":\"Jos\u00e9 M\u00fcller\"}", File.ReadAllText(Path.Combine(sDir, "file_data.json")));
		}

		[Fact]
		public void GetAuthToken_CredentialsWithFormCharacters()
		{
			// The user name holds a space and the password holds &, =, + and %, so the token call
			// succeeds only if each character reaches the server intact.
			var other = new PartnerServer(0, "dd api", "p&w=+%1", sStore);
			other.Start();
			try { Assert.False(string.IsNullOrEmpty(new API(other.RootUrl.TrimEnd('/'), "dd api", "p&w=+%1").GetAuthToken())); }
			finally { other.Stop(); }
		}

		[Fact]
		public void PostLoanData_WithoutFile_SendsDataOnly()
		{
			string sUuid = NewApi().PostLoanData(new Dictionary<string, string> { { "Loan Amount", "250000" } }, "L-1002.pdf", null);

			// With a null file only file_data.json is stored, and nothing is written under the
			// given file name.
			Assert.Equal(new[] { "file_data.json" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(sStore, sUuid)), Path.GetFileName));
		}

		[Fact]
		public void BadPassword_ThrowsWithStatusAndBody()
		{
			var api = NewApi("wrong");

			var exAuth = Assert.Throws<Exception>(() => api.GetAuthToken());
			var exPost = Assert.Throws<Exception>(() => api.PostLoanData(new Dictionary<string, string> { { "a", "1" } }, "x.pdf", new byte[] { 1 }));

			foreach (var ex in new[] { exAuth, exPost })
			{
				Assert.StartsWith("Code: 401 - Unauthorized", ex.Message);
				Assert.Contains("invalid api-username or api-password", ex.Message);
			}
			// A rejected post creates no folder in the store.
			Assert.Empty(Directory.GetDirectories(sStore));
		}

		[Fact]
		public void JsonQuickFormat_BreaksAtCommasOnceOnly()
		{
			// The expected text has a CRLF after each comma and between "b": and its '['. The
			// second call checks that already-formatted text gains no more breaks.
			string sOnce = API.JsonQuickFormat("{\"a\":\"1\",\"b\":[{\"c\":1},{\"d\":2}]}");

			Assert.Equal("{\"a\":\"1\",\r\n\"b\":\r\n[{\"c\":1},\r\n{\"d\":2}]}", sOnce);
			Assert.Equal(sOnce, API.JsonQuickFormat(sOnce));
		}
	}
}
