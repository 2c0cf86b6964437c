/*
 * Design-time designer for AdvToolButton that adds one "Presets ..." verb to the designer's menu.
 * Choosing the verb opens the AdvToolButtonPreset dialog modally. On OK, the selected list index
 * becomes the control's ColorPreset, the designer is marked dirty and its design-time HTML is
 * redrawn. It then raises a changing and a changed notification for each of thirteen color and
 * gradient properties, so the design host learns that those values may have moved with the preset.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace BraleTra
{
	/// <summary>
	/// Summary description for AdvToolButtonDesigner.
	/// </summary>
	public class AdvToolButtonDesigner : ControlDesigner
	{
    /// <summary>
    /// Built once in the constructor; Verbs wraps this same array in a new collection on every
    /// call.
    /// </summary>
    private DesignerVerb[] m_VerbCollection;
    public AdvToolButtonDesigner()
		{
      m_VerbCollection = new DesignerVerb[1];

      m_VerbCollection[0] = new DesignerVerb("Presets ...", new EventHandler(OnPreset));
      
      ShouldCodeSerialize = true;
		}

		public override DesignerVerbCollection Verbs
    {
      get
      {
        return new DesignerVerbCollection(m_VerbCollection);
      }
    }

    /// <summary>
    /// Verb handler. ShowDialog blocks until the dialog closes, and Cancel or closing the window
    /// leaves the control untouched.
    /// </summary>
    protected void OnPreset(object sender, EventArgs e)
    {
      AdvToolButtonPreset atbp = new AdvToolButtonPreset();

      
      DialogResult dr = atbp.ShowDialog();
      AdvToolButton ctrl = (AdvToolButton)this.Component;

			PropertyDescriptorCollection components = TypeDescriptor.GetProperties(Component);

      if (dr == DialogResult.OK)
      {
        // This is the list's SelectedIndex, so 0 for the first preset; -1 reaches ColorPreset if
        // the user pressed OK without selecting a row.
        ctrl.ColorPreset = atbp.CheckListItem;
        this.IsDirty=true;
        this.UpdateDesignTimeHtml();

        
        MemberDescriptor mp;

        PropertyDescriptorCollection colComp = TypeDescriptor.GetProperties(ctrl);

        // Find ignores case because its second argument is true. Each pair passes null old and new
        // values, signalling only that the property changed, not to what.
        mp = colComp.Find("BackColor", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("BackColorTo", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("BackColorGradientDirection", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("BorderColor", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("ForeColor", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("DownColor", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("DownColorTo", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("DownColorGradientDirection", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("DownBorderColor", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("HotColor", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("HotColorTo", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("HotColorGradientDirection", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

        mp = colComp.Find("HotBorderColor", true);
        RaiseComponentChanging(mp);
        RaiseComponentChanged(mp, null, null);

      }
    }

	}
}
