      /*
       * Gives the designer a one-line summary of a Bands object, "Color bands enabled" or "Color
       * bands disabled" depending on its Active flag, while ExpandableObjectConverter lets the
       * property grid expand its sub-properties.
       */
      using System;
      using System.Web.UI;
      using System.Web.UI.WebControls;
      using System.ComponentModel;
      using System.Drawing;
      using System.Drawing.Design;
using System.Globalization;

namespace BraleTra
{
  internal class bandsConverter: ExpandableObjectConverter
  {
    public override bool CanConvertTo(ITypeDescriptorContext context,  
                                      Type destinationType) {
      if (destinationType == typeof(string))
      {
          return true;
      }
      return base.CanConvertTo(context, destinationType);
    }
    public override object ConvertTo(ITypeDescriptorContext context,  
                          CultureInfo culture, object value, Type destType)
    {
      // Any other value or target type falls through to the base converter.
      if (destType == typeof(string) && value is Bands)
      {
        Bands b = (Bands)value;
        string str = string.Empty;
        if (b.Active)
          str = "Color bands enabled";
        else
          str = "Color bands disabled";
        
        return str;        
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }
}
