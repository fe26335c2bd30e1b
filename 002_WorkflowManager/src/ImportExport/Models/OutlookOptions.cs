/*
 * Holds an item's Outlook settings, a show flag plus a reminder date and time, which
 * ImportConverter copies onto the item.
 */
namespace WorkflowManager.ImportExport.Models
{
    using System.Xml.Serialization;

    [System.Serializable]
    public class OutlookOptions
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances when
        /// reading.
        /// </summary>
        public OutlookOptions()
        {
        }

        public OutlookOptions(bool showInOutlook, ItemDate reminderDate, string reminderTime)
        {
            this.ShowInOutlook = showInOutlook;
            this.ReminderDate = reminderDate;
            this.ReminderTime = reminderTime;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool ShowInOutlook
        {
            get; set;
        }

        /// <remarks/>
        [XmlElement("ShowInOutlook")]
        public BooleanHack ShowInOutlookSubstitute
        {
            get
            {
                // Carries ShowInOutlook as True or False under the ShowInOutlook element name.
                if (this.ShowInOutlook == false)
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
                this.ShowInOutlook = value == BooleanHack.True;
            }
        }

        /// <remarks/>
        [XmlElement]
        public ItemDate ReminderDate
        {
            // Converted with ToItemDate on import, so it must be present.
            get; set;
        }

        /// <remarks/>
        [XmlElement]
        public string ReminderTime
        {
            // The reminder time stays plain text and is copied without parsing.
            get; set;
        }
    }
}
