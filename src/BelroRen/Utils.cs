using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BelroRen
{
    public class Utils
    {
        public static void MsgBox_ErrorOK(string sMsg)
        {
            MessageBox.Show(sMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void MsgBox_InfoOK(string sMsg)
        {
            MessageBox.Show(sMsg, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void WriteToFile(string sFile, string sText)
        {
            File.WriteAllText(sFile, sText);
        }

        public static void WriteToFile(string sFile, byte[] arrData)
        {
            File.WriteAllBytes(sFile, arrData);
        }

        public static void AppendToFile(string sFile, string sText)
        {
            File.AppendAllText(sFile, sText);
        }

        /// <summary>
        /// Extension without the dot, e.g. "pdf" for "a.b.pdf"; "" when there is none.
        /// </summary>
        public static string FileExt(string sName)
        {
            string sExt = Path.GetExtension(sName);
            return String.IsNullOrEmpty(sExt) ? "" : sExt.Substring(1);
        }

        /// <summary>
        /// File type from the first bytes: "PDF", "TIF", "JPG", "PNG", "GIF" or "BMP".
        /// </summary>
        public static string GetFileExtensionBasedOnContent(byte[] arrData)
        {
            if (StartsWith(arrData, 0x25, 0x50, 0x44, 0x46)) return "PDF";
            if (StartsWith(arrData, 0x49, 0x49, 0x2A, 0x00) || StartsWith(arrData, 0x4D, 0x4D, 0x00, 0x2A)) return "TIF";
            if (StartsWith(arrData, 0xFF, 0xD8, 0xFF)) return "JPG";
            if (StartsWith(arrData, 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A)) return "PNG";
            if (StartsWith(arrData, 0x47, 0x49, 0x46, 0x38)) return "GIF";
            if (StartsWith(arrData, 0x42, 0x4D)) return "BMP";
            throw new Exception("Unsupported extension!");
        }

        private static bool StartsWith(byte[] arrData, params byte[] arrSig)
        {
            if (arrData == null || arrData.Length < arrSig.Length) return false;
            for (int i = 0; i < arrSig.Length; i++)
            {
                if (arrData[i] != arrSig[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// The column takes the client width left over by the other columns.
        /// </summary>
        public static void ListViewFitColumn(ColumnHeader col)
        {
            ListView lv = col.ListView;
            int nOthers = 0;
            foreach (ColumnHeader c in lv.Columns)
            {
                if (c != col) nOthers += c.Width;
            }
            // Negative widths mean auto-size to Windows, so a floor is kept.
            col.Width = Math.Max(lv.ClientSize.Width - nOthers, 40);
        }

        public static void ListViewFitLastColumn(ListView lv)
        {
            if (lv.Columns.Count > 0)
            {
                ListViewFitColumn(lv.Columns[lv.Columns.Count - 1]);
            }
        }

        /// <summary>
        /// Sizes each column to its header and content, then colFill (the last column when null)
        /// takes the remaining width.
        /// </summary>
        public static void ListViewAlignColumns(ListView lv, ColumnHeader colFill)
        {
            if (lv.Columns.Count < 1) return;
            lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            ListViewFitColumn(colFill ?? lv.Columns[lv.Columns.Count - 1]);
        }

        public static void ListViewAltColor(ListViewItem lvi, int nIndex)
        {
            lvi.BackColor = (nIndex % 2 == 1) ? Color.FromArgb(240, 244, 250) : SystemColors.Window;
        }

        public static void HighlightNonemptyTextBox(TextBox txt)
        {
            txt.BackColor = (txt.Text.Trim().Length > 0) ? Color.LightYellow : SystemColors.Window;
        }
    }
}
