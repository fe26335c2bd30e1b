/*
 * Mirrors one exported comparison as XmlSerializer reads it: an operation, a field type, and left
 * and right operands. Each operand has two table/field pairs, a negate flag per field and a
 * constant. ImportConverter.ConvertComparison copies every property onto a live comparison. Each
 * negate flag is an ignored bool, while a surrogate under the flag's element name carries the
 * BooleanHack value. The XML text is therefore True or False, and code keeps using the bool.
 */
namespace WorkflowManager.ImportExport.Models
{
    using System.Xml.Serialization;

    using WorkflowManager.Items;

    public class Comparison
    {
        /// <remarks/>
        public WorkflowManager.Items.Comparison.OperationType Operation
        {
            get; set;
        }

        /// <remarks/>
        public string FieldType
        {
            get; set;
        }

        /// <remarks/>
        public string LeftTable1
        {
            get; set;
        }

        /// <remarks/>
        public string LeftField1
        {
            get; set;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool LeftNegative1
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("LeftNegative1")]
        public BooleanHack LeftNegative1Surrogate
        {
            get
            {
                // Reading converts the bool for output. Writing happens when XmlSerializer loads a
                // file, and it updates the bool that the converter reads.
                return BooleanHackExtensions.FromBoolean(this.LeftNegative1);
            }
            set
            {
                this.LeftNegative1 = BooleanHackExtensions.ToBoolean(value);
            }
        }

        /// <remarks/>
        public string LeftTable2
        {
            get; set;
        }

        /// <remarks/>
        public string LeftField2
        {
            get; set;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool LeftNegative2
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("LeftNegative2")]
        public BooleanHack LeftNegative2Surrogate
        {
            get
            {
                // Same surrogate pattern as LeftNegative1Surrogate, for the second left field.
                return BooleanHackExtensions.FromBoolean(this.LeftNegative2);
            }
            set
            {
                this.LeftNegative2 = BooleanHackExtensions.ToBoolean(value);
            }
        }

        /// <remarks/>
        public string LeftConstant
        {
            // LeftConstant and RightConstant stay as text; nothing in this class parses them.
            get; set;
        }

        /// <remarks/>
        public string RightTable1
        {
            get; set;
        }

        /// <remarks/>
        public string RightField1
        {
            get; set;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool RightNegative1
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("RightNegative1")]
        public BooleanHack RightNegative1Surrogate
        {
            get
            {
                // Same surrogate pattern, for the first right field.
                return BooleanHackExtensions.FromBoolean(this.RightNegative1);
            }
            set
            {
                this.RightNegative1 = BooleanHackExtensions.ToBoolean(value);
            }
        }

        /// <remarks/>
        public string RightTable2
        {
            get; set;
        }

        /// <remarks/>
        public string RightField2
        {
            get; set;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool RightNegative2
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("RightNegative2")]
        public BooleanHack RightNegative2Surrogate
        {
            get
            {
                // Same surrogate pattern, for the second right field.
                return BooleanHackExtensions.FromBoolean(this.RightNegative2);
            }
            set
            {
                this.RightNegative2 = BooleanHackExtensions.ToBoolean(value);
            }
        }

        /// <remarks/>
        public string RightConstant
        {
            get; set;
        }
    }
}
