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
  /// <summary>
  /// Modal editor for a ListItemCollection property. Items are edited in StringEditorForm and then
  /// copied back into the same collection.
  /// </summary>
  public class ListItemEditor : System.Drawing.Design.UITypeEditor
  {
    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider serviceprovider, object value)
    {
      if(context != null && serviceprovider != null)
      {
        //get the editor service 
        IWindowsFormsEditorService edsvc = 
          (IWindowsFormsEditorService) serviceprovider.GetService(typeof(IWindowsFormsEditorService));
        
        if (edsvc != null)
        {
          //Declare your editor,in this case the string editor form. 
          StringEditorForm editor = new StringEditorForm();

          //Get the value of the property, assuming the ListItemCollection in this case
          System.Web.UI.WebControls.ListItemCollection listItems = (System.Web.UI.WebControls.ListItemCollection) value;

          //Pass the list to the editor
          editor.AsListItemCollection = listItems;

          //Display the form modally. 
          DialogResult ret = edsvc.ShowDialog(editor);

          if (ret == DialogResult.OK)
          {
            // OnComponentChanging is raised before the collection is altered so the designer can
            // record the old state for undo and serialization.
            context.OnComponentChanging();

            //Updates the list from a copy, since the unedited form hands back this same collection
            System.Collections.ArrayList tempListItems = new System.Collections.ArrayList(editor.AsListItemCollection);
           
            // The original collection is refilled in place rather than replaced, so the returned
            // value is the same object the control already holds.
            listItems.Clear();

            foreach (ListItem li in tempListItems)
            {
              listItems.Add(li);
            }
            
            context.OnComponentChanged();
          }
        }
      }
      // On cancel, or when no editor service is available, the value comes back unchanged.
      return value;
    }

    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      if (context != null)
        return UITypeEditorEditStyle.Modal; 

      return base.GetEditStyle (context);
    }
  }
}
