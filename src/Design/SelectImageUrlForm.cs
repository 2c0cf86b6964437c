/*
 * A modal dialog for choosing an image file. The user types a directory or picks one, its files
 * are filtered by the chosen FileType and listed by bare name, and selecting an entry puts the
 * combined path in the URL box and loads a preview. UpdateFileList rebuilds the list from the
 * directory text and the combo box selection. UpdateImagePreview then reads the list selection and
 * the preview check box, so it runs after any rebuild. FileType turns each wildcard pattern into
 * an extension substring, except the catch-all, and tests lower-cased names against it.
 */
namespace BraleTra.Design
{
   using System;
   using System.Drawing;
   using System.Collections;
   using System.ComponentModel;
   using System.Windows.Forms;
	using System.IO;

   /// <summary>
   /// Dialog for choosing an image file from a directory, with an optional
   /// preview of the selected image.
   /// </summary>
   internal class SelectImageUrlForm : Form
   {
      #region Instance variables

      private Container components = null;
      private RadioButton normalSize;
      private RadioButton stretch;
      private PictureBox previewImage;
      private Label labelFileTypes;
      private Label labelSelectFile;
      private Label labelURL;
      private Label labelDirectory;
      private Label labelPreview;
      private Button buttonOK;
      private Button buttonCancel;
      private Button buttonDirectorySelect;
      private ComboBox comboBoxFileTypes;
      private ListBox listBoxFiles;
      private TextBox textBoxURL;
      private TextBox textBoxDirectory;
      private CheckBox checkBoxPreview;
      private Label labelDisabled;

      /// <summary>
      /// Set by the first activation so the directory box is focused only once, not each time the
      /// dialog regains activation.
      /// </summary>
      private bool once = false;

      #endregion

      #region Construction

