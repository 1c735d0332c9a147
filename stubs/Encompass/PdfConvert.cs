// Stand-in for the host's document conversion: lays an attachment's content on PDF pages.
using System;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.codec;

namespace EllieMae.Encompass
{
    /// <summary>
    /// Turns attachment bytes into PDF with iTextSharp. Bytes starting with %PDF pass through
    /// unchanged. Each image or TIFF page gets its own Letter page, scaled to fit. Listed text
    /// types become Courier text, and other extensions throw.
    /// </summary>
    internal static class PdfConvert
    {
        /// <summary>A PDF as it is; an image (one page per TIFF page) or a text file on Letter pages.</summary>
        internal static byte[] ToPdf(byte[] arrData, string sExt)
        {
            if (arrData.Length >= 4 && Encoding.ASCII.GetString(arrData, 0, 4) == "%PDF") return arrData;
            string sType = (sExt ?? "").TrimStart('.').ToLowerInvariant();
            using (MemoryStream ms = new MemoryStream())
            {
                Document doc = new Document(PageSize.Letter, 36, 36, 36, 36);
                PdfWriter.GetInstance(doc, ms);
                doc.Open();
                switch (sType)
                {
                    case "png": case "jpg": case "jpeg": case "gif": case "bmp":
                        AddImage(doc, Image.GetInstance(arrData));
                        break;
                    case "tif": case "tiff":
                        RandomAccessFileOrArray ra = new RandomAccessFileOrArray(arrData);
                        int nPages = TiffImage.GetNumberOfPages(ra);
                        for (int i = 1; i <= nPages; i++) AddImage(doc, TiffImage.GetTiffImage(ra, i));
                        break;
                    case "txt": case "text": case "log": case "csv": case "xml":
                        string sText = new StreamReader(new MemoryStream(arrData), Encoding.UTF8, true).ReadToEnd();
                        doc.Add(new Paragraph(sText.Length == 0 ? " " : sText, FontFactory.GetFont(FontFactory.COURIER, 9)));
                        break;
                    default:
                        throw new Exception("Cannot convert a ." + sType + " file to PDF");
                }
                doc.Close();
                return ms.ToArray();
            }
        }

        private static void AddImage(Document doc, Image img)
        {
            doc.NewPage();
            float fWidth = doc.PageSize.Width - doc.LeftMargin - doc.RightMargin;
            float fHeight = doc.PageSize.Height - doc.TopMargin - doc.BottomMargin;
            if (img.Width > fWidth || img.Height > fHeight) img.ScaleToFit(fWidth, fHeight);
            doc.Add(img);
        }
    }
}
