/*
 * Holds four hint texts for the next and previous month and year buttons, each starting empty; an
 * edit to any of them notifies the owning property, and any text form is left to the converter
 * named in the TypeConverter attribute.
 */
using System.ComponentModel;


namespace BraleTra
{
    /// <summary>
    /// Its converter lives in the BraleTra.Design namespace, unlike the converters for GlyphImages
    /// and ClientEvents in this namespace.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(BraleTra.Design.HintsConverter))]
    public class Hints
    {
        /// <summary>
        /// Unlike GlyphImages and ClientEvents, this class has no LoadFromString or SaveToString,
        /// so parsing and saving go only through HintsConverter.
        /// </summary>
        private string _NextMonth = "";
        private string _NextYear = "";
        private string _PrevMonth = "";
        private string _PrevYear = "";
        /// <summary>
        /// NotifyParentProperty lets the owning property see an edit to this value in a designer.
        /// </summary>
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Description("Hint for button Next Month.")]
        public string NextMonth
        {
            get { return _NextMonth; }
            set { _NextMonth = value; }
        }
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Description("Hint for button Next Year.")]
        public string NextYear
        {
            get { return _NextYear; }
            set { _NextYear = value; }
        }
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Description("Hint for button Previous Month.")]
        public string PrevMonth
        {
            get { return _PrevMonth; }
            set { _PrevMonth = value; }
        }
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Description("Hint for button Previous Year.")]
        public string PrevYear
        {
            get { return _PrevYear; }
            set { _PrevYear = value; }
        }

        public Hints()
        {
        }
    }
}
