/*
 * Merges PDF files named on the command line into the first of them. PerformPdfMerge passes each
 * later name, with the first, to AppendPdf. AppendPdf rebuilds the first file with the other
 * file's pages added at the end, then deletes the other file. Each pass saves over the first file,
 * so later passes build on earlier ones.
 */
using System;
using System.Linq;
using System.IO;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using System.Windows.Forms;

namespace SearchApp
{
    class MergePdf
    {
        public static void PerformPdfMerge(string[] args)
        {
            // The second parameter is the first file to merge.
            // Each further file is appended to it in turn.
            for (int i = 2; i < args.Count(); i++)
            {
                // For args {"MergePdf", "a.pdf", "b.pdf", "c.pdf"}, b.pdf is appended to a.pdf and
                // deleted, then c.pdf the same way, so a.pdf ends with all pages in order; with
                // only two args nothing runs.
                AppendPdf(args[1], args[i]);
            }
        }

        // This method appends the second PDF to the first.
        private static void AppendPdf(string strSource, string strAddition)
        {
            // If either file is missing, nothing changes and no error is raised, and the loop goes
            // on with the next file.
            if (File.Exists(strSource) && File.Exists(strAddition))
            {
                // PdfSharp only lets pages be added to another document when the source was opened
                // in Import mode.
                PdfDocument infilePDFSource = PdfReader.Open(strSource, PdfDocumentOpenMode.Import);
                PdfDocument infilePDFAddition = PdfReader.Open(strAddition, PdfDocumentOpenMode.Import);
                PdfDocument outputDocument = new PdfDocument();

                int count = infilePDFSource.PageCount;
                for (int pageCount = 0; pageCount < count; pageCount++)
                {
                    PdfPage pdfPage = infilePDFSource.PageCount > pageCount ? infilePDFSource.Pages[pageCount] : new PdfPage();
                    pdfPage = outputDocument.AddPage(pdfPage);
                }

                count = infilePDFAddition.PageCount;
                for (int pageCount = 0; pageCount < count; pageCount++)
                {
                    PdfPage pdfPage = infilePDFAddition.PageCount > pageCount ? infilePDFAddition.Pages[pageCount] : new PdfPage();
                    pdfPage = outputDocument.AddPage(pdfPage);
                }

                outputDocument.Save(strSource);
                File.Delete(strAddition);
            }
        }
    }
}
