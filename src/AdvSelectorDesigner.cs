/*
 * Gives the AdvSelector control three design-time verbs that apply preset styling and then tell
 * the design host what changed. Each verb handler casts the designed component to AdvSelector and
 * changes it, through a preset dialog, PresetFont or PresetColor. It then sets IsDirty, refreshes
 * the design-time HTML and raises a ComponentChanging/ComponentChanged pair for each property it
 * announces, so the host records and persists the new values. The verb array is built once in the
 * constructor and reused by every read of Verbs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;


namespace BraleTra 
{	
	public class AdvSelectorDesigner: System.Web.UI.Design.ControlDesigner
	{
		/// <summary>
		/// Verb array reused by all reads of Verbs; each verb is bound to a handler on this
		/// designer instance, so the handlers act on the component this designer is attached to.
		/// </summary>
		DesignerVerb[] dv;

    public AdvSelectorDesigner()
		{
      // The array length has to equal the number of verbs assigned below: a fourth assignment
      // would throw IndexOutOfRangeException, and an unassigned slot would leave a null entry in
      // the array handed to Verbs.
      dv = new DesignerVerb[3];
      dv[0] = new DesignerVerb("Presets ...", new System.EventHandler(this.OnPreset));
      dv[1] = new DesignerVerb("Preset Font ...", new System.EventHandler(this.OnPresetFont));
      dv[2] = new DesignerVerb("Preset Color ...", new System.EventHandler(this.OnPresetColor));
      // Asks the host to generate a code-behind field for the control, so page code can refer to
      // it.
      ShouldCodeSerialize = true;
		}

		/// <summary>
		/// A new DesignerVerbCollection is built from the same array on every read, so the host
		/// sees the three verbs in array order.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				// return the verbs
				return new DesignerVerbCollection(dv);
			}
		}

		/// <summary>
		/// Applies a colour preset picked in a modal dialog; nothing is changed or announced unless
		/// the dialog closes with OK.
		/// </summary>
		protected void OnPreset(object sender, System.EventArgs e)
		{
			AdvToolButtonPreset fmPreset = new AdvToolButtonPreset();
			System.Windows.Forms.DialogResult dr;

			// The cast throws InvalidCastException if this designer is attached to anything other
			// than an AdvSelector.
			AdvSelector hl = (AdvSelector)Component;
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(Component); 

         
			dr = fmPreset.ShowDialog();

			if (dr == System.Windows.Forms.DialogResult.OK)
			{
				
				// The property notifications that follow have to cover every property this
				// assignment can change; otherwise the host is not told to persist that value.
				hl.ColorPreset = fmPreset.CheckListItem;
				// IsDirty makes the designer persist the control's state, and UpdateDesignTimeHtml
				// redraws it on the design surface.
				this.IsDirty = true;
				UpdateDesignTimeHtml();

				PropertyDescriptorCollection props = TypeDescriptor.GetProperties(hl);
				// Find is called with ignoreCase true and returns null when no property has that
				// name.
				PropertyDescriptor prop = props.Find("BackColor", true); 

				// Each property is announced with a Changing then Changed pair; old and new values
				// are passed as null because the control was already changed before these calls.
				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("BackColorTo", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("BackColorGradientDirection", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("BorderColor", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("ForeColor", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DownColor", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DownColorTo", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DownColorGradientDirection", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DownBorderColor", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("HotColor", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("HotColorTo", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("HotColorGradientDirection", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("HotBorderColor", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				// The DropDown colours are sub-properties: they are announced through DropDown, the
				// property the host persists them with.
				prop = props.Find("DropDown", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DropDown", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DropDown", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DropDown", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DropDown", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 

				prop = props.Find("DropDown", true); 

				RaiseComponentChanging(prop); 
				RaiseComponentChanged(prop, null, null); 
			}
		}

		/// <summary>
		/// Applies the control's font preset directly, with no dialog, then announces Items, the
		/// three ShowSelected properties and DropDown as changed.
		/// </summary>
		protected void OnPresetFont(object sender, System.EventArgs e)
		{
			AdvSelector hl = (AdvSelector)Component;

			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(Component); 

			hl.PresetFont();
			this.IsDirty = true;
			UpdateDesignTimeHtml();

			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(hl);
			PropertyDescriptor prop = props.Find("Items", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("ShowSelectedColor", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("ShowSelectedItem", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("ShowSelectedText", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

		}

		/// <summary>
		/// Runs the same sequence as OnPresetFont but calls the control's colour preset, and
		/// announces the same list of properties.
		/// </summary>
		protected void OnPresetColor(object sender, System.EventArgs e)
		{
			AdvSelector hl = (AdvSelector)Component;

			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(Component); 

			hl.PresetColor();
			this.IsDirty = true;
			UpdateDesignTimeHtml();

			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(hl);
			PropertyDescriptor prop = props.Find("Items", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("ShowSelectedColor", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("ShowSelectedItem", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("ShowSelectedText", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 

			prop = props.Find("DropDown", true); 

			RaiseComponentChanging(prop); 
			RaiseComponentChanged(prop, null, null); 
		}
	}
}