      public SelectImageUrlForm( )
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();
         // Removes the three placeholder strings that InitializeComponent adds; UpdateFileList
         // casts every item to FileType and would fail on a string.
         comboBoxFileTypes.Items.Clear();
         comboBoxFileTypes.Items.Add(new FileType("Image files", new string[] {"*.bmp", "*.gif", "*.jpg", "*.jpeg", "*.png"}));
         comboBoxFileTypes.Items.Add(new FileType("GIF files", new string[] {"*.gif"}));
         comboBoxFileTypes.Items.Add(new FileType("Bitmap files", new string[] {"*.bmp"}));
         comboBoxFileTypes.Items.Add(new FileType("JPEG files", new string[] {"*.jpg", "*.jpeg"}));
         comboBoxFileTypes.Items.Add(new FileType("PNG files", new string[] {"*.png"}));
         comboBoxFileTypes.Items.Add(new FileType("All files", new string[] {"*.*"}));
         // Index 0 is the combined image filter, so the dialog starts showing every image
         // extension.
         comboBoxFileTypes.SelectedIndex = 0;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
         this.previewImage = new System.Windows.Forms.PictureBox();
         this.comboBoxFileTypes = new System.Windows.Forms.ComboBox();
         this.listBoxFiles = new System.Windows.Forms.ListBox();
         this.labelFileTypes = new System.Windows.Forms.Label();
         this.normalSize = new System.Windows.Forms.RadioButton();
         this.stretch = new System.Windows.Forms.RadioButton();
         this.checkBoxPreview = new System.Windows.Forms.CheckBox();
         this.textBoxURL = new System.Windows.Forms.TextBox();
         this.labelURL = new System.Windows.Forms.Label();
         this.labelSelectFile = new System.Windows.Forms.Label();
         this.labelDirectory = new System.Windows.Forms.Label();
         this.textBoxDirectory = new System.Windows.Forms.TextBox();
         this.buttonOK = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.buttonDirectorySelect = new System.Windows.Forms.Button();
         this.labelPreview = new System.Windows.Forms.Label();
         this.labelDisabled = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // previewImage
         // 
         this.previewImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.previewImage.Location = new System.Drawing.Point(240, 24);
         this.previewImage.Name = "pictureBoxPreview";
         this.previewImage.Size = new System.Drawing.Size(272, 272);
         this.previewImage.TabIndex = 0;
         this.previewImage.TabStop = false;
         // 
         // comboBoxFileTypes
         // 
         this.comboBoxFileTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxFileTypes.Items.AddRange(new object[] {
                                                               "**** File types are set programmatically ****",
                                                               "See the formSelectImageUrl constructor &",
                                                               "FileType class for the relevant source code."});
         this.comboBoxFileTypes.Location = new System.Drawing.Point(8, 280);
         this.comboBoxFileTypes.Name = "comboBoxFileTypes";
         this.comboBoxFileTypes.Size = new System.Drawing.Size(224, 21);
         this.comboBoxFileTypes.TabIndex = 7;
         this.comboBoxFileTypes.SelectionChangeCommitted += new System.EventHandler(this.OnComboBoxFileTypesSelectionChangeCommitted);
         // 
         // listBoxFiles
         // 
         this.listBoxFiles.Location = new System.Drawing.Point(8, 70);
         this.listBoxFiles.Name = "listBoxFiles";
         this.listBoxFiles.Size = new System.Drawing.Size(224, 186);
         this.listBoxFiles.TabIndex = 5;
         this.listBoxFiles.SelectedValueChanged += new System.EventHandler(this.OnListBoxFilesSelectedValueChanged);
         // 
         // labelFileTypes
         // 
         this.labelFileTypes.AutoSize = true;
         this.labelFileTypes.Location = new System.Drawing.Point(8, 264);
         this.labelFileTypes.Name = "labelFileTypes";
         this.labelFileTypes.Size = new System.Drawing.Size(56, 16);
         this.labelFileTypes.TabIndex = 6;
         this.labelFileTypes.Text = "File &types:";
         // 
         // normalSize
         // 
         this.normalSize.Checked = true;
         this.normalSize.Location = new System.Drawing.Point(240, 296);
         this.normalSize.Name = "DispNormal";
         this.normalSize.Size = new System.Drawing.Size(64, 24);
         this.normalSize.TabIndex = 8;
         this.normalSize.TabStop = true;
         this.normalSize.Text = "&Normal";
         this.normalSize.CheckedChanged += new System.EventHandler(this.OnNormalSizeChecked);
         // 
         // stretch
         // 
         this.stretch.Location = new System.Drawing.Point(312, 296);
         this.stretch.Name = "DispStretch";
         this.stretch.Size = new System.Drawing.Size(72, 24);
         this.stretch.TabIndex = 9;
         this.stretch.Text = "&Stretched";
         this.stretch.CheckedChanged += new System.EventHandler(this.OnStretchChecked);
         // 
         // checkBoxPreview
         // 
         this.checkBoxPreview.Checked = true;
         this.checkBoxPreview.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.checkBoxPreview.CheckState = System.Windows.Forms.CheckState.Checked;
         this.checkBoxPreview.Location = new System.Drawing.Point(392, 296);
         this.checkBoxPreview.Name = "checkBoxPreview";
         this.checkBoxPreview.Size = new System.Drawing.Size(112, 24);
         this.checkBoxPreview.TabIndex = 10;
         this.checkBoxPreview.Text = "Enable &preview";
         this.checkBoxPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.checkBoxPreview.CheckedChanged += new System.EventHandler(this.OnPreviewChecked);
         // 
         // textBoxURL
         // 
         this.textBoxURL.Location = new System.Drawing.Point(8, 328);
         this.textBoxURL.Name = "textBoxURL";
         this.textBoxURL.Size = new System.Drawing.Size(504, 20);
         this.textBoxURL.TabIndex = 12;
         this.textBoxURL.Text = "";
         // 
         // labelURL
         // 
         this.labelURL.AutoSize = true;
         this.labelURL.Location = new System.Drawing.Point(8, 312);
         this.labelURL.Name = "labelURL";
         this.labelURL.Size = new System.Drawing.Size(30, 16);
         this.labelURL.TabIndex = 11;
         this.labelURL.Text = "&URL:";
         // 
         // labelSelectFile
         // 
         this.labelSelectFile.AutoSize = true;
         this.labelSelectFile.Location = new System.Drawing.Point(8, 54);
         this.labelSelectFile.Name = "labelSelectFile";
         this.labelSelectFile.Size = new System.Drawing.Size(129, 16);
         this.labelSelectFile.TabIndex = 4;
         this.labelSelectFile.Text = "Select &file from directory:";
         // 
         // labelDirectory
         // 
         this.labelDirectory.AutoSize = true;
         this.labelDirectory.Location = new System.Drawing.Point(8, 8);
         this.labelDirectory.Name = "labelDirectory";
         this.labelDirectory.Size = new System.Drawing.Size(53, 16);
         this.labelDirectory.TabIndex = 0;
         this.labelDirectory.Text = "&Directory:";
         // 
         // textBoxDirectory
         // 
         this.textBoxDirectory.Location = new System.Drawing.Point(8, 24);
         this.textBoxDirectory.Name = "textBoxDirectory";
         this.textBoxDirectory.Size = new System.Drawing.Size(200, 20);
         this.textBoxDirectory.TabIndex = 2;
         this.textBoxDirectory.Text = "";
         this.textBoxDirectory.WordWrap = false;
         this.textBoxDirectory.Leave += new System.EventHandler(this.OnDirectoryNameLeave);
         // 
         // buttonOK
         // 
         this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.buttonOK.Location = new System.Drawing.Point(344, 360);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Size = new System.Drawing.Size(80, 26);
         this.buttonOK.TabIndex = 13;
         this.buttonOK.Text = "OK";
         // 
         // buttonCancel
         // 
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Location = new System.Drawing.Point(432, 360);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(80, 26);
         this.buttonCancel.TabIndex = 13;
         this.buttonCancel.Text = "Cancel";
         // 
         // buttonDirectorySelect
         // 
         this.buttonDirectorySelect.Location = new System.Drawing.Point(211, 24);
         this.buttonDirectorySelect.Name = "buttonDirectorySelect";
         this.buttonDirectorySelect.Size = new System.Drawing.Size(21, 20);
         this.buttonDirectorySelect.TabIndex = 3;
         this.buttonDirectorySelect.Text = "...";
         this.buttonDirectorySelect.Click += new System.EventHandler(this.OnDirectorySelectClick);
         // 
         // labelPreview
         // 
         this.labelPreview.AutoSize = true;
         this.labelPreview.Location = new System.Drawing.Point(240, 8);
         this.labelPreview.Name = "labelPreview";
         this.labelPreview.Size = new System.Drawing.Size(48, 16);
         this.labelPreview.TabIndex = 1;
         this.labelPreview.Text = "Preview:";
         // 
         // labelDisabled
         // 
         this.labelDisabled.AutoSize = true;
         this.labelDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.labelDisabled.Location = new System.Drawing.Point(336, 152);
         this.labelDisabled.Name = "labelDisabled";
         this.labelDisabled.Size = new System.Drawing.Size(62, 16);
         this.labelDisabled.TabIndex = 14;
         this.labelDisabled.Text = "DISABLED";
         this.labelDisabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.labelDisabled.Visible = false;
         // 
         // SelectImageUrlForm
         // 
         this.AcceptButton = this.buttonOK;
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.CancelButton = this.buttonCancel;
         this.ClientSize = new System.Drawing.Size(520, 390);
         this.Controls.Add(this.labelDisabled);
         this.Controls.Add(this.labelPreview);
         this.Controls.Add(this.textBoxDirectory);
         this.Controls.Add(this.textBoxURL);
         this.Controls.Add(this.labelDirectory);
         this.Controls.Add(this.labelSelectFile);
         this.Controls.Add(this.labelURL);
         this.Controls.Add(this.labelFileTypes);
         this.Controls.Add(this.buttonDirectorySelect);
         this.Controls.Add(this.buttonCancel);
         this.Controls.Add(this.buttonOK);
         this.Controls.Add(this.checkBoxPreview);
         this.Controls.Add(this.stretch);
         this.Controls.Add(this.normalSize);
         this.Controls.Add(this.listBoxFiles);
         this.Controls.Add(this.comboBoxFileTypes);
         this.Controls.Add(this.previewImage);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name = "SelectImageUrlForm";
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Select image URL";
         this.Load += new System.EventHandler(this.OnLoad);
         this.Activated += new System.EventHandler(this.OnFormActivated);
         this.ResumeLayout(false);
      }
      #endregion
      #endregion

