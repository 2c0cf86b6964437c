/*
 * Lets a designer pick a web control's ID for a SideNavPanel property from a modal list. EditValue
 * takes the panel being edited and walks every component in its owner SideNavBar's design
 * container. It lists the IDs of WebControl subclasses whose type name lacks "SideNavBar", then
 * preselects the current value if present, otherwise the first entry. On OK it returns the chosen
 * ID and raises OnComponentChanged. GetEditStyle reports Modal whenever a context exists.
 */
using System;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;  
using System.Windows.Forms.Design;


namespace BraleTra.Design
{
	public class ControlEditor : System.Drawing.Design.UITypeEditor
	{
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null)
				return UITypeEditorEditStyle.Modal; 

			return base.GetEditStyle (context);
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider serviceprovider, object value)
		{
			if(context != null && serviceprovider != null)
			{
				//get the editor service 
				IWindowsFormsEditorService edsvc = (IWindowsFormsEditorService) serviceprovider.GetService(typeof(IWindowsFormsEditorService));
				if (edsvc != null)
				{
					SelList lList = new SelList();
					lList.Text = "Control Selector";
					lList.LabelCaption = "Please choose a control for the panel:";

					// Throws InvalidCastException if the edited instance is not a SideNavPanel.
					SideNavPanel sp = ((SideNavPanel)(context.Instance));

					//Make sure the owner is set
          if (sp.Owner != null)
          {
            SideNavBar snb = sp.Owner;

            foreach (object obj in snb.Site.Container.Components)
            {
              Type wc = typeof(WebControl); ;

              // IsSubclassOf is false for WebControl itself, so only derived types are listed; the
              // name check keeps nav bars out of their own list.
              if (obj.GetType().IsSubclassOf(wc) && obj.GetType().ToString().IndexOf("SideNavBar") == -1)
              {
                WebControl webctrl = (WebControl)(obj);
                lList.ListItems.Add(webctrl.ID);

                //If this is the first element in the list, set it to be selected
                if (lList.ListItems.Count == 1)
                  lList.ControlListBox.SelectedIndex = 0;
              }
            }

            //Pre select the item, failing that select the first element 
            int n = lList.ControlListBox.Items.IndexOf(((string)value));

            // A value not in the list gives -1, which keeps the first-item selection made in the
            // loop.
            if (n >= 0)
              lList.ControlListBox.SelectedIndex = n;

            //Show the model edit dialog 
            DialogResult ret = edsvc.ShowDialog(lList);

            if (ret == DialogResult.OK)
            {
              // With nothing selected, the old value is kept, but the change is still signalled.
              if (lList.ControlListBox.SelectedItem != null)
                value = lList.ControlListBox.SelectedItem.ToString();

              context.OnComponentChanged();
            }
          }
				}
			}

			// Cancel, a missing service or an unset Owner all return the value unchanged.
			return value;
		}
	}
}
