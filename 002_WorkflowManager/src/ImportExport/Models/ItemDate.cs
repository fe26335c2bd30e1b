namespace WorkflowManager.ImportExport.Models
{
    using System.Xml.Serialization;

    using WorkflowManager.Items;

    /// <remarks/>
    [XmlRoot("Default")]
    public class ItemDate
    {
        /// <remarks/>
        [XmlElement]
        public DateType Type
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement]
        public int Offset
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement]
        public OffsetType OffsetType
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement]
        public string Table
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement]
        public string Field
        {
            get; set;
        }

        /// <summary>
        /// Converts this object to a new item date.
        /// </summary>
        /// <returns>The equivalent <see cref="WorkflowManager.Items.ItemDate"/>.</returns>
        internal WorkflowManager.Items.ItemDate ToItemDate()
        {
            // Both conversions copy the same five values and differ only in the target type.
            return new WorkflowManager.Items.ItemDate(this.Type, this.Offset, this.OffsetType, this.Table, this.Field);
        }

        /// <summary>
        /// Converts this object to a new input date.
        /// </summary>
        /// <returns>The equivalent <see cref="WorkflowManager.Items.InputDate"/>.</returns>
        internal WorkflowManager.Items.InputDate ToInputDate()
        {
            // Used for input defaults, while ToItemDate is used for item start, due and reminder
            // dates.
            return new WorkflowManager.Items.InputDate(this.Type, this.Offset, this.OffsetType, this.Table, this.Field);
        }
    }
}
