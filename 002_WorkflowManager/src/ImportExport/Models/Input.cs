/*
 * Models one exported input field, keeping its default value either as a date or as text. Table,
 * field, type, label, description and Required are plain XML elements, with Required written as
 * True or False through a surrogate. The Default element is typed object, so its setter sorts
 * whatever XmlSerializer hands over into the date or the string field. DefaultDate and
 * DefaultString expose those fields to ImportConverter.ConvertInput.
 */
namespace WorkflowManager.ImportExport.Models
{
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using WorkflowManager.Items;

    /// <remarks/>
    public class Input
    {
        /// <summary>
        /// The Default setter sets at most one of these two fields. The typed setters below can
        /// leave both set.
        /// </summary>
        private ItemDate _defaultDate;
        private string _defaultString;

        /// <remarks/>
        public string Table
        {
            get; set;
        }

        /// <remarks/>
        public string Field
        {
            get; set;
        }

        /// <remarks/>
        public string Type
        {
            get; set;
        }

        /// <remarks/>
        public string Label
        {
            get; set;
        }

        /// <remarks/>
        public string Description
        {
            get; set;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool Required
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("Required")]
        public BooleanHack RequiredSurrogate
        {
            get
            {
                return Required ? BooleanHack.True : BooleanHack.False;
            }
            set
            {
                Required = value == BooleanHack.True;
            }
        }

        /// <remarks/>
        [XmlElement("Default")]
        public object Default
        {
            get
            {
                // A date whose type is None counts as no date, so the string, possibly null, is
                // returned instead.
                if (this._defaultDate != null && this._defaultDate.Type != DateType.None)
                {
                    return this._defaultDate;
                }
                else
                {
                    return this._defaultString;
                }
            }
            set
            {
                if (value == null)
                {
                    this._defaultDate = null;
                    this._defaultString = null;
                }
                else if (value.GetType() == typeof(ItemDate))
                {
                    this._defaultDate = value as ItemDate;
                    this._defaultString = null;
                }
                else if (value.GetType() == typeof(string))
                {
                    this._defaultDate = null;
                    this._defaultString = value as string;
                }
                else
                {
                    // Content XmlSerializer cannot map to a known type arrives as an array of the
                    // Default element's child nodes. Four nodes are read as a date by
                    // re-serializing their parent, the Default element itself, through
                    // ConvertNode. One node is taken as text, so a number is kept as its string
                    // form. Other node counts and other object types leave both fields unchanged.
                    XmlNode[] nodes = value as XmlNode[];
                    if (nodes == null)
                    {
                        // Currently, that's all.
                        return;
                    }

                    // Either a date, or a number or string.
                    if (nodes.Count() == 4)
                    {
                        // Date.
                        this._defaultDate = WorkflowSerializer.ConvertNode<ItemDate>(nodes[0].ParentNode);
                        this._defaultString = null;
                    }
                    else if (nodes.Count() == 1)
                    {
                        // Number or string.
                        this._defaultString = nodes[0].InnerText; ;
                        this._defaultDate = null;
                    }
                }
            }
        }

        [XmlIgnore]
        public string DefaultString
        {
            get
            {
                return this._defaultString;
            }
            set
            {
                if (this._defaultString != value)
                {
                    this._defaultString = value;
                }
            }
        }

        [XmlIgnore]
        public ItemDate DefaultDate
        {
            get
            {
                if (this._defaultDate != null)
                {
                    return this._defaultDate;
                }
                else
                {
                    // An unset date yields a new None-typed date that is not stored. Callers never
                    // get null, but any changes made to that returned object are lost.
                    return new ItemDate() { Type = DateType.None };
                }
            }
            set
            {
                if (this._defaultDate != value)
                {
                    this._defaultDate = value;
                }
            }
        }
    }
}
