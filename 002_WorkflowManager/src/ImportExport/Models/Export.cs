namespace WorkflowManager.ImportExport.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    /// <summary>
    /// Root of a template file: the export header, then every item and every link, each serialized
    /// as an array element.
    /// </summary>
    [XmlRoot("Export")]
    [System.Serializable]
    public class Export
    {
        /// <remarks/>
        [XmlElement]
        public ExportInfo ExportInfo
        {
            get; set;
        }

        /// <remarks/>
        [XmlArrayItem("Item", typeof(Item))]
        [XmlArray("Items")]
        public Item[] Item
        {
            get; set;
        }

        /// <remarks/>
        [XmlArrayItem("Link", typeof(Link))]
        [XmlArray("Links")]
        public Link[] Link
        {
            get; set;
        }

        /// <summary>
        /// Gets all roles contained within this export file.
        /// </summary>
        /// <returns>An enumerator containing all role names.</returns>
        public IEnumerable<string> GetAllRoles()
        {
            // Throws if the file had no Items element, since Item stays null. Items owned by the
            // file owner carry no role and drop out here.
            return this.Item                    // Get items.
                       .Where(i => i.Owner != null && i.Owner.Role != null && i.Owner.Role != "")  // Get items with a role.
                       .Select(i => i.Owner.Role)                           // Get names of roles only.
                       .Distinct();                                         // Remove duplicates.
        }

        /// <summary>
        /// Gets all time codes contained within this export file.
        /// </summary>
        /// <returns>An enumerator containing all time code names.</returns>
        public IEnumerable<string> GetAllBillingCodes()
        {
            // Only items whose billing code is non-empty are listed. One code shared by several
            // items appears once.
            return this.Item                    // Get items.
                       .Where(i => i.BillingOptions != null && i.BillingOptions.BillingCode != null && i.BillingOptions.BillingCode != "")    // Get items with a time code.
                       .Select(i => i.BillingOptions.BillingCode)   // Get names of time codes only.
                       .Distinct();                                         // Remove duplicates.
        }

        /// <summary>
        /// A missing FileStatus element gives null, which is left out like an empty status.
        /// </summary>
        public IEnumerable<string> GetAllStatuses()
        {
            return this.Item                    // Get items.
                       .Where(i => i.FileStatus != null && i.FileStatus != "")  // Get items with a status.
                       .Select(i => i.FileStatus)                           // Get statuses only.
                       .Distinct();                                         // Remove duplicates.
        }

        /// <summary>
        /// As with statuses, a null template name is left out like an empty one.
        /// </summary>
        public IEnumerable<string> GetAllDocumentTemplates()
        {
            return this.Item                   // Get items.
                       .Where(i=> i.DocTemplate != null && i.DocTemplate != "") // Get items with a document template
                       .Select(i=> i.DocTemplate)      // Get names of templates only
                       .Distinct();                    // Remove duplicates
        }
    }
}
