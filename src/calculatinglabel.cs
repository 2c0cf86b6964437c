/*
 * Shows a label whose text is the result of a formula computed in the browser from the values of
 * other input controls on the page. Each FormulaPart pairs a control id with a token in the
 * formula. CalculatingLabel keeps these parts in a CLArrayList, which travels through view state
 * as a single "Control|Token|Control|Token" string built and parsed by the two type converters. At
 * render time the label writes a script function that reads the formula from a hidden input,
 * substitutes each control's current value and evaluates the result. OnPreRender registers a
 * startup script that calls this function once and again whenever a part's control changes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Globalization;
using System.Collections;
using System.Drawing;

namespace BraleTra
{
  /// <summary>
  /// One formula entry: Control holds the id of an input control and Token the text in the Formula
  /// that stands for it; the converter lets the pair round-trip as "Control|Token".
  /// </summary>
  [PersistChildren(false), TypeConverter(typeof(FormulaPart.FormulaPartConverter))]
  public class FormulaPart
  {
    /// <summary>
    /// Set by CLArrayList.Add and by the collection editor so that CalculatingLabelEditor can reach
    /// the label while a control is picked; hidden from the property grid and not serialized.
    /// </summary>
    private CalculatingLabel _owner;
    private string _control = string.Empty;
    private string _token = string.Empty;

    public FormulaPart()
    {}

    [BrowsableAttribute(false),
     DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CalculatingLabel Owner
    {
      get
      {
        return _owner;
      }
      set
      {
        _owner = value;
      }
    }
    
    [EditorAttribute(typeof(CalculatingLabelEditor), typeof(UITypeEditor))]
    public string Control
    {
      get
      {
        return _control;
      }
      set
      {
        _control = value;
      }
    }
    
    public string Token 
    {
      get
      {
        return _token;
      }
      set
      {
        _token = value;
      }
    }
    

    /// <summary>
    /// Typed list of parts: Remove ignores an out-of-range index instead of throwing, while Item
    /// casts the entry and throws for a bad index.
    /// </summary>
    [DefaultPropertyAttribute("Control")]
    public class FormulaPartCollection: CollectionBase
    {
      public void Add(FormulaPart aFormulaPart)
      {
        this.List.Add(aFormulaPart);
      }

      public void Remove(int index)
      {
        if (index < this.Count && index >= 0)
          List.RemoveAt(index);
      }

      public FormulaPart Item(int Index) {
        return (FormulaPart)List[Index];
      }
    }

    /// <summary>
    /// Collection editor named on CalculatingLabel.FormulaParts; each new item it creates is a
    /// FormulaPart.
    /// </summary>
    public class FormulaPartCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
      public FormulaPartCollectionEditor(Type type): base (type) {}

      protected override System.Type CreateCollectionItemType()
      {
        return typeof(FormulaPart);
      }

      /// <summary>
      /// A new part gets the edited label as its owner, so its control can be picked.
      /// </summary>
      protected override object CreateInstance(Type itemType)
      {
        FormulaPart part = (FormulaPart)base.CreateInstance(itemType);
        part.Owner = Context.Instance as CalculatingLabel;
        return part;
      }
    }

    internal class FormulaPartConverter : ExpandableObjectConverter
    {
      public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
      {
        if (t == typeof (string)) 
          return true;

        return base.CanConvertFrom(context, t);
      }

      /// <summary>
      /// Reads the "Control|Token" text that ConvertTo writes.
      /// </summary>
      public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
      {
        if (value is string) 
        {
          try 
          {
            // Splitting "TextBox1|a" yields Control "TextBox1" and Token "a". Pieces after the
            // second are ignored, and a string without '|' fails on v[1], which the empty catch
            // turns into the ArgumentException below.
            string str = (string) value;
            string[] v = str.Split('|');
            FormulaPart m = new FormulaPart();
            m.Control = v[0];
            m.Token = v[1];
            return m;
          } 
          catch {}
            throw new ArgumentException("Can not convert '" + (string) value + "' to type FormulaPart");
          }
          return base.ConvertFrom(context, info, value);
      }        


      public override object ConvertTo(ITypeDescriptorContext context,  
         CultureInfo culture, object value, Type destType)
      {
        // Writes the form ConvertFrom reads, so Control "TextBox1" with Token "a" gives
        // "TextBox1|a".
        if (destType == typeof(string) && value is FormulaPart)
          return ((FormulaPart)value).Control + "|" + ((FormulaPart)value).Token;
        return base.ConvertTo(context, culture, value, destType);
      }
    }
  }

  [ToolboxData("<{0}:CalculatingLabel runat=server></{0}:CalculatingLabel>"),
   DefaultProperty("Text")]
  public class CalculatingLabel : System.Web.UI.WebControls.WebControl
	{
    public CalculatingLabel()
    {
      // Text and the parts string start empty, so a new control returns "" from Text and
      // LoadViewState parses an empty string.
      ViewState["FText"] = "";
      ViewState["FPart1"] = "";
      // Setting the owner before any parts are added lets CLArrayList.Add hand this label to each
      // part.
      _fp.Owner = this;
    }
    
    [DescriptionAttribute("Default Label Text."),
    CategoryAttribute("Appearance"),
    Bindable(true)]
    public string Text
    {
      get
      {
        return (string)ViewState["FText"];
      }
      set
      {
        ViewState["FText"]=value;
      }
    }

    [BrowsableAttribute(true), 
    CategoryAttribute("Behavior"), 
    DescriptionAttribute("Label Formula.")]
    public string Formula
    {
      // Formula has no initial view-state entry, so it reads as null until assigned.
      get
      {
        return (string)ViewState["FFormula"];
      }
      set
      {
        ViewState["FFormula"]=value;
      }
    }
  

    [DescriptionAttribute("Set controls that contain parts of the Formula."),
    CategoryAttribute("Appearance"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Editor(typeof(FormulaPart.FormulaPartCollectionEditor), typeof(UITypeEditor)),
    PersistenceMode(PersistenceMode.InnerProperty),
    NotifyParentProperty(true)]
      public CLArrayList FormulaParts
      {
        get
        {
          return _fp;
        }
      }

    /// <summary>
    /// The one list behind FormulaParts; there is no setter, so the designer and view state change
    /// its contents in place.
    /// </summary>
    CLArrayList _fp = new CLArrayList();

    protected override void LoadViewState(object savedState)
    {
      // base.LoadViewState runs first so that ViewState["FPart1"] holds the restored string before
      // it is parsed back into parts.
      base.LoadViewState(savedState);
      _fp.LoadFromString((string)ViewState["FPart1"]);
    }

    protected override object SaveViewState()
    {
      // The parts are flattened into ViewState before base.SaveViewState captures it; in the
      // opposite order the saved state would carry the previous string.
      ViewState["FPart1"] = _fp.SaveToString();
      return base.SaveViewState();
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);
      // The function name is UniqueID with ':' removed plus "showresult", the same prefix Render
      // uses, so the first call and every handler bind to the function Render writes; the first
      // call shows a result as soon as the page loads.
      string s = "<script>\n  "+this.UniqueID.Replace(":","")+"showresult();\n";
      foreach (FormulaPart part in FormulaParts)      
      {
        // Each part's Control value is used directly as the element id in the browser, so it has
        // to match the rendered client id of that control.
        s = s+"  document.getElementById('"+part.Control+"').onchange = "+this.UniqueID.Replace(":","")+"showresult;\n";
      }
      s = s+"</script> \n";
      // The key is ClientID, so a second registration for the same label is ignored; startup
      // scripts are emitted near the end of the form, after the function and the inputs already
      // exist.
      this.Page.RegisterStartupScript(this.ClientID, s);
    }

		protected override void Render(HtmlTextWriter output)
		{
      output.WriteLine("<script>\n function "+this.UniqueID.Replace(":","")+"showresult()\n {\n\tvar formula = document.getElementById(\""+this.UniqueID.Replace(":","")+"formula\").value;\n");
      string uid = "";
      foreach (FormulaPart part in FormulaParts)
      {
        // The control for a part is looked up among the label's siblings only; a part whose
        // control is not found gets no variable declared.
        foreach (Control ctrl in this.Parent.Controls)
        {
          // A UniqueID of "ctl00$Price" with ID "Price" gives uid "ctl00_Price"; with no '$', or
          // with '$' at index 0, uid is the plain ID.
          if (ctrl.UniqueID.IndexOf("$") > 0)
          {
            string[] sp = ctrl.UniqueID.Split('$');
            uid = sp[0]+"_"+ctrl.ID;
          }
          else
            uid = ctrl.ID;

          if (uid == part.Control)
          {
            // Types are compared by their full name: text inputs read .value, drop-down lists and
            // list boxes read the value of the selected option, and any other type gets no
            // variable.
            if (ctrl.GetType().ToString() == "BraleTra.AdvEdit" || ctrl.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
              output.WriteLine("\tvar "+part.Control+" = document.getElementById(\""+part.Control+"\").value;\n");
            else if (ctrl.GetType().ToString() == "System.Web.UI.WebControls.DropDownList" || ctrl.GetType().ToString() == "System.Web.UI.WebControls.ListBox")
              output.WriteLine("\tvar "+part.Control+" = document.getElementById(\""+part.Control+"\").options[document.getElementById(\""+part.Control+"\").selectedIndex].value;\n");
          }
        }
        // Empty inputs count as 0; every occurrence of the id in the formula is replaced.
        output.WriteLine("\tif ("+part.Control+" == \"\")\n\t\t"+part.Control+" = 0;\n\tformula = formula.split(\""+part.Control+"\").join(Number("+part.Control+"));\n\n");
      }
      // By this point every control id in the formula has been replaced by a number, so eval
      // computes the result; the colors and font below are applied each time before the result is
      // written into the label.
      output.Write("\tresult = eval(formula);\n\n");
      if (this.BackColor!=System.Drawing.Color.Empty)
        output.Write("document.getElementById(\""+this.ClientID+"\").style.background = '"+ColorTranslator.ToHtml(this.BackColor)+"'; \n");
      if (this.ForeColor!=System.Drawing.Color.Empty)
        output.Write("document.getElementById(\""+this.ClientID+"\").style.color = '"+ColorTranslator.ToHtml(this.ForeColor)+"'; \n");
      // FontInfo.Name is empty when no font is set, and then no font family is written.
      if (this.Font.Name != string.Empty)
        output.Write("document.getElementById(\""+this.ClientID+"\").style.fontFamily = '"+this.Font.Name+"'; \n");
      output.Write("\tdocument.getElementById(\""+this.ClientID+"\").innerHTML = result;\n}\n</script>\n");
      
      // Tokens are swapped for control ids before the formula reaches the browser: Formula "a*b"
      // with parts (TextBox1, a) and (TextBox2, b) becomes "TextBox1*TextBox2", which the script
      // then fills with values. An empty token is skipped because String.Replace rejects an empty
      // search string.
      string Frm = this.Formula;
      foreach(FormulaPart fp in this.FormulaParts)
      {
        if(fp.Token.Length > 0)
        {
          Frm = Frm.Replace(fp.Token, fp.Control);
        }
      }
      // The hidden input's id is the prefix plus "formula", which is the element the script
      // function reads; the formula is HTML-encoded for the attribute value.
      output.WriteLine("<input type='hidden' value='"+System.Web.HttpUtility.HtmlEncode(Frm)+"' id='"+this.UniqueID.Replace(":","")+"formula'>");
      RenderBeginTag(output);
      // Text is what the label shows until the script runs and replaces its inner HTML with the
      // result.
      output.Write(this.Text);
			RenderContents(output);
			RenderEndTag(output);
		}
	}

  [TypeConverter(typeof(CLArrayListConverter))]
  public class CLArrayList: System.Collections.ArrayList
  {
    private CalculatingLabel _owner;

    [ BrowsableAttribute(false) ]
    public CalculatingLabel Owner
    {
      get{ return _owner; }
      set{ _owner = value; }
    }

    /// <summary>
    /// Replaces the current parts with the parsed ones.
    /// </summary>
    public void LoadFromString(string value)
    {
      // An empty string leaves the list untouched. Otherwise the whole string is parsed into a
      // separate list first, so a parse error throws before Clear and the current parts stay.
      if (value.Length != 0) 
      {
        CLArrayList a = (CLArrayList)TypeDescriptor.GetConverter(typeof(CLArrayList)).ConvertFromInvariantString(null, value);
        Clear();
        foreach (FormulaPart part in a)
          Add(part);
      }
    }

    /// <summary>
    /// Every item added must be a FormulaPart, and it takes the list's owner, so parts restored
    /// from view state point at the label.
    /// </summary>
    public override int Add(object value)
    {
      int index = base.Add(value);
      ((FormulaPart)value).Owner = this.Owner;
      return index;
    }

    public string SaveToString()
    {
      // Produces the string LoadFromString reads back, e.g. "TextBox1|a|TextBox2|b" for two parts
      // and an empty string for an empty list.
      return TypeDescriptor.GetConverter(typeof(CLArrayList)).ConvertToInvariantString(this);
    }
  }

  internal class CLArrayListConverter : ExpandableObjectConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type t)
    {
      if (t == typeof (string)) 
        return true;

      return base.CanConvertFrom(context, t);
    }
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
    {
      if (value is string) 
      {
        try 
        {
          string str = (string) value;
          // "TextBox1|a|TextBox2|b" splits into four pieces and becomes two parts; an odd trailing
          // piece is dropped, and an empty string yields an empty list.
          string[] v = str.Split('|');
          CLArrayList h = new CLArrayList();
          // Each part is a Control|Token pair.
          for (int i = 0; i + 1 < v.Length; i += 2)
            h.Add(TypeDescriptor.GetConverter(typeof(FormulaPart)).ConvertFromInvariantString(v[i] + "|" + v[i + 1]));
          return h;
        } 
        catch {}
          throw new ArgumentException("Can not convert '" + (string) value + "' to type CLArrayList");
        }
        return base.ConvertFrom(context, info, value);
    }    
    
    public override object ConvertTo(ITypeDescriptorContext context,  
      CultureInfo culture, object value, Type destType)
    {
      // Each part is written by FormulaPartConverter and the pieces are joined with '|', so
      // control ids and tokens must not contain '|' to be read back as the same pairs.
      if (destType == typeof(string) && value is CLArrayList)
      {
        string[] parts = new string[((CLArrayList)value).Count];
        for (int i = 0; i < parts.Length; i++)
          parts[i] = TypeDescriptor.GetConverter(typeof(FormulaPart)).ConvertToInvariantString(((CLArrayList)value)[i]);
        return string.Join("|", parts);
      }
      return base.ConvertTo(context, culture, value, destType);
    }
  }  
}
