/*
 * Holds a set of on/off flags plus an image folder name, and converts them to and from one
 * pipe-separated string. The TypeConverter attribute on Glyphs ties the class to GlyphsConverter,
 * so TypeDescriptor lookups used by LoadFromString and SaveToString both reach that converter.
 * ConvertTo writes twenty fields in a fixed order and ConvertFrom reads them back by position, so
 * the two methods must keep the same field order.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Caching;

namespace BraleTra
{
    /// <summary>
    /// Because of this attribute, TypeDescriptor.GetConverter(typeof(Glyphs)) returns a
    /// GlyphsConverter, and a property grid can show a Glyphs value as expandable sub-properties.
    /// </summary>
    [TypeConverter(typeof(GlyphsConverter))]
    public class Glyphs
    {
        /// <summary>
        /// Every flag starts true, so a new instance has every glyph visible until something sets a
        /// flag to false.
        /// </summary>
        private bool m_Bold = true;
        private bool m_Italic = true;
        private bool m_Underline = true;
        private bool m_Strike = true;
        private bool m_Left = true;
        private bool m_Center = true;
        private bool m_Right = true;
        private bool m_UnorderedList = true;
        private bool m_OrderedList = true;
        private bool m_Indent = true;
        private bool m_UnIndent = true;
        private bool m_Cut = true;
        private bool m_Copy = true;
        private bool m_Paste = true;
        private bool m_Clear = true;
        private bool m_Link = true;
        private bool m_Preformat = true;
        /// <summary>
        /// Folder is the only text field; it is stored as position 17 of the serialized string.
        /// </summary>
        private string m_Folder = "Images";
        private bool m_InsertImage = true;
        private bool m_InsertHorizontalRule = true;

        /// <summary>
        /// NotifyParentProperty(true) tells the designer that changing this sub-property also
        /// changes the property that holds the Glyphs value; the same holds for every property
        /// below.
        /// </summary>
        [
        NotifyParentProperty(true),
        Description("Set glyph Bold visible or not.")
        ]
        public bool Bold
        {
            get{ return m_Bold; }
            set{ m_Bold = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Left visible or not.")
        ]
        public bool Italic
        {
            get { return m_Italic; }
            set { m_Italic = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Underline visible or not.")
        ]
        public bool Underline
        {
            get { return m_Underline; }
            set { m_Underline = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Strike visible or not.")
        ]
        public bool Strike
        {
            get { return m_Strike; }
            set { m_Strike = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Left visible or not.")
        ]
        public bool Left
        {
            get { return m_Left; }
            set { m_Left = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Center visible or not.")
        ]
        public bool Center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Right visible or not.")
        ]
        public bool Right
        {
            get { return m_Right; }
            set { m_Right = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph UnorderedList visible or not.")
        ]
        public bool UnorderedList
        {
            get { return m_UnorderedList; }
            set { m_UnorderedList = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph OrderedList visible or not.")
        ]
        public bool OrderedList
        {
            get { return m_OrderedList; }
            set { m_OrderedList = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Indent visible or not.")
        ]
        public bool Indent
        {
            get { return m_Indent; }
            set { m_Indent = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph UnIndent visible or not.")
        ]
        public bool UnIndent
        {
            get { return m_UnIndent; }
            set { m_UnIndent = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Cut visible or not.")
        ]
        public bool Cut
        {
            get { return m_Cut; }
            set { m_Cut = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Copy visible or not.")
        ]
        public bool Copy
        {
            get { return m_Copy; }
            set { m_Copy = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Paste visible or not.")
        ]
        public bool Paste
        {
            get { return m_Paste; }
            set { m_Paste = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph New visible or not.")
        ]
        public bool Clear
        {
            get { return m_Clear; }
            set { m_Clear = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Link visible or not.")
        ]
        public bool Link
        {
            get { return m_Link; }
            set { m_Link = value; }
        }
        [
        NotifyParentProperty(true),
        Description("Set glyph Preformat visible or not.")
        ]
        public bool Preformat
        {
            get { return m_Preformat; }
            set { m_Preformat = value; }
        }

        /// <summary>
        /// Unlike the flags, this value is copied as raw text by the converter, not compared
        /// against "True".
        /// </summary>
        [
        NotifyParentProperty(true),
        Description("Specifies folder where toolbar glyphs are stored")
        ]
        public string Folder
        {
            get { return m_Folder; }
            set { m_Folder = value; }
        }

        [
        NotifyParentProperty(true),
        Description("Set glyph InsertImage visible or not.")
        ]
        public bool InsertImage
        {
            get { return m_InsertImage; }
            set { m_InsertImage = value; }
        }

        [
        NotifyParentProperty(true),
        Description("Set glyph InsertHorizontalRule visible or not.")
        ]
        public bool InsertHorizontalRule
        {
            get { return m_InsertHorizontalRule; }
            set { m_InsertHorizontalRule = value; }
        }

        /// <summary>
        /// Overwrites this instance in place instead of returning a new one, so callers that keep a
        /// reference to it see the loaded values.
        /// </summary>
        public void LoadFromString(string value)
        {
            // An empty string leaves every current value unchanged; only a non-empty string is
            // parsed.
            if (value.Length > 0)
            {
                // Parsing goes through the registered converter with the invariant culture; a
                // string that cannot be parsed throws ArgumentException before any field here is
                // changed.
                Glyphs instance = (Glyphs) TypeDescriptor.GetConverter(
                typeof(Glyphs)).ConvertFromInvariantString(null, value);        
                // Each property is copied from the parsed temporary one by one; a new property
                // added to Glyphs needs a line here as well as in both converter methods.
                Bold = instance.Bold;
                Italic = instance.Italic;
                Underline = instance.Underline;
                Strike = instance.Strike;
                Left = instance.Left;
                Center = instance.Center;
                Right = instance.Right;
                UnorderedList = instance.UnorderedList;
                OrderedList = instance.OrderedList;
                Indent = instance.Indent;
                UnIndent = instance.UnIndent;
                Cut = instance.Cut;
                Copy = instance.Copy;
                Paste = instance.Paste;
                Clear = instance.Clear;
                Link = instance.Link;
                Preformat = instance.Preformat;
                Folder = instance.Folder;
                InsertImage = instance.InsertImage;
                InsertHorizontalRule = instance.InsertHorizontalRule;
            }
        }

        /// <summary>
        /// Produces the same string that LoadFromString accepts. For a default instance it is
        /// seventeen "True" fields, then "Images", then "True|True".
        /// </summary>
        public string SaveToString()
        {
            return TypeDescriptor.GetConverter(typeof(Glyphs)).ConvertToInvariantString(this);
        }
    }

    /// <summary>
    /// Inherits expandable display from ExpandableObjectConverter and adds string conversion in
    /// both directions.
    /// </summary>
    internal class GlyphsConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Reports string as a valid source type so that string-based conversion calls reach
        /// ConvertFrom; any other type is decided by the base class.
        /// </summary>
        public override bool CanConvertFrom(
                ITypeDescriptorContext context,
                     Type t)
        {
            if (t == typeof(string))
                return true;

            return base.CanConvertFrom(context, t);
            
        }


        /// <summary>
        /// Rebuilds a Glyphs from the positional string. The culture argument is not used, so
        /// parsing is the same under any culture.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            System.Globalization.CultureInfo info,
            Object value)
        {
            // Only strings are parsed here; any other input goes to the base converter at the end.
            if (value is string)
            {
                try
                {
                    string s = (string) value;
                    // Splits on the single character '|'. For example, "False|True|..." with
                    // twenty fields gives tokens[0] = "False", which sets Bold to false.
                    string[] tokens = s.Split(System.Convert.ToChar("|"));
                    // Tokens come in the order ConvertTo writes them; fewer than twenty throw.
                    Glyphs g = new Glyphs();
                    // The comparison is exact and case-sensitive: only "True" gives true, so
                    // "true", "1" or an empty field all give false. This matches bool.ToString(),
                    // which ConvertTo relies on.
                    g.Bold = tokens[0] == "True";
                    g.Italic = tokens[1] == "True";
                    g.Underline = tokens[2] == "True";
                    g.Strike = tokens[3] == "True";
                    g.Left = tokens[4] == "True";
                    g.Center = tokens[5] == "True";
                    g.Right = tokens[6] == "True";
                    g.UnorderedList = tokens[7] == "True";
                    g.OrderedList = tokens[8] == "True";
                    g.Indent = tokens[9] == "True";
                    g.UnIndent = tokens[10] == "True";
                    g.Cut = tokens[11] == "True";
                    g.Copy = tokens[12] == "True";
                    g.Paste = tokens[13] == "True";
                    g.Clear = tokens[14] == "True";
                    g.Link = tokens[15] == "True";
                    g.Preformat = tokens[16] == "True";
                    // Taken verbatim, with no trimming or check, so an empty field gives an empty
                    // folder name.
                    g.Folder = tokens[17];
                    g.InsertImage = tokens[18] == "True";
                    g.InsertHorizontalRule = tokens[19] == "True";
                    return g;
                
                }
                catch
                {}
                            
                // Reached only when the parse above threw, for example IndexOutOfRangeException
                // from too few tokens. That error is swallowed and replaced by this message, which
                // includes the input.
                throw new ArgumentException(
                    "Can not convert '" + (string)value + "' to type Glyphs");
            
            }

            // Non-string input is left to ExpandableObjectConverter's handling.
            return base.ConvertFrom(context, info, value);
        }

        /// <summary>
        /// Builds the serialized form by string concatenation. Each bool is written through its
        /// ToString, giving "True" or "False", which is the spelling ConvertFrom checks for.
        /// </summary>
        public override Object ConvertTo(
             ITypeDescriptorContext context,
             System.Globalization.CultureInfo culture,
             Object value,
             Type destType)
        {
            // Only a Glyphs value going to a string is handled here; every other pair of value and
            // target type falls through to the base class.
            if (destType == typeof(string) && value is Glyphs )
            {
                Glyphs instance = (Glyphs)value;
                // Field order here defines the token positions read in ConvertFrom: fields 0 to 16
                // are the flags from Bold to Preformat, 17 is Folder, and 18 and 19 are
                // InsertImage and InsertHorizontalRule.
                return instance.Bold + "|" + instance.Italic + "|" + instance.Underline + "|" + instance.Strike + "|" + instance.Left
                    + "|" + instance.Center + "|" + instance.Right + "|" + instance.UnorderedList + "|" + instance.OrderedList
                    + "|" + instance.Indent + "|" + instance.UnIndent + "|" + instance.Cut + "|" + instance.Copy
                    + "|" + instance.Paste + "|" + instance.Clear + "|" + instance.Link + "|" + instance.Preformat
                    + "|" + instance.Folder + "|" + instance.InsertImage + "|" + instance.InsertHorizontalRule;
            }

            // Covers other target types, such as the descriptor conversions used by the expandable
            // property display.
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
