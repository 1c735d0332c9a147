/*
 * Builds the export package for one loan. ReadLoanData fills dictFieldValues from the settings'
 * field map and stops with an exception when required fields are blank. It then picks the FTP file
 * name and collects the eFolder attachments that match the document map into lstExportDocFiles as
 * PDF bytes. Content that is not PDF is converted through a temporary loan attachment.
 * MergeAllFilesIntoSinglePDF walks that list, so it has to run after ReadLoanData; it joins the
 * files in list order into one PDF and recompresses it. Progress text goes out through the
 * OnUpdateProgress event.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;

using EllieMae.Encompass.Client;
using EllieMae.Encompass.BusinessObjects.Loans.Logging;
using EllieMae.Encompass.BusinessObjects.Loans;
using EllieMae.Encompass.Automation;
using EllieMae.Encompass.Query;
using EllieMae.Encompass.Collections;
using EllieMae.Encompass.Reporting;
using EllieMae.Encompass.BusinessObjects.Loans.Templates;
using EllieMae.Encompass.BusinessObjects;

using iTextSharp.text;
using iTextSharp.text.pdf;

using BelroRen;
using BelroRen.Encompass;

namespace DalraLor
{
    class LOAN_EXPORT_PROCESSOR
    {
        /// <summary>
        /// Both are set once by the constructor and read by every method; LOAN is also changed
        /// briefly while a file is converted.
        /// </summary>
        RecSETTINGS SETTINGS = null;
        Loan LOAN = null;

        public delegate void OnUpdateProgressFunc(string sProgress);
        /// <summary>
        /// Raised only through RaiseProgress, which skips the call when nothing is subscribed.
        /// </summary>
        public event OnUpdateProgressFunc OnUpdateProgress = null;

        /// <summary>
        /// Keyed by export field ID and rebuilt on each ReadLoanData call; when two mappings share
        /// an ID, the first value read is kept.
        /// </summary>
        public Dictionary<string, string> dictFieldValues = null;

        /// <summary>
        /// One entry per matched attachment, in document map order, then title match order, then
        /// eFolder order; this order becomes the page order of the merged PDF.
        /// </summary>
        public List<RecOneDocFile> lstExportDocFiles = null;
        /// <summary>
        /// Descriptions of required document map entries that matched no file; ReadLoanData does
        /// not throw for these, so the caller decides what to do with them.
        /// </summary>
        public List<string> lstMissingRequiredDocs = null;

        /// <summary>
        /// Snapshot of the loan's tracked documents, taken before document matching, which scans it
        /// once per title match.
        /// </summary>
        private List<TrackedDocument> lstEFolderDocs = null;

        /// <summary>
        /// Set by a Function mapping whose SpecialFunction contains "FtpFileName" in any case (a
        /// later match overwrites an earlier one); ReadLoanData supplies a default when it stays
        /// null or empty.
        /// </summary>
        private string FtpFileName = null;

        public LOAN_EXPORT_PROCESSOR(RecSETTINGS settings, Loan loan)
        {
            SETTINGS = settings;
            LOAN = loan;
        }//END Constructor

        /// <summary>
        /// Runs in fixed order: read mapped values, write optional test output, validate required
        /// fields, settle the FTP name, snapshot the eFolder, then match and read documents; a
        /// blank required field throws before any document is read.
        /// </summary>
        public void ReadLoanData()
        {
            RaiseProgress("Reading Encompass Fields");
            dictFieldValues = new Dictionary<string, string>();
            //read all fields
            if (SETTINGS.lstFieldMap != null)
            {
                foreach (RecSETTINGS.RecOneFieldMap rec_map in SETTINGS.lstFieldMap)
                {
                    string field_value = "";
                    if (rec_map.MapType == RecSETTINGS.FieldMapType.Field)
                    {
                        // Unformatted values are trimmed, so a field holding only surrounding
                        // spaces counts as empty in the required-field check.
                        field_value = LOAN.Fields[rec_map.EncompassFieldID].UnformattedValue.Trim();
                    }
                    else if (rec_map.MapType == RecSETTINGS.FieldMapType.Value)
                    {
                        field_value = rec_map.FixedValue;
                    }
                    else if (rec_map.MapType == RecSETTINGS.FieldMapType.Function)
                    {
                        // A new function helper is built for each Function mapping, all working on
                        // the same loan.
                        FIELD_MAP_FUNCTIONS func = new FIELD_MAP_FUNCTIONS(LOAN);
                        field_value = func.ExecSpecialFunction(rec_map.SpecialFunction);
                        if (rec_map.SpecialFunction.IndexOf("FtpFileName", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            //set the FTP file name
                            FtpFileName = field_value;
                        }
                    }
                    // Duplicate export IDs are ignored after the first, so the map order in
                    // settings decides which value is exported.
                    if (!dictFieldValues.ContainsKey(rec_map.ExportFieldID))
                    {
                        dictFieldValues.Add(rec_map.ExportFieldID, field_value);
                    } //ExportFieldID
                } //loop on fields
            } //if null


            // Test mode writes the values as a quoted two-column CSV. When the folder is missing
            // it is only created in this call, so the CSV is written only if the folder already
            // existed; errors are swallowed so test output never stops the export.
            if (SETTINGS.TestOutputFiles)
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> kvp in dictFieldValues)
                {
                    sb.AppendLine("\"" + kvp.Key + "\",\"" + kvp.Value + "\"");
                }

                if (!Directory.Exists("C:\\TEST"))
                {
                    try { Directory.CreateDirectory("C:\\TEST"); }
                    catch { }
                }
                else
                {
                    try { Utils.WriteToFile("C:\\TEST\\DortaDor_Export_" + LOAN.LoanNumber + "_FIELDS.csv", sb.ToString()); }
                    catch { }
                }//testing path exists

            }//TestOutputFiles

            
            //----------------------------
            // review required fields
            //----------------------------
            List<string> lstBlankRequiredFieldIDs = new List<string>();
            // The builder holds the same IDs as the list, joined with ", " for the error message.
            StringBuilder sbBlankRequiredFieldIDs = new StringBuilder();
            if (SETTINGS.lstFieldMap != null)
            {
                foreach (RecSETTINGS.RecOneFieldMap rec_map_io in SETTINGS.lstFieldMap)
                {
                    if (dictFieldValues.ContainsKey(rec_map_io.ExportFieldID))
                    {
                        if (rec_map_io.RequiredField)
                        {
                            // Only spaces are removed before the check, so a value of "   " counts
                            // as blank, while one holding a tab does not.
                            if (String.IsNullOrEmpty(dictFieldValues[rec_map_io.ExportFieldID].Replace(" ", "")))
                            {
                                lstBlankRequiredFieldIDs.Add(rec_map_io.ExportFieldID);
                                sbBlankRequiredFieldIDs.Append(rec_map_io.ExportFieldID + ", ");
                            }//blank
                        } //required field
                    } //field id exists
                } //loop on fields
            } //null

            if ((lstBlankRequiredFieldIDs.Count > 0) && (sbBlankRequiredFieldIDs.Length >= 2))
            {
                // Trims the trailing ", ": for blank IDs A and B the builder holds "A, B, " and
                // the message ends with "A, B".
                throw new Exception("Required fields are blank: " + sbBlankRequiredFieldIDs.ToString().Substring(0, sbBlankRequiredFieldIDs.ToString().Length - 2));
            }
            //----------------------------



            //make sure we have the FTP
            if (String.IsNullOrEmpty(FtpFileName))
            {
                // Default when no function supplied a name: loan number 12345 gives
                // "LoanDocs_12345.pdf".
                FtpFileName = "LoanDocs_" + LOAN.LoanNumber + ".pdf";
            }


            
            //load all eFolder documents
            RaiseProgress("Enumerating eFolder Documens");
            lstEFolderDocs = new List<TrackedDocument>();
            // Copying the collection once lets every title match scan the same list without
            // enumerating the loan log again.
            foreach (TrackedDocument doc in LOAN.Log.TrackedDocuments)
            {
                lstEFolderDocs.Add(doc);
            }

            
            //process docs
            lstExportDocFiles = new List<RecOneDocFile>();
            lstMissingRequiredDocs = new List<string>();
            if (SETTINGS.lstDocMap != null)
            {
                // The counter runs from 1 so the progress text reads "1 of N"; the list index is
                // ii-1.
                for (int ii=1; ii <= SETTINGS.lstDocMap.Count;ii++)
                {
                    RecSETTINGS.RecOneDocMap rec_doc_map = SETTINGS.lstDocMap[ii-1];

                    RaiseProgress("Reading Docs " + ii + " of " + SETTINGS.lstDocMap.Count + ": " + rec_doc_map.Description);
                    int number_files_matched = 0;
                    if (rec_doc_map.lstEncompassDocs != null)
                    {
                        //for each match, add a separate file for export
                        foreach (RecSETTINGS.RecOneDocMap_EncompassDocMatch enc_doc in rec_doc_map.lstEncompassDocs)
                        {
                            // Counts add up over title matches; an eFolder document that matches
                            // more than one title entry adds its files once per matching entry.
                            number_files_matched += ProcessEncompassDocMatchReturnNumberOfFiles(rec_doc_map, enc_doc);
                        }
                    }
                    // Only required entries with no files are recorded; optional entries without
                    // matches are skipped silently.
                    if (number_files_matched <= 0)
                    {
                        if (rec_doc_map.Required)
                        { 
                            lstMissingRequiredDocs.Add(rec_doc_map.Description);
                        }
                    }//no matches
                }//loop on docs
            }
        }//end of read loan

        /// <summary>
        /// Returns null until ReadLoanData has run.
        /// </summary>
        public string GetFtpFileName()
        {
            return FtpFileName;
        }//end GetFtpFileName



        /// <summary>
        /// Copies every page of each file in lstExportDocFiles into one document in memory, adds a
        /// chapter per file numbered from 1, then recompresses the result through CompressPdf.
        /// </summary>
        public byte[] MergeAllFilesIntoSinglePDF()
        {
            int chapter = 0;
            byte[] buffer = null;
            using (MemoryStream msOut = new MemoryStream())
            {
                Document document = new Document();

                // PdfSmartCopy reuses identical resources shared by the imported pages, which
                // keeps the merged file smaller.
                PdfSmartCopy writer = new PdfSmartCopy(document, msOut);
                document.Open();
                foreach (RecOneDocFile rec in lstExportDocFiles)
                {
                    chapter++;
                    // The chapter number also names the test file: the third file gives
                    // "_File_03.pdf".
                    Chapter ch = new Chapter(rec.ExportName, chapter);
                    document.Add(ch);


                    if (SETTINGS.TestOutputFiles)
                    {
                        if (!Directory.Exists("C:\\TEST"))
                        {
                            try { Directory.CreateDirectory("C:\\TEST"); }
                            catch { }
                        }
                        else
                        {
                            try { Utils.WriteToFile("C:\\TEST\\DortaDor_Export_" + LOAN.LoanNumber + "_File_" + chapter.ToString("00") + ".pdf", rec.file_content); }
                            catch { }
                        }//testing path exists
                    }//TestOutputFiles


                    // The static flag lets iText open PDFs that carry owner-password restrictions;
                    // it is process-wide, so it stays set for later readers.
                    try { PdfReader.AllowOpenWithFullPermissions = true; } catch { }
                    PdfReader reader = new PdfReader(rec.file_content);
                    try { PdfReader.AllowOpenWithFullPermissions = true; } catch { }

                    // iText numbers pages from 1, so index i imports page i + 1.
                    for (int i = 0; i < reader.NumberOfPages; i++)
                    {
                        PdfImportedPage page = writer.GetImportedPage(reader, i + 1);

                        writer.AddPage(page);
                    }

                    // Each reader is closed only after all of its pages are copied into the
                    // writer.
                    reader.Close();

                }//next doc file

                // Closing the document flushes the PDF into msOut; reading the stream before this
                // would give incomplete bytes.
                document.Close();
                writer.Close();
                buffer = msOut.ToArray();

                if (SETTINGS.TestOutputFiles)
                {
                    if (Directory.Exists("C:\\TEST"))
                    {
                        try { Utils.WriteToFile("C:\\TEST\\DortaDor_Export_" + LOAN.LoanNumber + "_MERGED.pdf", buffer); }
                        catch { }
                    }
                }//TestOutputFiles

            }//msOut

            //let's compress the size
            buffer = CompressPdf(buffer);

            return buffer;
        }//end of MergeAllFilesIntoSinglePDF


        /// <summary>
        /// Drops form fields, annotations and unused objects, then rewrites the PDF at version 1.5
        /// with the highest stream compression. Form fields and annotations from the source files
        /// therefore do not appear in the exported PDF.
        /// </summary>
        private byte[] CompressPdf(byte[] bytes_in)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                try { PdfReader.AllowOpenWithFullPermissions = true; } catch { }
                PdfReader reader = new PdfReader(bytes_in);
                try { PdfReader.AllowOpenWithFullPermissions = true; } catch { }

                reader.RemoveFields();
                reader.RemoveAnnotations();
                reader.RemoveUnusedObjects();

                // Version 1.5 is required for the object streams and compressed cross-reference
                // that SetFullCompression writes.
                PdfStamper stamper = new PdfStamper(reader, ms, PdfWriter.VERSION_1_5);

                PdfWriter writer = stamper.Writer;
                writer.CompressionLevel = PdfStream.BEST_COMPRESSION;
                writer.SetFullCompression();

                // Closing the stamper writes the output into ms, so ToArray has to come after it.
                stamper.Close();

                return ms.ToArray();
            }
        }//end CompressPdf



        /// <summary>
        /// Checks each eFolder document against the map's filter and then this title match. Every
        /// matching attachment is read, its type is checked by content and it is converted to PDF
        /// when needed before it is added to lstExportDocFiles. Returns the number of files added;
        /// any read or conversion failure throws.
        /// </summary>
        private int ProcessEncompassDocMatchReturnNumberOfFiles(
                        RecSETTINGS.RecOneDocMap doc_map,
                        RecSETTINGS.RecOneDocMap_EncompassDocMatch enc_doc)
        {
            int number_files_matched = 0;
            //for each eFolder document
            foreach (TrackedDocument encom_doc in lstEFolderDocs)
            {
                if (doc_map.DocFilterMatches(encom_doc))
                {
                    //is the eFolder document a match for the mapped doc?
                    if (enc_doc.DocTitleMatches(encom_doc))
                    {
                        List<Attachment> lst_matching_attachments = doc_map.GetMatchingFiles(encom_doc);
                        foreach (Attachment file_in_encompass_document in lst_matching_attachments)
                        {
                            //create a file entry
                            RecOneDocFile rec = new RecOneDocFile();
                            //always fill these
                            rec.ExportName = doc_map.Description;
                            rec.Required = doc_map.Required;
                            rec.eFolderDocName = encom_doc.Title;
                            rec.eFolderDocFile = file_in_encompass_document.Title;

                            //convert to PDF - check extension
                            string file_extension = UtilsE.EncompassAttachmentExtension(file_in_encompass_document.Name);

                            // For names ending in pdf the original bytes are tried first; if
                            // reading them fails, content stays null and Data is read below.
                            if (file_extension.Equals("pdf", StringComparison.OrdinalIgnoreCase))
                            {
                                //it's probably a PDF, so let's get DataOriginal
                                try
                                {
                                    rec.file_content = file_in_encompass_document.DataOriginal;
                                }
                                catch
                                {
                                    // why???
                                    try { rec.file_content = file_in_encompass_document.DataOriginal; }
                                    catch { }
                                }
                            } //original file is a pdf

                            //just read file_content
                            if (rec.file_content == null)
                            {
                                // Runs for non-PDF names and for PDF names whose original could
                                // not be read; if the second attempt fails too, the error names
                                // both the document and the attachment.
                                try
                                {
                                    rec.file_content = file_in_encompass_document.Data;
                                }
                                catch
                                {
                                    // why???
                                    try { rec.file_content = file_in_encompass_document.Data; }
                                    catch (Exception ex)
                                    {
                                        throw new Exception("Cannot read Doc File: " + encom_doc.Title + "/" + file_in_encompass_document.Title + " - " + ex.Message);
                                    }
                                }
                            }

                            // Stays empty when content detection throws, so the conversion step
                            // below is skipped for that file.
                            string examined_extension = "";
                            bool is_converted_to_pdf = false;
                            string content_extension_error = "";
                            //ck extension
                            try
                            {
                                // Detection by content comes first; a name-based conversion is
                                // used only when this throws.
                                examined_extension = Utils.GetFileExtensionBasedOnContent(rec.file_content);
                            }
                            catch (Exception ex)
                            {
                                //raw xml and some other file types throws: ERROR: Unsupported extension!
                                try
                                {
                                    // Without a name extension there is nothing to convert with;
                                    // the throw is caught just below and kept as the saved error.
                                    if (!String.IsNullOrEmpty(file_extension))
                                    {
                                        rec.file_content = ConvertFileToPDF(rec.file_content, file_extension);
                                        is_converted_to_pdf = true;
                                    }
                                    else
                                    {
                                        throw new Exception("Error on Document \"" + encom_doc.Title + "\", Attachment: \"" + file_in_encompass_document.Title + "\". ERROR: " + ex.Message);
                                    }
                                }
                                catch (Exception exx)
                                {
                                    //something odd
                                    rec.file_content = file_in_encompass_document.Data;
                                    // If even the name-based conversion fails, the error is saved
                                    // and raised below, so no unconverted file is exported.
                                    content_extension_error = exx.Message;
                                }
                            }
                            // A saved conversion error stops the whole read, so the export never
                            // holds a file that could not be turned into a PDF.
                            if (!String.IsNullOrEmpty(content_extension_error)) throw new Exception(content_extension_error);

                            //make sure it ends with .pdf
                            if (examined_extension.EndsWith("PDF", StringComparison.OrdinalIgnoreCase))
                            {
                            } //alredy pdf
                            else
                            {
                                //if it failed to detect, let's not convert it

                                if ((examined_extension != null) && !String.IsNullOrEmpty(examined_extension)) 
                                {
                                    //not a pdf
                                    if (!is_converted_to_pdf)
                                    {
                                        // Content detected as another type is converted using the
                                        // detected extension instead of the name extension.
                                        try
                                        {
                                            rec.file_content = ConvertFileToPDF(rec.file_content, examined_extension);
                                        }
                                        catch (Exception ex)
                                        {
                                            if (!String.IsNullOrEmpty(content_extension_error.Trim()))
                                            {
                                                throw new Exception(content_extension_error);
                                            }
                                            else
                                            {
                                                throw new Exception(ex.Message);
                                            }
                                        }
                                    }//not converted yet
                                }//ext
                            } //other ext
                            // Every attachment that gets here is exported, including those whose
                            // content type could not be detected and which were not converted.
                            lstExportDocFiles.Add(rec);
                            number_files_matched++;
                        }//loop on matching files
                    }//file matches enc_doc.DocTitle

                } //doc filter
            }//loop on each eFolder doc
            return number_files_matched;
        }//end of ProcessEncompassDocMatch


        /// <summary>
        /// Converts a file by adding it to the loan as an image attachment, reading back the
        /// attachment's Data, and then removing it, also when reading Data throws. The loan is
        /// changed briefly.
        /// </summary>
        private byte[] ConvertFileToPDF(byte[] file_in, string sFileExtension)
        {
            DataObject data_obj = new DataObject(file_in);
            
            Attachment attach = LOAN.Attachments.AddObjectImage(data_obj, sFileExtension);
            
            byte[] buffer_pdf = null;
            try { buffer_pdf = attach.Data; }
            finally { LOAN.Attachments.Remove(attach); }

            // When reading Data throws, the exception reaches the caller after the attachment has
            // been removed.
            return buffer_pdf;
        }


        /// <summary>
        /// One exported file: its export label, required flag, source eFolder document and
        /// attachment titles, and the PDF bytes used by the merge.
        /// </summary>
        public class RecOneDocFile
        {
            public string ExportName = "";
            public bool Required = false;
            public string eFolderDocName = "";
            public string eFolderDocFile = "";
            public byte[] file_content = null;

            public string RequiredStr()
            {
                // Returns "Y" or an empty string, for display.
                if (this.Required) return "Y";
                return "";
            }
            public string FileSizeMbStr()
            {
                if (this.file_content == null) return "";
                // Size in megabytes with two decimals: 1,572,864 bytes gives "1.50"; empty when
                // there is no content.
                return (1.0 * this.file_content.Length / 1024.0 / 1024.0).ToString("0.00");
            }


        } //end of RecOneDocFile

        /// <summary>
        /// Does nothing when no handler is attached to OnUpdateProgress.
        /// </summary>
        private void RaiseProgress(string sProgress)
        {
            if (OnUpdateProgress != null)
            {
                OnUpdateProgress(sProgress);
            }
        }//end RaiseProgress




    }
}
