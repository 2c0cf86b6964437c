/*
 * Holds HtmlEdit's font names in a ListItemCollection and converts them to and from a single
 * '|'-separated string. LoadFromString parses through FontListConverter into a temporary FontList,
 * then clears this instance's collection and refills it, so the collection object itself is kept.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace BraleTra
{
    /// <summary>
    /// The font names HtmlEdit offers in its font drop-down.
    /// </summary>
    [TypeConverter(typeof(FontListConverter))]
    public class FontList
    {
        /// <summary>
        /// Never replaced, since Values has no setter. With InnerProperty and Content, the designer
        /// writes the items inside the control's markup.
        /// </summary>
        private ListItemCollection m_Values = new ListItemCollection();

        [
        NotifyParentProperty(true),
        System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("The font names in the font list.")
        ]
        public ListItemCollection Values
        {
            get { return m_Values; }
        }

        /// <summary>
        /// Replaces the names with the parsed ones; an empty string leaves them unchanged.
        /// </summary>
        public void LoadFromString(string value)
        {
            // value must not be null, since its Length is read first. An empty string keeps the
            // present names.
            if (value.Length > 0)
            {
                FontList instance = (FontList) TypeDescriptor.GetConverter(
                typeof(FontList)).ConvertFromInvariantString(null, value);
                m_Values.Clear();
                foreach (ListItem item in instance.Values)
                    m_Values.Add(item);
            }
        }

        public string SaveToString()
        {
            return TypeDescriptor.GetConverter(typeof(FontList)).ConvertToInvariantString(this);
        }
    }

    /// <summary>
    /// The string form is the font names separated by '|'.
    /// </summary>
    internal class FontListConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
        {
            if (t == typeof(string))
                return true;
            return base.CanConvertFrom(context, t);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, Object value)
        {
            if (value is string)
            {
                FontList instance = new FontList();
                // Each part becomes one item: "Arial|Verdana" gives two, and an empty part gives
                // an item with empty text. No particular count is required.
                foreach (string name in ((string) value).Split('|'))
                    instance.Values.Add(name);
                return instance;
            }
            return base.ConvertFrom(context, info, value);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destType)
        {
            if (destType == typeof(string) && value is FontList)
            {
                // The separator goes before every name except the first, so a single name is
                // written without any '|'.
                string s = "";
                foreach (ListItem item in ((FontList)value).Values)
                    s += (s == "" ? "" : "|") + item.Text;
                return s;
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
