/*
 * Holds five client script strings for date selection and the month and year buttons, and turns
 * them to and from one '|'-separated text so the group can be edited as one expandable property
 * and stored as one string. The TypeConverter attribute binds ClientEvents to
 * ClientEventsConverter, and LoadFromString and SaveToString reach that converter through
 * TypeDescriptor instead of calling it directly. The order is fixed: DateClick, NextMonthClick,
 * NextYearClick, PrevMonthClick, PrevYearClick, and the converter writes and reads positions in
 * that order.
 */
using System;

using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;

namespace BraleTra
{
    [TypeConverter(typeof(ClientEventsConverter))]
    [RefreshProperties(RefreshProperties.All),PersistChildren(true)]
    public class ClientEvents
	{
		public ClientEvents() {}
        /// <summary>
        /// Every script starts empty, so a new instance saves as "||||", which parses back to five
        /// empty strings.
        /// </summary>
        private string _DateClick = string.Empty;
        private string _NextMonthClick = string.Empty;
        private string _NextYearClick = string.Empty;
        private string _PrevMonthClick = string.Empty;
        private string _PrevYearClick = string.Empty;
        
        [NotifyParentProperty(true)]
        [ScriptEventParam("function DateClick(day,month,year)")]
        [Editor(typeof(BraleTra.Design.StringEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Script executed when user has selected a date.")]
        public string DateClick
        {
            get { return _DateClick; }
            set { _DateClick = value; }
        }
        [NotifyParentProperty(true)]
        [ScriptEventParam("function NextMonthClick(day,month,year)")]
        [Editor(typeof(BraleTra.Design.StringEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Script executed when user pressed the button Next Month.")]
        public string NextMonthClick
        {
            get { return _NextMonthClick; }
            set { _NextMonthClick = value; }
        }
        [NotifyParentProperty(true)]
        [ScriptEventParam("function NextYearClick(day,month,year)")]
        [Editor(typeof(BraleTra.Design.StringEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Script executed when user pressed the button Next Year.")]
        public string NextYearClick
        {
            get { return _NextYearClick; }
            set { _NextYearClick = value; }
        }
        [NotifyParentProperty(true)]
        [Description("Script executed when user pressed the button Prev Month.")]
        [ScriptEventParam("function PrevMonthClick(day,month,year)")]
        [Editor(typeof(BraleTra.Design.StringEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public string PrevMonthClick
        {
            get { return _PrevMonthClick; }
            set { _PrevMonthClick = value; }
        }
        [NotifyParentProperty(true)]
        [ScriptEventParam("function PrevYearClick(day,month,year)")]
        [Editor(typeof(BraleTra.Design.StringEditor),typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Script executed when user pressed the button Prev Year.")]
        public string PrevYearClick
        {
            get { return _PrevYearClick; }
            set { _PrevYearClick = value; }
        }

        /// <summary>
        /// Replaces all five scripts with those parsed from text made by SaveToString; an empty
        /// value leaves the current scripts as they are, and value must not be null because its
        /// Length is read first.
        /// </summary>
        public void LoadFromString(string value)
        {
            // Skipping empty input matters because "" splits into one part, and the converter
            // would fail at index 1 and throw ArgumentException.
            if (value.Length > 0)
            {
                // Going through TypeDescriptor picks the converter named in the TypeConverter
                // attribute; parsing into a temporary instance means malformed text throws before
                // any property here changes.
                ClientEvents ce = (ClientEvents)System.ComponentModel.TypeDescriptor.GetConverter(typeof(ClientEvents)).
                    ConvertFromInvariantString(value);
                DateClick = ce.DateClick;
                NextMonthClick = ce.NextMonthClick;
                NextYearClick = ce.NextYearClick;
                PrevMonthClick = ce.PrevMonthClick;
                PrevYearClick = ce.PrevYearClick;
            }
        }
        /// <summary>
        /// Joins the five scripts with '|'; the text reloads exactly only when no script itself
        /// contains '|', since the reader splits on every one.
        /// </summary>
        public string SaveToString()
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(typeof(ClientEvents)).
                ConvertToInvariantString(this);
        }
	}
    /// <summary>
    /// The expandable base lets the five properties show as children in a property grid, while the
    /// overrides add the string form.
    /// </summary>
    class ClientEventsConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
        {
            if (t == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, t);
        }

        //Overrides the ConvertFrom method of TypeConverter.
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value)
        {
            // Example: "go()|a()|||" splits into five parts, giving DateClick "go()",
            // NextMonthClick "a()" and three empty scripts; parts past the fifth are ignored.
            if (value is string)
            {
                try
                {
                    string s = (string)value;
                    //Special separator charactor is '|'
                    string[] v = s.Split('|');
                    ClientEvents sc = new ClientEvents();
                    sc.DateClick = v[0];
                    sc.NextMonthClick = v[1];
                    sc.NextYearClick = v[2];
                    sc.PrevMonthClick = v[3];
                    sc.PrevYearClick = v[4];
                    return sc;
                }
                catch
                {
                    // Fewer than five parts make an index fail; any failure in the try block is
                    // reported as ArgumentException quoting the input.
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type ClientEvents");
                }
            }
            return base.ConvertFrom(context, info, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // Other target types or values fall to the base converter.
            if (destType == typeof(string) && value is ClientEvents)
            {
                ClientEvents p = (ClientEvents)value;
                return p.DateClick + "|" + p.NextMonthClick + "|" + p.NextYearClick + "|" + p.PrevMonthClick + "|" + p.PrevYearClick;
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
