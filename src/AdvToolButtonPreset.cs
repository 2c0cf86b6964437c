/*
 * Modal preset picker: a checked list of eight preset names with OK and Cancel buttons whose
 * DialogResult values close the form and report the choice to the caller of ShowDialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraleTra
{
	/// <summary>
	/// Summary description for AdvToolButtonPreset.
	/// </summary>
	public class AdvToolButtonPreset : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		
		private System.ComponentModel.Container components = null;

		public AdvToolButtonPreset()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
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
		private void InitializeComponent()
		{
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.CheckOnClick = true;
			this.checkedListBox1.Items.AddRange(new object[] {
                                                           "Standard",
                                                           "Office 2003 Look",
                                                           "XP Look",
                                                           "Hotmail Look",
                                                           "Terminal Green",
                                                           "Endless Summer",
                                                           "Deep Space",
                                                           "Arctic"});
			this.checkedListBox1.Location = new System.Drawing.Point(8, 16);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(160, 139);
			this.checkedListBox1.TabIndex = 1;
			this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(48, 168);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(56, 24);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(112, 168);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(56, 24);
			this.button2.TabIndex = 3;
			this.button2.Text = "Cancel";
			// 
			// AdvToolButtonPreset
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(176, 199);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.checkedListBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AdvToolButtonPreset";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "AdvToolButton preset";
			this.Load += new System.EventHandler(this.AdvToolButtonPreset_Load);
			this.ResumeLayout(false);

		}

		private void AdvToolButtonPreset_Load(object sender, System.EventArgs e)
		{
		
		}

		private void checkedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		
		}
    /// <summary>
    /// Position of the selected row, matching the order in which the names are added in
    /// InitializeComponent; the check marks are not read, and the value is -1 when nothing is
    /// selected.
    /// </summary>
    public int CheckListItem
    {
      get
      {
        return this.checkedListBox1.SelectedIndex;
      }
    }
	}
}
