/*
 * Holds an exported question's caption, message and the two answer texts, copied one-for-one by
 * ImportConverter.ConvertQuestion.
 */
namespace WorkflowManager.ImportExport.Models
{
    public class Question
    {
        /// <remarks/>
        public string Caption
        {
            get; set;
        }

        /// <remarks/>
        public string Message
        {
            get; set;
        }

        /// <remarks/>
        public string True
        {
            get; set;
        }

        /// <remarks/>
        public string False
        {
            get; set;
        }
    }
}
