/*
 * Design-time property editors that let a developer pick another control's ID from a modal list
 * instead of typing it. Each editor collects matching components from the designer container and
 * fills a SelList dialog. It preselects the current value, or else the first entry, and shows the
 * dialog through the Windows Forms editor service. On OK it returns the chosen text and raises a
 * component-changed notification. The first four editors match exact runtime type names and list
 * ClientID; the last lists the ID of every web control in the owner's container except
 * CalculatingLabel instances.
 */
using BraleTra.Design;
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Web.UI.WebControls;

namespace BraleTra
{
	public class ListButtonLinkEditor: System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Modal is offered only when a design context exists; without one the base class decides
		/// the style.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if( context != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider serviceprovider, 
			object value)
		{    
			// Without a context or service provider there is no designer to show the dialog, so
			// the incoming value is returned unchanged.
			if (context != null && serviceprovider!= null)
			{
				// GetService returns null when the provider has no editor service, and casting
				// null is allowed, so the next check catches that case.
				IWindowsFormsEditorService srv = (IWindowsFormsEditorService)
					serviceprovider.GetService(typeof(IWindowsFormsEditorService));

				if (srv != null)  
				{
					SelList list = new SelList();

					list.LabelCaption = "Select client button";

					// Type names are compared as exact strings, so subclasses of ClientButton or
					// Button are not listed.
					foreach (object c in context.Container.Components)
					{
						if (c.GetType().ToString() == "BraleTra.ClientButton")
						{
							ClientButton button = (ClientButton) c;
							list.ListItems.Add(button.ClientID);

							// Selecting index 0 after the first add gives the dialog a default
							// choice when the current value is not found below.
							if (list.ListItems.Count == 1)
							{
								list.ControlListBox.SelectedIndex = 0;
							}
						}

						if (c.GetType().ToString() == "System.Web.UI.WebControls.Button")
						{
							System.Web.UI.WebControls.Button button = (System.Web.UI.WebControls.Button) c;
							list.ListItems.Add(button.ClientID);

							if (list.ListItems.Count == 1)
							{
								list.ControlListBox.SelectedIndex = 0;
							}
						}
					}

					// A null value, or one not found in ControlListBox, gives -1 and leaves the
					// default selection; if the box holds "Button1" and "Button2", a value of
					// "Button2" selects index 1.
					int i = value == null ? -1 : list.ControlListBox.Items.IndexOf((string)value);
					
					if (i >= 0)
						list.ControlListBox.SelectedIndex = i;

					// If the user cancels, value is returned as passed in and no change
					// notification is raised.
					DialogResult result = srv.ShowDialog(list);

					if(result == DialogResult.OK)
					{
						// On OK with nothing selected, for example an empty list, the old value is
						// kept but OnComponentChanged still fires.
						if (list.ControlListBox.SelectedItem != null)
							value = list.ControlListBox.SelectedItem.ToString();
						
						context.OnComponentChanged();
					}
				}
			}

			return value;
		} 
	}

	/// <summary>
	/// Same flow as ListButtonLinkEditor, but only components whose type is exactly ListBox are
	/// offered.
	/// </summary>
	public class ListLinkEditor: System.Drawing.Design.UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if( context != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider serviceprovider, 
			object value)
		{    
			if (context != null && serviceprovider!= null)
			{
				IWindowsFormsEditorService srv = (IWindowsFormsEditorService)
					serviceprovider.GetService(typeof(IWindowsFormsEditorService));

				if (srv != null)  
				{
					SelList list = new SelList();

					list.LabelCaption = "Select listbox";

					foreach (object c in context.Container.Components)
					{
						if (c.GetType().ToString() == "System.Web.UI.WebControls.ListBox")
						{
							System.Web.UI.WebControls.ListBox lb = (System.Web.UI.WebControls.ListBox) c;
							list.ListItems.Add(lb.ClientID);

							if (list.ListItems.Count == 1)
							{
								list.ControlListBox.SelectedIndex = 0;
							}
						}
					}

					int i = value == null ? -1 : list.ControlListBox.Items.IndexOf((string)value);
					
					if (i >= 0)
						list.ControlListBox.SelectedIndex = i;

					DialogResult result = srv.ShowDialog(list);

					if(result == DialogResult.OK)
					{
						if (list.ControlListBox.SelectedItem != null)
							value = list.ControlListBox.SelectedItem.ToString();
						
						context.OnComponentChanged();
					}
				}
			}

			return value;
		} 
	}

	/// <summary>
	/// Same flow as the editors above, limited to exact TextBox components.
	/// </summary>
	public class ListEditLinkEditor: System.Drawing.Design.UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if( context != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider serviceprovider, 
			object value)
		{    
			if (context != null && serviceprovider!= null)
			{
				IWindowsFormsEditorService srv = (IWindowsFormsEditorService)
					serviceprovider.GetService(typeof(IWindowsFormsEditorService));

				if (srv != null)  
				{
					SelList list = new SelList();

					list.LabelCaption = "Select edit";


					foreach (object c in context.Container.Components)
					{
						if (c.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
						{
							System.Web.UI.WebControls.TextBox textBox = (System.Web.UI.WebControls.TextBox) c;
							list.ListItems.Add(textBox.ClientID);

							if (list.ListItems.Count == 1)
							{
								list.ControlListBox.SelectedIndex = 0;
							}
						}
					}

					int i = value == null ? -1 : list.ControlListBox.Items.IndexOf((string)value);
					
					if (i >= 0)
						list.ControlListBox.SelectedIndex = i;

					DialogResult result = srv.ShowDialog(list);

					if(result == DialogResult.OK)
					{
						if (list.ControlListBox.SelectedItem != null)
							value = list.ControlListBox.SelectedItem.ToString();
						
						context.OnComponentChanged();
					}
				}
			}

			return value;
		} 
	}

	/// <summary>
	/// Same flow again, limited to exact DropDownList components.
	/// </summary>
	public class ListComboLinkEditor: System.Drawing.Design.UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if( context != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider serviceprovider, 
			object value)
		{    
			if (context != null && serviceprovider!= null)
			{
				IWindowsFormsEditorService srv = (IWindowsFormsEditorService)
					serviceprovider.GetService(typeof(IWindowsFormsEditorService));

				if (srv != null)  
				{
					SelList list = new SelList();

					list.LabelCaption = "Select dropdownlist";


					foreach (object c in context.Container.Components)
					{
						if (c.GetType().ToString() == "System.Web.UI.WebControls.DropDownList")
						{
							DropDownList dropDownList = (DropDownList) c;
							list.ListItems.Add(dropDownList.ClientID);

							if (list.ListItems.Count == 1)
							{
								list.ControlListBox.SelectedIndex = 0;
							}
						}
					}

					int i = value == null ? -1 : list.ControlListBox.Items.IndexOf((string)value);
					
					if (i >= 0)
						list.ControlListBox.SelectedIndex = i;

					DialogResult result = srv.ShowDialog(list);

					if(result == DialogResult.OK)
					{
						if (list.ControlListBox.SelectedItem != null)
							value = list.ControlListBox.SelectedItem.ToString();
						
						context.OnComponentChanged();
					}
				}
			}

			return value;
		} 
	}

	/// <summary>
	/// Picks the ID of the control whose value a FormulaPart of a CalculatingLabel reads.
	/// </summary>
	public class CalculatingLabelEditor: System.Drawing.Design.UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if( context != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider serviceprovider, object value)
		{
			if (context != null && serviceprovider != null)
			{
				IWindowsFormsEditorService srv = (IWindowsFormsEditorService)serviceprovider.GetService(typeof(IWindowsFormsEditorService));

				if (srv != null)
				{
					SelList list = new SelList();
					list.LabelCaption = "Select control";

					// The context instance must be a FormulaPart whose Owner is sited; otherwise
					// the cast or the Site access throws. Components come from the Owner's
					// container rather than from the context's container.
					foreach (object c in ((FormulaPart)context.Instance).Owner.Site.Container.Components)
						if (c is System.Web.UI.Control && !(c is CalculatingLabel))
							list.ListItems.Add(((System.Web.UI.Control)c).ID);

					int i = value == null ? -1 : list.ControlListBox.Items.IndexOf((string)value);
					// Falls back to the first entry, or to -1 when the list is empty; a value
					// absent from three entries selects index 0.
					list.ControlListBox.SelectedIndex = i >= 0 ? i : (list.ListItems.Count > 0 ? 0 : -1);

					// Unlike the other editors, OnComponentChanged is raised only when OK is
					// pressed with an item selected.
					if (srv.ShowDialog(list) == DialogResult.OK && list.ControlListBox.SelectedItem != null)
					{
						value = list.ControlListBox.SelectedItem.ToString();
						context.OnComponentChanged();
					}
				}
			}
			return value;
		}
	}
}
