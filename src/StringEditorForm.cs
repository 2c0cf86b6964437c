/*
 * Provides a modal Windows Forms dialog that edits a list of strings as multi-line text, one entry
 * per line. Callers load it through AsListItemCollection or AsStringCollection, whose setters join
 * the items with newlines into the text box, and read the result back through the matching getter.
 * The FEditTakePlace flag, set by any text change, decides whether a getter hands back the
 * collection it was given or builds a new one by splitting the text. OK and Cancel are wired as
 * the form's accept and cancel buttons through DialogResult.
 */
namespace BraleTra
{
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Web.UI.WebControls;
  using System.Text;
  using System.Collections.Specialized;
    
  class StringEditorForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.TextBox textBoxStrings;
    private System.Windows.Forms.Timer timerCols;
    private System.Windows.Forms.Timer timerRows;
    private System.Windows.Forms.Label labelCaption;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

  /// <summary>
  /// Kept so an unedited dialog returns the caller's own collection instance rather than a copy.
  /// </summary>
  private ListItemCollection FListItems;
  private StringCollection   FStringCollection;

  /// <summary>
  /// Set by any text change; the AsListItemCollection setter clears it after filling the text. Once
  /// it is set, the collection getters rebuild their result from the text instead of returning the
  /// collection passed in.
  /// </summary>
  private bool FEditTakePlace = false;

    public StringEditorForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.buttonOK = new System.Windows.Forms.Button();
      this.textBoxStrings = new System.Windows.Forms.TextBox();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.timerCols = new System.Windows.Forms.Timer(this.components);
      this.timerRows = new System.Windows.Forms.Timer(this.components);
      this.labelCaption = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // buttonOK
      // 
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(224, 232);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(72, 24);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      // 
      // textBoxStrings
      // 
      this.textBoxStrings.AcceptsReturn = true;
      this.textBoxStrings.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.textBoxStrings.Location = new System.Drawing.Point(8, 56);
      this.textBoxStrings.Multiline = true;
      this.textBoxStrings.Name = "textBoxStrings";
      this.textBoxStrings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBoxStrings.Size = new System.Drawing.Size(368, 168);
      this.textBoxStrings.TabIndex = 0;
      this.textBoxStrings.Text = "";
      this.textBoxStrings.TextChanged += new System.EventHandler(this.textBoxStrings_TextChanged);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(312, 232);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(64, 24);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Cancel";
      // 
      // labelCaption
      // 
      this.labelCaption.Location = new System.Drawing.Point(9, 6);
      this.labelCaption.Name = "labelCaption";
      this.labelCaption.Size = new System.Drawing.Size(367, 42);
      this.labelCaption.TabIndex = 4;
      this.labelCaption.Click += new System.EventHandler(this.labelCaption_Click);
      // 
      // StringEditorForm
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(384, 262);
      this.Controls.Add(this.labelCaption);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.textBoxStrings);
      this.Controls.Add(this.buttonOK);
      this.MinimizeBox = false;
      this.Name = "StringEditorForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "String editor";
      this.ResumeLayout(false);

    }
    #endregion

    private void textBoxStrings_TextChanged(object sender, System.EventArgs e)
    {
    FEditTakePlace = true;
    }

  private void labelCaption_Click(object sender, System.EventArgs e)
  {
  }

  public System.Web.UI.WebControls.ListItemCollection AsListItemCollection
  {
  get 
    { 
    // Nothing typed since the setter ran, so the original collection is returned unchanged.
    if (!FEditTakePlace && (FListItems != null))
      return FListItems;

    ListItemCollection items = new ListItemCollection();

    string strText = Value;
    // Split on line feed with the trailing carriage return trimmed, so "a\r\nb" becomes "a" and
    // "b"; empty text yields one empty item, not an empty collection.
    string[] arItms = strText.Split('\n');

    string s;
    foreach(string itm in arItms)
      {
      s = itm.TrimEnd('\r');
      items.Add(s);
      }

    return items;
    }

  set 
    { 
    FListItems = value;	
    StringBuilder sb = new StringBuilder(1024);

    bool gotone = false;
    // Items are joined with Environment.NewLine and no trailing break; an empty collection leaves
    // the text box empty.
    foreach(ListItem itm in value)
      {
      if (!gotone)
        { 
        sb.Append(itm.Text);
        gotone = true;
        }
      else
        sb.Append(System.Environment.NewLine + itm.Text);
      }

    textBoxStrings.Text = sb.ToString();
    // Cleared after filling the text box, because that assignment itself raises TextChanged and
    // sets the flag.
    FEditTakePlace = false;
    }
  }

  public StringCollection AsStringCollection
  {
  get
    {
    if (!FEditTakePlace && (FStringCollection != null))
      return FStringCollection;

    StringCollection coll = new StringCollection();
    // Lines are split on line feed, and a trailing carriage return from a CRLF break is removed.
    foreach(string line in Value.Split('\n'))
      coll.Add(line.TrimEnd('\r'));

    return coll;
    }
  set 
    {
    FStringCollection = value;
    StringBuilder sb = new StringBuilder(1024);

    bool gotone = false;
    foreach(string itm in value)
      {
      if (!gotone)
        { 
        sb.Append(itm);
        gotone = true;
        }
      else
        sb.Append(System.Environment.NewLine + itm);
      }

    // The flag is not cleared here, so the text change this assignment raises leads the getter to
    // rebuild from the text.
    textBoxStrings.Text = sb.ToString();
    }
  }

  public string Caption
  {
  get {	return labelCaption.Text; }
  set { labelCaption.Text = value; }
  }

  public string Value
  {
  get {	return textBoxStrings.Text;	}
  set {	textBoxStrings.Text = value; }
  }
}
}
