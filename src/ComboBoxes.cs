/*
 * Keeps four on/off switches for HtmlEdit's drop-downs and converts them to and from one
 * '|'-separated text. SaveToString writes the four flags through ComboBoxesConverter.
 * LoadFromString parses such text into a temporary instance and copies its flags into this one, so
 * a caller's reference stays the same object.
 */
using System;
using System.ComponentModel;

namespace BraleTra
{
    /// <summary>
    /// Which drop-downs HtmlEdit shows above its editing area.
    /// </summary>
    [TypeConverter(typeof(ComboBoxesConverter))]
    public class ComboBoxes
    {
        /// <summary>
        /// All four switches start true, so a fresh instance saves as "True|True|True|True".
        /// </summary>
        private bool m_Paragraph = true;
        private bool m_FontNames = true;
        private bool m_FontSizes = true;
        private bool m_FontColors = true;

        [
        NotifyParentProperty(true),
        Description("Set combobox Paragraph visible or not.")
        ]
        public bool Paragraph
        {
            get { return m_Paragraph; }
            set { m_Paragraph = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set combobox FontNames visible or not.")
        ]
        public bool FontNames
        {
            get { return m_FontNames; }
            set { m_FontNames = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set combobox FontSizes visible or not.")
        ]
        public bool FontSizes
        {
            get { return m_FontSizes; }
            set { m_FontSizes = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set combobox FontColors visible or not.")
        ]
        public bool FontColors
        {
            get { return m_FontColors; }
            set { m_FontColors = value; }
        }

        /// <summary>
        /// Copies the parsed settings into this instance; an empty string leaves them unchanged.
        /// </summary>
        public void LoadFromString(string value)
        {
            // value must not be null, because its Length is read before anything else. An empty
            // string is skipped and the current flags are kept.
            if (value.Length > 0)
            {
                // Any token count other than four makes the converter throw. In that case no flag
                // here has been changed, because the copy comes after the parse.
                ComboBoxes instance = (ComboBoxes) TypeDescriptor.GetConverter(
                typeof(ComboBoxes)).ConvertFromInvariantString(null, value);
                m_Paragraph = instance.Paragraph;
                m_FontNames = instance.FontNames;
                m_FontSizes = instance.FontSizes;
                m_FontColors = instance.FontColors;
            }
        }

        public string SaveToString()
        {
            return TypeDescriptor.GetConverter(typeof(ComboBoxes)).ConvertToInvariantString(this);
        }
    }

    /// <summary>
    /// The string form is the four settings separated by '|', e.g. "True|True|False|True".
    /// </summary>
    internal class ComboBoxesConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
        {
            // Reporting string as a source type lets ConvertFromInvariantString parse the saved
            // text.
            if (t == typeof(string))
                return true;
            return base.CanConvertFrom(context, t);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, Object value)
        {
            if (value is string)
            {
                string[] tokens = ((string) value).Split('|');
                if (tokens.Length == 4)
                {
                    ComboBoxes instance = new ComboBoxes();
                    // Only the exact text "True" gives true. "False", "true" and "1" all give
                    // false, and no token is rejected as unknown.
                    instance.Paragraph = tokens[0] == "True";
                    instance.FontNames = tokens[1] == "True";
                    instance.FontSizes = tokens[2] == "True";
                    instance.FontColors = tokens[3] == "True";
                    return instance;
                }
                throw new ArgumentException(
                    "Can not convert '" + (string)value + "' to type ComboBoxes");
            }
            // Input that is not a string goes to ExpandableObjectConverter's own handling.
            return base.ConvertFrom(context, info, value);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destType)
        {
            if (destType == typeof(string) && value is ComboBoxes)
            {
                ComboBoxes instance = (ComboBoxes)value;
                // Concatenating a bool writes its ToString, "True" or "False", which matches the
                // exact comparison the parse uses, so saved text loads back unchanged. With
                // FontSizes off the result is "True|True|False|True".
                return instance.Paragraph + "|" + instance.FontNames + "|" + instance.FontSizes + "|" + instance.FontColors;
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
