/*
 * Holds the settings of one menu entry, such as caption, image, id, state flags, hint and script,
 * with no behavior beyond storing them. Unset fields keep C# defaults, so Enabled starts false and
 * the strings start null.
 */
namespace BraleTra
{
	using System.Web.UI;
    using System.Web.UI.HtmlControls;


	public class DesignMenuItem
	{
		#region Private Members
		private string caption;
		private string imageUrl; 
		private int id;
		private bool markActive;
		private bool enabled;
		private bool separator;
		private string itemHint;
		private string script; 
		#endregion

		#region Public Properties

		public string Caption
		{ 
			get{return this.caption;}
			set{this.caption =  value ;}

		}

		public string ImageURL
		{ 
			get{return this.imageUrl;}
			set{this.imageUrl =  value ;}

		}
		
		public int ID
		{
			get{return this.id;}
			set{this.id =  value ;}

		}
		
		/// <summary>
		/// Checked is stored in the markActive field.
		/// </summary>
		public bool Checked
		{ 
			get{return this.markActive;}
			set{this.markActive =  value ;}

		}

		public bool Enabled
		{ 
			get{return this.enabled;}
			set{this.enabled =  value ;}

		}
		
		public bool Separator
		{ 
			get{return this.separator;}
			set{this.separator =  value ;}

		}

		public string Hint
		{ 
			get{return this.itemHint;}
			set{this.itemHint =  value ;}

		}

		public string Script
		{ 
			get{return this.script;}
			set{this.script =  value ;}

		}
		#endregion


	}
}
