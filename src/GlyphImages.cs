/*
 * Holds four image URLs for the month and year navigation buttons and converts them to and from
 * one '|'-separated string, in the order NextMonth, NextYear, PrevMonth, PrevYear. The
 * TypeConverter attribute ties the class to GlyphImagesConverter, which LoadFromString and
 * SaveToString reach through TypeDescriptor, so the converter alone defines the text format.
 */
using System;

namespace BraleTra
{
    [System.ComponentModel.TypeConverter(typeof(BraleTra.GlyphImagesConverter))]
    public class GlyphImages
    {
        /// <summary>
        /// All four URLs start empty, so a fresh instance saves as "|||" and loads back unchanged.
        /// </summary>
        private string _NextMonth = "";
        private string _NextYear = "";
        private string _PrevMonth = "";
        private string _PrevYear = "";

        [System.ComponentModel.Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Description("Glyph for button Next Month.")]
        public string NextMonth
        {
            get { return _NextMonth; }
            set { _NextMonth = value; }
        }

        [System.ComponentModel.Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Description("Glyph for button Next Year.")]
        public string NextYear
        {
            get { return _NextYear; }
            set { _NextYear = value; }
        }

        [System.ComponentModel.Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Description("Glyph for button Previous Month.")]
        public string PrevMonth
        {
            get { return _PrevMonth; }
            set { _PrevMonth = value; }
        }
        [System.ComponentModel.Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Description("Glyph for button Previous Year.")]
        public string PrevYear
        {
            get { return _PrevYear; }
            set { _PrevYear = value; }
        }

        /// <summary>
        /// An empty string leaves the current URLs untouched, since "" splits into a single part
        /// and conversion would throw; value must be non-null. Parsing fills a separate instance
        /// first, so bad input throws before any URL here changes.
        /// </summary>
        public void LoadFromString(string value)
        {
            if (value.Length > 0)
            {
                GlyphImages gi = (GlyphImages)System.ComponentModel.TypeDescriptor.GetConverter(typeof(GlyphImages)).
                    ConvertFromInvariantString(value);
                NextMonth = gi.NextMonth;
                NextYear = gi.NextYear;
                PrevMonth = gi.PrevMonth;
                PrevYear = gi.PrevYear;
            }
        }
        /// <summary>
        /// The result reloads exactly only while no URL contains '|', because the reader splits on
        /// every one.
        /// </summary>
        public string SaveToString()
        {
            return System.ComponentModel.TypeDescriptor.GetConverter(typeof(GlyphImages)).
                ConvertToInvariantString(this);
        }


        public GlyphImages()
        {
        }
    }
    /// <summary>
    /// The expandable base shows the four URLs as child properties; the overrides add the string
    /// format.
    /// </summary>
    class GlyphImagesConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type t)
        {
            if (t == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, t);
        }

        //Overrides the ConvertFrom method of TypeConverter.
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo info, object value)
        {
            // Example: "n.gif|ny.gif||" gives NextMonth "n.gif", NextYear "ny.gif" and two empty
            // glyphs; a fifth or later part is ignored.
            if (value is string)
            {
                try
                {
                    string s = (string)value;
                    //Special separator charactor is '|'
                    string[] v = s.Split('|');
                    GlyphImages sc = new GlyphImages();
                    sc.NextMonth = v[0];
                    sc.NextYear = v[1];
                    sc.PrevMonth = v[2];
                    sc.PrevYear = v[3];
                    return sc;
                }
                catch
                {
                    // Raised when the text has fewer than four parts, or on any other failure in
                    // the try block, and it quotes the input.
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type GlyphImages");
                }
            }
            return base.ConvertFrom(context, info, value);
        }
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // This order must match the indexes read in ConvertFrom, or a reload puts each URL on
            // the wrong button.
            if (destType == typeof(string) && value is GlyphImages)
            {
                GlyphImages p = (GlyphImages)value;
                return p.NextMonth + "|" + p.NextYear + "|" + p.PrevMonth + "|" + p.PrevYear;
            }
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
