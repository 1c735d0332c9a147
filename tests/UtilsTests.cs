/*
 * Tests the utility helpers: file type detection from leading content bytes, extension mapping for
 * file names, sorting of field IDs, and an XML round trip through a custom data file in a temp
 * copy of the sample data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BelroRen;
using BelroRen.Encompass;
using EllieMae.Encompass.BusinessObjects;
using EllieMae.Encompass.Client;
using Xunit;

namespace LoanExport.Tests
{
	public class UtilsTests
	{
		[Fact]
		public void FileTypeFromContentAndName()
		{
			// type turns int literals into a byte array, so byte headers can be written as plain
			// numbers.
			Func<int[], string> type = arr => Utils.GetFileExtensionBasedOnContent(Array.ConvertAll(arr, n => (byte)n));
			Assert.Equal("PDF", Utils.GetFileExtensionBasedOnContent(Encoding.ASCII.GetBytes("%PDF-1.4\n")));
			Assert.Equal("TIF", type(new[] { 0x49, 0x49, 0x2A, 0x00, 8 }));
			Assert.Equal("TIF", type(new[] { 0x4D, 0x4D, 0x00, 0x2A, 0 }));
			Assert.Equal("JPG", type(new[] { 0xFF, 0xD8, 0xFF, 0xE0 }));
			Assert.Equal("PNG", type(new[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0 }));
			Assert.Equal("GIF", Utils.GetFileExtensionBasedOnContent(Encoding.ASCII.GetBytes("GIF89a")));
			Assert.Equal("BMP", Utils.GetFileExtensionBasedOnContent(Encoding.ASCII.GetBytes("BM6\0\0\0")));
			// Content that is not recognized throws a plain Exception with the message
			// "Unsupported extension!".
			Exception ex = Assert.Throws<Exception>(() => Utils.GetFileExtensionBasedOnContent(Encoding.ASCII.GetBytes("<?xml version")));
			Assert.Equal("Unsupported extension!", ex.Message);
			// A truncated header is not recognized and throws as well.
			Assert.Throws<Exception>(() => type(new[] { 0x25, 0x50 }));

			Assert.Equal("pdf", Utils.FileExt("a.b.pdf"));
			Assert.Equal("", Utils.FileExt("noext"));
			// "xhtml" and "htm" both map to "html", "printfile" maps to "txt", a name without an
			// extension gets "pdf", and other extensions pass through with their case kept.
			Assert.Equal("html", UtilsE.EncompassAttachmentExtension("page.xhtml"));
			Assert.Equal("html", UtilsE.EncompassAttachmentExtension("page.HTM"));
			Assert.Equal("txt", UtilsE.EncompassAttachmentExtension("doc.printfile"));
			Assert.Equal("pdf", UtilsE.EncompassAttachmentExtension("scan"));
			Assert.Equal("TIF", UtilsE.EncompassAttachmentExtension("scan.TIF"));
		}

		[Fact]
		public void SortByNumberThenLetters()
		{
			List<string> lst = new List<string> { "cx.b", "364", "CX.A", "4000", "2", "FR0104" };
			lst.Sort(Sorting.SortByNumberThenLetters);
			// Numeric IDs come first in numeric order (2, 364, 4000), then the others ignoring
			// case, so CX.A sorts before cx.b.
			Assert.Equal(new[] { "2", "364", "4000", "CX.A", "cx.b", "FR0104" }, lst);
		}

		/// <summary>
		/// Public fields let XmlSerializer write and read the record.
		/// </summary>
		public class RecTest
		{
			public string sName;
			public List<int> lstValues;
		}

		[Fact]
		public void CustomDataFileRoundTrip()
		{
			// The temp copy is deleted in the finally block.
			string sDir = TestUtil.CopySampleData();
			try
			{
				Session session = new Session();
				session.Start(sDir, "admin");
				CustomDataFile file = new CustomDataFile(session, "UtilsTest.xml");
				Assert.False(file.FileExists());
				// The "&" in the name checks that XML escaping survives the round trip.
				file.SerializeXML(new RecTest { sName = "a & b", lstValues = new List<int> { 3, 1 } });
				Assert.True(file.FileExists());
				RecTest rec = new CustomDataFile(session, "UtilsTest.xml").DeserializeXML<RecTest>();
				Assert.Equal("a & b", rec.sName);
				Assert.Equal(new[] { 3, 1 }, rec.lstValues);

				// Once the object is overwritten with non-XML bytes, the same file object fails to
				// deserialize and throws InvalidOperationException.
				session.DataExchange.SaveCustomDataObject("UtilsTest.xml", new DataObject(new byte[] { 0x41, 0x42 }));
				Assert.Throws<InvalidOperationException>(() => file.DeserializeXML<RecTest>());
			}
			finally { Directory.Delete(sDir, true); }
		}
	}
}
