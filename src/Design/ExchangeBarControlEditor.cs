/*
 * A design-time editor that shows a modal list of web controls from the owning bar's design
 * container and returns the chosen control's ID as a string.
 */
using System;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI;

namespace BraleTra.Design
{
    public class ExchangeBarControlEditor : UITypeEditor
    {
        /// <summary>
        /// The modal dialog style is offered only when a context is supplied.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle (context);
        }

        /// <summary>
        /// Returns the incoming value unchanged unless there is a context, an editor service and a
        /// panel with an Owner.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider serviceprovider, object value)
        {
            if (context != null && serviceprovider != null)
            {
                IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)serviceprovider.GetService(typeof(IWindowsFormsEditorService));
                if (wfes != null)
                {
                    SelList sl = new SelList();
                    sl.Text = "Control Selector";
                    sl.LabelCaption = "Please choose a control for the panel:";
                    // The edited instance is cast to ExchangePanel, so the editor applies only to
                    // properties of that type.
                    ExchangePanel ep = (ExchangePanel)context.Instance;
                    if (ep.Owner != null)
                    {
                        ExchangeBar eb = ep.Owner;
                        // Lists every component that derives from WebControl and whose type name
                        // does not contain "ExchangeBar", so the bar and its own parts are left
                        // out. The first entry is preselected.
                        foreach (object o in ((Control)eb).Site.Container.Components)
                        {
                            Type webControlType = typeof(System.Web.UI.WebControls.WebControl);
                            if (o.GetType().IsSubclassOf(webControlType) && o.GetType().ToString().IndexOf("ExchangeBar") == -1)
                            {
                                WebControl wc = (WebControl)o;
                                sl.ListItems.Add(wc.ID);
                                if (sl.ListItems.Count == 1)
                                    sl.ControlListBox.SelectedIndex = 0;
                            }
                        }
                        // If the current value is in the list, that entry is selected; otherwise
                        // the first entry stays selected.
                        int index = value != null ? sl.ControlListBox.Items.IndexOf((string)value) : -1;
                        if (index >= 0)
                        {
                            sl.ControlListBox.SelectedIndex = index;
                        }
                        System.Windows.Forms.DialogResult dr = wfes.ShowDialog(sl);
                        // On OK the value becomes the selected ID, and OnComponentChanged is
                        // called even when nothing is selected. Any other result returns the
                        // original value.
                        if (dr == System.Windows.Forms.DialogResult.OK)
                        {
                            if (sl.ControlListBox.SelectedItem != null)
                            {
                                value = sl.ControlListBox.SelectedItem.ToString();
                            }
                            context.OnComponentChanged();
                        }
                    }
                }
            }

            return value;
        }
    }
}
