/*
 * Supplies design-time support for MainMenu and SideMenu components through a single "Gallery ..."
 * verb. Choosing the verb opens a MenuGallery dialog on the component, pointed at a folder under
 * Program Files, and refreshes the design-time HTML when the dialog returns OK.
 */
namespace BraleTra
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.Design;

	public class MainMenuDesigner : System.Web.UI.Design.ControlDesigner
	{
		/// <summary>
		/// Built once in the constructor; Verbs wraps the same array in a new collection on each
		/// call.
		/// </summary>
		System.ComponentModel.Design.DesignerVerb[] dv;

		protected void OnGallery(object sender, System.EventArgs e)
		{
			MenuGallery dlg = new MenuGallery();
			dlg.Object = this.Component;

			dlg.GalleryLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\torvetra\\BraleTra\\Preferences\\Menu";

			System.Windows.Forms.DialogResult res = dlg.ShowDialog();

			if ( res == System.Windows.Forms.DialogResult.OK ) 
			{
				// Any result other than OK leaves the rendered view unchanged.
				UpdateDesignTimeHtml();
			}
		}

		public MainMenuDesigner()
		{
			dv = new DesignerVerb[1];

			dv[0] = new DesignerVerb("Gallery ...",  new EventHandler(OnGallery));

		}

		public override DesignerVerbCollection Verbs{
			get{
				return new DesignerVerbCollection(dv);
			}
		}

		public override void Initialize(System.ComponentModel.IComponent Component)
		{
			// Throws an exception if Component is not a WebMenu.
			if(!(Component is MainMenu) && !(Component is SideMenu))
			{
				// Null fails both type tests, so it also lands in this branch and throws
				// ArgumentException.
				if(Component == null)
					throw new ArgumentException("Component must be a WebMenu", "null ");
				else
					throw new ArgumentException("Component must be a WebMenu", "test");
			}

			base.Initialize(Component);
		}
	}
}