      #region Main entry point.

      [STAThread]
      static void Main()
      {
      }

      #endregion

      #region Form methods

      public string Value
      {
         get { return textBoxURL.Text; }
         set
         {
            textBoxURL.Text = value;
            // The preview follows the list selection, not this text, so a preset path shows an
            // image only once a list entry is selected.
            UpdateImagePreview();
         }
      }

      public string DefaultDir
      {
         get { return textBoxDirectory.Text; }
         set
         {
            textBoxDirectory.Text = value;
            // Resets the filter before refilling so a new directory always opens on the combined
            // image filter.
            comboBoxFileTypes.SelectedIndex = 0;
            UpdateFileList();
         }
      }

      private void UpdateImagePreview()
      {
         // The label overlays the empty picture box; either a disabled preview or no selection
         // clears the image.
         labelDisabled.Visible = !checkBoxPreview.Checked;

         if(labelDisabled.Visible || listBoxFiles.SelectedIndex < 0)
         {
            previewImage.Image = null;
            return;
         }

         // The list holds bare names, so the directory text is joined back on; for example "pics"
         // and "a.png" give "pics\a.png".
         string fileName = listBoxFiles.Items[listBoxFiles.SelectedIndex].ToString();
         fileName = Path.Combine(textBoxDirectory.Text, fileName);

         try {
            // On a load failure the catch shows a message and leaves the previous image in the
            // box.
            previewImage.Image = new Bitmap(fileName);
         }
         catch(Exception)
         {
            MessageBox.Show("Invalid image file selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      }

      public void UpdateFileList( )
      {
         // Cleared first so a blank or missing directory leaves an empty list rather than stale
         // names.
         listBoxFiles.Items.Clear();

         if(textBoxDirectory.Text.Trim().Length == 0)
            return;

         if(!Directory.Exists(textBoxDirectory.Text))
            return;

         if(comboBoxFileTypes.SelectedIndex == -1)
            comboBoxFileTypes.SelectedIndex = 0;

         FileType ft = (FileType)comboBoxFileTypes.Items[comboBoxFileTypes.SelectedIndex];

         // Every file is fetched and filtered here; the lower-cased name is tested but the
         // original is listed, so "Photo.JPG" gives "photo.jpg", which contains ".jpg", and is
         // shown as "Photo.JPG".
         foreach (string name in Directory.GetFiles(textBoxDirectory.Text, "*.*"))
         {
            string aname = Path.GetFileName(name);
            string lname = aname.ToLower();

            if(ft.Matches(lname))
               listBoxFiles.Items.Add(aname);
         }
      }

      #endregion

      #region Event code

      private void OnListBoxFilesSelectedValueChanged(object sender, EventArgs e)
      {
         UpdateImagePreview();
         // A selection index of -1, as after the list is cleared, empties the URL box.
         if(listBoxFiles.SelectedIndex >= 0)
         {
            string s = Path.Combine(textBoxDirectory.Text,
               listBoxFiles.Items[listBoxFiles.SelectedIndex].ToString());
            textBoxURL.Text = s;
         }
         else
            textBoxURL.Text = string.Empty;
      }

      private void OnComboBoxFileTypesSelectionChangeCommitted(object sender, EventArgs e)
      {
         UpdateFileList();
         // The rebuild leaves no selection, so this clears the preview.
         UpdateImagePreview();
      }

      private void OnNormalSizeChecked(object sender, EventArgs e)
      {
         previewImage.SizeMode = PictureBoxSizeMode.Normal;
         UpdateImagePreview();
      }

      private void OnPreviewChecked(object sender, EventArgs e)
      {
         UpdateImagePreview();
      }

      private void OnStretchChecked(object sender, EventArgs e)
      {
         previewImage.SizeMode = PictureBoxSizeMode.StretchImage;
         UpdateImagePreview();
      }

      private void OnDirectoryNameLeave(object sender, EventArgs e)
      {
         UpdateFileList();
         UpdateImagePreview();
         // SendWait delivers a Home keystroke to whichever control now has focus.
         SendKeys.SendWait(@"{HOME}");
      }

      private void OnDirectorySelectClick(object sender, EventArgs e)
      {
         DirectorySelect d = new DirectorySelect();
         if(d.ShowDialog() == DialogResult.OK)
         {
            // Cancelling the folder dialog clears the directory, and the rebuild below then leaves
            // the list empty.
            textBoxDirectory.Text = d.ReturnPath;
         } else
            textBoxDirectory.Text = string.Empty;
         UpdateFileList();
      }

      private void OnFormActivated(object sender, EventArgs e)
      {
         if(!once)
         {
            textBoxDirectory.Focus();
            // Sent once the directory box has focus, so the caret starts at the beginning of a
            // long preset path.
            SendKeys.SendWait(@"{HOME}");
            once = true;
         }
      }

      private void OnLoad(object sender, EventArgs e)
      {

      }

      #endregion
   }

   /// <summary>
   /// A very simple helper class that allows you to feed it file pattern
   /// matches and then test against any previously set patterns to see if
   /// a filename matches.
   /// </summary>
   internal class FileType
   {
      #region Instance variables

      private string _strDesc;
      private ArrayList _alMatches;
      private string _strDisplay;

      #endregion

      #region Constructors

      public FileType(string description, string[] fileTypeExtensions)
      {
         _strDesc = description;

         _alMatches = new ArrayList();
         // Every pattern except "*.*" loses its leading asterisks, so "*.jpg" is stored as ".jpg"
         // and later matched as a substring.
         foreach(string ext in fileTypeExtensions)
            if(ext.Equals("*.*"))
               _alMatches.Add(ext);
            else
               _alMatches.Add(ext.TrimStart('*'));

         // For example "JPEG files (*.jpg;*.jpeg)"; ToString returns it, and that is the text the
         // combo box shows.
         _strDisplay = string.Format("{0} ({1})", _strDesc, string.Join(";", fileTypeExtensions));
      }

      #endregion

      #region Properties

      public string Description { get { return _strDesc; } }

      /// <summary>
      /// A name matches if the list holds "*.*" or contains a stored pattern anywhere. The test is
      /// case-sensitive, which is why UpdateFileList passes lower-cased names. With no patterns it
      /// returns false.
      /// </summary>
      public bool Matches(string fileName)
      {
         foreach(string s in _alMatches)
            if(s.Equals("*.*") || fileName.IndexOf(s) >= 0)
               return true;

         return false;
      }

      #endregion

      #region Method overrides

      public override string ToString()
      {
         return _strDisplay;
      }

      #endregion
   }
}
