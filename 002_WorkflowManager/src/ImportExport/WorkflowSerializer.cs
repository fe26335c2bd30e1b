/*
 * Reads and writes export files with XmlSerializer. Deserialize opens the file twice: once through
 * GetExportInfo for the header alone, then again for the full Export. ConvertNode serves the model
 * classes, re-reading a single XML node as a typed object.
 */
namespace WorkflowManager.ImportExport
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using WorkflowManager.ImportExport.Models;

    public class WorkflowSerializer
    {
        public Export Deserialize(string Filename)
        {
            // Retrieve the export info so that we can check the version.
            var info = this.GetExportInfo(Filename);
            var serializer = this.GetSerializer(info.MinVersion);

            Export export;
            // Errors from this full read are not caught here, unlike header errors, and reach the
            // caller directly from XmlSerializer.
            using (XmlReader reader = XmlReader.Create(Filename))
            {
                // Deserialize the entire file.
                export = (Export)serializer.Deserialize(reader);
            }

            return export;
        }

        public bool Serialize(Export export, string Filename)
        {
            // Any failure, including an unwritable path, is reported only as false.
            try
            {
                XmlSerializer serializer = this.GetSerializer("1.2.0.0");
                XmlWriterSettings xws = new XmlWriterSettings();
                xws.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(Filename, xws))
                {
                    serializer.Serialize(writer, export);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// The version argument is not consulted; every call gets a plain Export serializer.
        /// </summary>
        private XmlSerializer GetSerializer(string ExportVersion)
        {
            // Common serializer method in case we need to change serializers dependent on export file version.
            return new XmlSerializer(typeof(Export));
        }

        public ExportInfo GetExportInfo(string Filename)
        {
            try
            {
                ExportInfo info;
                XmlSerializer serializer = new XmlSerializer(typeof(ExportInfo));

                using (XmlReader reader = XmlReader.Create(Filename))
                {
                    // Navigate to the export info node and deserialize that.
                    reader.ReadToDescendant("ExportInfo");
                    // Only the ExportInfo subtree is parsed. If the element is absent or the file
                    // is not XML, the exception is replaced by InvalidExportFileException.
                    info = (ExportInfo)serializer.Deserialize(reader.ReadSubtree());
                }

                return info;
            }
            catch (Exception)
            {
                // Cannot parse the file.
                throw new InvalidExportFileException();
            }
        }

        public static T ConvertNode<T>(XmlNode node) where T : class
        {
            using (MemoryStream stm = new MemoryStream())
            {
                using (StreamWriter stw = new StreamWriter(stm, Encoding.UTF8))
                {
                    stw.Write(node.OuterXml);
                    // The writer buffers, so it is flushed and the stream rewound before the
                    // reader starts at the beginning.
                    stw.Flush();
                    stm.Position = 0;

                    XmlReader reader = XmlReader.Create(stm);

                    XmlSerializer ser = new XmlSerializer(typeof(T));
                    // The as cast gives null instead of throwing if the result is not a T.
                    T result = ser.Deserialize(reader) as T;
                    return result;
                }
            }
        }
    }
}
