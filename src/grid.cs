      /*
       * Supplies the design-time converters for the grid's nested settings objects. Each one turns
       * its object into a short summary line for the property grid, while
       * ExpandableObjectConverter keeps the sub-properties expandable. The summaries for Scroll,
       * SortSettings and RowHeader depend on their values, and the rest return fixed text. Any
       * other value or target type goes to the base converter. The file also defines the event
       * data and the delegate for collection change events.
       */
      using System;
      using System.Web.UI;
      using System.Web.UI.WebControls;
      using System.ComponentModel;
      using System.Drawing.Design;
      using System.Globalization;

namespace BraleTra
{
  internal class scrollConverter: ExpandableObjectConverter
  {
    /// <summary>
    /// Reporting string as convertible for every context is what makes the property grid ask
    /// ConvertTo for the summary line.
    /// </summary>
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
      if (destType == typeof(string) && value is Scroll)
      {
        Scroll s = (Scroll)value;
        // Persistent appears only when Enable is set: Enable false gives "Disabled" whatever
        // Persistent is, and Enable true with Persistent true gives "Enabled, Persistent".
        string t = "Disabled";
        if (s.Enable)
          t = "Enabled";
        if (s.Persistent && s.Enable)
          t+=", Persistent";
        return t;        
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }

  internal class sortsettingsConverter: ExpandableObjectConverter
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
      if (destType == typeof(string) && value is SortSettings)
      {
        SortSettings b = (SortSettings)value;
        // The summary is the direction's string form followed by ", Column " and the column value,
        // so a column of 3 ends in "Column 3".
        return b.Direction+", Column "+b.Column;
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }

  internal class rowheaderConverter: ExpandableObjectConverter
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
      if (destType == typeof(string) && value is RowHeader)
      {
        RowHeader rh = (RowHeader)value;
        string str = string.Empty;
        // A visible header reads "Visible"; otherwise the summary reads "Header for each row".
        if (rh.Visible)
          str = "Visible";
        else
          str = "Header for each row";
        return str;        
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }

  internal class clienteventsConverter: ExpandableObjectConverter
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
      // The summary is constant, whatever the client-side event settings hold.
      if (destType == typeof(string) && value is ClientEvent)
      {
        return "Client-side events";        
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }

  internal class BordersConverter: ExpandableObjectConverter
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
      if (destType == typeof(string) && value is Borders)
      {
        // Fixed text, as with the images and the two editor converters below.
        return "Border settings";        
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }

  internal class imagesConverter: ExpandableObjectConverter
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
      if (destType == typeof(string) && value is Images)
      {
        return "Grid images";        
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }

  internal class datepickerConverter: ExpandableObjectConverter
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
      // Checks the type of the value being converted, so the summary is tied to DatePickerEditor
      // objects.
      if (destType == typeof(string) && value is DatePickerEditor)
      {
        return "Datepicker settings";        
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }

  internal class datetimeConverter: ExpandableObjectConverter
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
      if (destType == typeof(string) && value is DateTimeEditor)
      {
        return "Date/Time editor settings";        
      }

      return base.ConvertTo(context, culture, value, destType);
    }
  }


  /// <summary>
  /// Carries the position and the item involved in a collection change, both fixed at construction
  /// and read-only afterward. Because it is declared in BraleTra, code in this namespace finds it
  /// before the same-named System.ComponentModel type that the using directive imports.
  /// </summary>
  public class CollectionChangeEventArgs: EventArgs
  {
    private int id;
    private object val;

    public CollectionChangeEventArgs(int index, object value)
    {
      id = index;
      val = value;
    }

    public int Index
    {
      get
      {
        return id;
      }
    }

    public object Value
    {
      get
      {
        return val;
      }
    }
  }

  /// <summary>
  /// The same lookup rule applies to this delegate: handlers in BraleTra get this one, with the
  /// sender plus the index and value above.
  /// </summary>
  public delegate void CollectionChangeEventHandler(object sender, CollectionChangeEventArgs e);
}
