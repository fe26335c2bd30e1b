/*
 * Models an exported link between two items by their export IDs, which ImportConverter.ConvertLink
 * resolves to converted items.
 */
namespace WorkflowManager.ImportExport.Models
{
    using System.Xml.Serialization;

    using WorkflowManager.Items;

    /// <remarks/>
    public class Link
    {
        /// <remarks/>
        public LinkType Type
        {
            get; set;
        }

        /// <remarks/>
        public int Parent
        {
            // Parent and Child must match some Item.ID in the same export, or conversion fails.
            get; set;
        }

        /// <remarks/>
        public int Child
        {
            get; set;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool Loop
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("Loop")]
        public BooleanHack LoopSubstitute
        {
            get
            {
                // Carries Loop as True or False under the Loop element name.
                if (this.Loop == false)
                {
                    return BooleanHack.False;
                }
                else
                {
                    return BooleanHack.True;
                }
            }
            set
            {
                this.Loop = value == BooleanHack.True;
            }
        }

        /// <remarks/>
        public string Control
        {
            // Passed unchanged to the new link's ReadControlString.
            get; set;
        }
    }
}
