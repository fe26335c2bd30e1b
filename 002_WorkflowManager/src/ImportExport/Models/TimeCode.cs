/*
 * Models a time code element that only the Item.TimeCode setter reads. FixedCost turns into
 * timesheet billing, and otherwise clock billing results. FixedCost crosses XML as True or False
 * through its surrogate.
 */
namespace WorkflowManager.ImportExport.Models
{
    using System.Xml.Serialization;

    public class TimeCode
    {
        /// <remarks/>
        public string Code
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
        public bool FixedCost
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("FixedCost")]
        public BooleanHack FixedCostSurrogate
        {
            get
            {
                return this.FixedCost ? BooleanHack.True : BooleanHack.False;
            }
            set
            {
                this.FixedCost = value == BooleanHack.True;
            }
        }
    }
}
