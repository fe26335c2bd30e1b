/*
 * Signals that WorkflowSerializer.GetExportInfo could not read an export file's ExportInfo header.
 */
namespace WorkflowManager.ImportExport
{
    using System;

    public class InvalidExportFileException : Exception
    {
    }
}
