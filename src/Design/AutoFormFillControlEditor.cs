/*
 * Supplies a drop-down property editor for picking a control ID. It gathers the IDs of web
 * controls in the owning AutoFormFill's design container whose type names contain "AdvEdit" or
 * "TextBox", shows them in a SelList dialog, and returns the chosen ID, or the unchanged value if
 * nothing is chosen.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data.Common;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;

namespace BraleTra.Design
{
	public class AutoFormFillControlEditor : UITypeEditor
	{
		/// <summary>
		/// Drop-down style is reported only when a design-time context exists; without one the base
		/// style is used.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider serviceprovider, object value)
		{
			if (context != null && serviceprovider != null)
			{
				IWindowsFormsEditorService TempIWindowService = (IWindowsFormsEditorService)serviceprovider.GetService(typeof(IWindowsFormsEditorService));
					
				if (TempIWindowService != null)
				{
					SelList TempSelList = new SelList();
					TempSelList.Text = "Control Selector";
					TempSelList.LabelCaption = "Please choose a control for the panel:";

					// The property being edited belongs to a ControlItem, whose Owner gives access
					// to the site container's components.
					ControlItem temp = (ControlItem) context.Instance;

					if (temp.Owner != null)
					{
						AutoFormFill AFF = temp.Owner;

						foreach (Object Control in AFF.Site.Container.Components)
						{
							Type baseType = typeof(WebControl);

							// Matching uses the full type name, namespace included, so "TextBox"
							// anywhere in it qualifies the control.
							if (Control.GetType().IsSubclassOf(baseType))
							{
								if (Control.GetType().ToString().IndexOf("AdvEdit") != -1 || Control.GetType().ToString().IndexOf("TextBox") != -1)
								{
									WebControl myControl = (WebControl) Control;
									TempSelList.ListItems.Add(myControl.ID);

									// Preselect the first entry so the list has a selection even
									// when the current value is not among the IDs.
									if (TempSelList.ListItems.Count == 1)
									{
										TempSelList.ControlListBox.SelectedIndex = 0;
									}
								}
							}
						}

						// See if there's already anything in the list - if so make sure it gets selected.
						int index = value != null ? TempSelList.ControlListBox.Items.IndexOf((string)value) : -1;

						// A current value found in the list overrides that first-entry default.
						if (index >= 0)
							TempSelList.ControlListBox.SelectedIndex = index;

						// And finally show the dialog!
						DialogResult result = TempIWindowService.ShowDialog(TempSelList);

						// The value changes only on OK with a selection, but OnComponentChanged is
						// raised on any OK.
						if (result == DialogResult.OK)
						{
							if (TempSelList.ControlListBox.SelectedItem != null)
							{
								value = TempSelList.ControlListBox.SelectedItem.ToString();
							}

							context.OnComponentChanged();
						}
					}
				}
			}

			// Returned unchanged when a precondition fails or the dialog is cancelled.
			return value;
		}
	}
}
