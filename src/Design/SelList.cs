/*
 * A fixed-size dialog, centered on its parent, with a caption label above a list box and OK and
 * Cancel buttons. Each button carries a DialogResult, so clicking either one closes a modally
 * shown form with that result. Callers set LabelCaption and fill ListItems before showing it, and
 * can read the list box through ControlListBox after it closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BraleTra.Design
{
	public class SelList : Form
	{
		private System.Windows.Forms.Button Button1;
		private System.Windows.Forms.ListBox ListBox1;
		private System.Windows.Forms.Label Label1;
		private System.Windows.Forms.Button Button2;

		private System.ComponentModel.Container components = null;

		public SelList() {
			//Initialize the components of this dlg
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.Button1 = new System.Windows.Forms.Button();
			this.ListBox1 = new System.Windows.Forms.ListBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Button1
			// 
			this.Button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Button1.Location = new System.Drawing.Point(96, 192);
			this.Button1.Name = "button1";
			this.Button1.Size = new System.Drawing.Size(80, 24);
			this.Button1.TabIndex = 0;
			this.Button1.Text = "OK";
			// 
			// ListBox1
			// 
			this.ListBox1.Location = new System.Drawing.Point(16, 32);
			this.ListBox1.Name = "listBox1";
			this.ListBox1.Size = new System.Drawing.Size(248, 147);
			this.ListBox1.TabIndex = 1;
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(16, 16);
			this.Label1.Name = "label1";
			this.Label1.Size = new System.Drawing.Size(256, 16);
			this.Label1.TabIndex = 2;
			this.Label1.Text = "label1";
			// 
			// Button2
			// 
			this.Button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Button2.Location = new System.Drawing.Point(184, 192);
			this.Button2.Name = "button2";
			this.Button2.Size = new System.Drawing.Size(80, 24);
			this.Button2.TabIndex = 3;
			this.Button2.Text = "Cancel";
			// 
			// SelList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 224);
			this.Controls.Add(this.Button2);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.ListBox1);
			this.Controls.Add(this.Button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelList";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SelList";
			this.Load += new System.EventHandler(this.SelList_Load);
			this.ResumeLayout(false);

		}
		#endregion
		private void SelList_Load(object sender, EventArgs e) 
		{
		}

		public string LabelCaption 
		{
			get 
			{
				return this.Label1.Text;
			}
			set 
			{
				this.Label1.Text = value;
			}
		}

		public ListBox.ObjectCollection ListItems 
		{
			get 
			{
				return ListBox1.Items;
			}
		}

		public ListBox ControlListBox 
		{
			get 
			{
				return ListBox1;
			}
		}
		
	}
}
