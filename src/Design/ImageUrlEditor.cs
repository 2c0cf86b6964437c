/*
 * Supplies a modal property-grid editor for image URLs, and a small wrapper around the folder
 * browser dialog.
 */
namespace BraleTra.Design
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	/// <summary>
	/// Opens SelectImageUrlForm on the property's image URL and returns the chosen one.
	/// </summary>
	public class ImageUrlEditor : System.Drawing.Design.UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider serviceprovider, object value)
		{
			// Without a context, a service provider or the editor service, the value is returned
			// just as it came in.
			if ((context != null) && (serviceprovider != null))
			{
				IWindowsFormsEditorService service = (IWindowsFormsEditorService)serviceprovider.GetService(typeof(IWindowsFormsEditorService));
				if (service != null)
				{
					SelectImageUrlForm form = new SelectImageUrlForm();
					form.Value = (string)value;
					if (service.ShowDialog(form) == DialogResult.OK)
					{
						// Wrapping the assignment in OnComponentChanging and OnComponentChanged
						// tells the designer that the property is about to change and then that it
						// has changed.
						context.OnComponentChanging();
						value = form.Value;
						context.OnComponentChanged();
					}
				}
			}
			return value;
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null)
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			return base.GetEditStyle(context);
		}
	}

	/// <summary>
	/// Asks for a folder; ReturnPath holds the chosen one.
	/// </summary>
	internal class DirectorySelect
	{
		/// <summary>
		/// Set from SelectedPath whatever the dialog result, so a caller checks the returned
		/// DialogResult before using it.
		/// </summary>
		public string ReturnPath = string.Empty;

		public DialogResult ShowDialog()
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				DialogResult result = dialog.ShowDialog();
				ReturnPath = dialog.SelectedPath;
				return result;
			}
		}
	}
}
