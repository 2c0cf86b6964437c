/*
 * Two design-time property editors open StringEditorForm as a modal dialog through the host's
 * IWindowsFormsEditorService: one edits a single string, the other a StringCollection. Each copies
 * the current value into the form and shows the dialog. On OK, it takes the form's value back
 * between OnComponentChanging and OnComponentChanged, so the designer registers the edit. With no
 * context, provider or editor service, or on any result other than OK, the value passed in is
 * returned unchanged.
 */
namespace BraleTra.Design
{
	using System;
	using System.ComponentModel;
	using System.Web.UI.Design;
	using System.Windows.Forms.Design;

	public class StringEditor : System.Drawing.Design.UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider serviceprovider, object value)
		{
			if ((context!=null) && (serviceprovider!=null))
			{
				IWindowsFormsEditorService service = (IWindowsFormsEditorService)serviceprovider.GetService(typeof(IWindowsFormsEditorService));

				if (service != null)
				{
					StringEditorForm editorform = new StringEditorForm();

					// A null value stays null, while a value that is not a string makes this cast
					// throw.
					string s = (string)(value);                 
					editorform.Value = s;
					
					// If several ScriptEventParam attributes are present, the last one's
					// ScriptParameters becomes the caption.
					foreach( Attribute attr in context.PropertyDescriptor.Attributes )
						if( attr is ScriptEventParam ){
							editorform.Caption = ( attr as ScriptEventParam ).ScriptParameters;
						}
					
					System.Windows.Forms.DialogResult result = service.ShowDialog(editorform);  // Shows the form.				

					if (result == System.Windows.Forms.DialogResult.OK)
					{
						context.OnComponentChanging();          
						value = editorform.Value;
						context.OnComponentChanged();
					}			
				}
			}
			return value;
            
		}

		/// <summary>
		/// Modal makes the property grid show a button that calls EditValue; without a context the
		/// base style is used.
		/// </summary>
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context!=null)
			{
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle (context);
		}
	}

	public class StringListEditor : System.Drawing.Design.UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider serviceprovider, object value)
		{
			if ((context!=null) && (serviceprovider!=null))
			{
				IWindowsFormsEditorService service = (IWindowsFormsEditorService)serviceprovider.GetService(typeof(IWindowsFormsEditorService));
                
				if (service != null)
				{
					StringEditorForm editorform = new StringEditorForm();

					editorform.AsStringCollection = (System.Collections.Specialized.StringCollection)(value);                 
					System.Windows.Forms.DialogResult result = service.ShowDialog(editorform);  // Shows the form.
				

					if (result == System.Windows.Forms.DialogResult.OK)
					{
						context.OnComponentChanging();          
						value = editorform.AsStringCollection;
						context.OnComponentChanged();
					}			
				}
			}
			return value;
            
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context!=null)
			{
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle (context);
		}
	}
}
