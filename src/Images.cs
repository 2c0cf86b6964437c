/*
 * Collects image URLs and hint texts for row indicators, node open and close icons, edit mode,
 * checkboxes, and the post and cancel buttons. Each of the sixteen settings is a plain string
 * property. The URL properties offer an image URL editor at design time, while the hint properties
 * are edited only as text. Like the other settings classes, it can be stored through
 * ISerializable, with keys shared by the serialization constructor and GetObjectData, or as text
 * through its registered type converter via SaveToString and LoadFromString.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.Design;
using System.Runtime.Serialization;

namespace BraleTra
{
	[TypeConverter(typeof(imagesConverter)), Serializable]
	public class Images : ISerializable
	{
		public Images() : base()
		{
		}

		/// <summary>
		/// Keys are matched by name to GetObjectData.
		/// </summary>
		protected Images(SerializationInfo info, StreamingContext context)
		{
			// Each GetString call throws if its key is absent, so data written without any one of
			// these sixteen entries cannot be read back by this constructor.
			activerow = info.GetString("ActiveRow");
			aewrow = info.GetString("AlwaysEditRow");
			nodeclose = info.GetString("NodeClose");
			nodeclosehint = info.GetString("NodeCloseHint");
			nodeopen = info.GetString("NodeOpen");
			nodeopenhint = info.GetString("NodeOpenHint");
			edit = info.GetString("Edit");
			edithint = info.GetString("EditHint");
			imgcheckbox = info.GetString("ImgCheckBox");
			imgcheckboxhint = info.GetString("ImgCheckBoxHint");
			imgcheckboxchecked = info.GetString("ImgCheckBoxChecked");
			imgcheckboxcheckedhint = info.GetString("ImgCheckBoxCheckedHint");
			imgcancel = info.GetString("Cancel");
			imgcancelhint = info.GetString("CancelHint");
			imgpost = info.GetString("Post");
			imgposthint = info.GetString("PostHint");
		}

		/// <summary>
		/// Writes the same sixteen keys the serialization constructor reads, in a different order;
		/// the order does not matter because SerializationInfo looks entries up by name.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ActiveRow", activerow);
			info.AddValue("AlwaysEditRow", aewrow);
			info.AddValue("NodeClose", nodeclose);
			info.AddValue("NodeCloseHint", nodeclosehint);
			info.AddValue("NodeOpen", nodeopen);
			info.AddValue("NodeOpenHint", nodeopenhint);
			info.AddValue("Edit", edit);
			info.AddValue("EditHint", edithint);
			info.AddValue("ImgCheckBoxChecked", imgcheckboxchecked);
			info.AddValue("ImgCheckBoxCheckedHint", imgcheckboxcheckedhint);
			info.AddValue("ImgCheckBox", imgcheckbox);
			info.AddValue("ImgCheckBoxHint", imgcheckboxhint);
			info.AddValue("Post", imgpost);	
			info.AddValue("PostHint", imgposthint);
			info.AddValue("Cancel", imgcancel);	
			info.AddValue("CancelHint", imgcancelhint);			
		}

		/// <summary>
		/// Image URLs start empty, while the edit, node, post and cancel hints start with English
		/// text. The two checkbox hints start empty, so those images have no default hint.
		/// </summary>
		private string activerow = "";
		private string aewrow = "";
		private string nodeclose = "";
		private string nodeclosehint = "Close Detail";
		private string nodeopen = "";
		private string nodeopenhint = "Open Detail";
		private string edit = "";
		private string edithint = "Edit";
		private string imgcheckbox = "";
		private string imgcheckboxhint = "";
		private string imgcheckboxchecked = "";
		private string imgcheckboxcheckedhint = "";
		private string imgcancel = "";
		private string imgcancelhint = "Cancel";
		private string imgpost = "";
		private string imgposthint = "Post";
		

		/// <summary>
		/// The Editor attribute attaches an image URL picker in the designer. Browsable(true) keeps
		/// the property in the property grid, and NotifyParentProperty(true) reports an edit to the
		/// owning property.
		/// </summary>
		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image for active row indicator.") 
		]
		public string ActiveRow
		{
			get{ return activerow; }
			set{ activerow = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image for active row indicator in AlwaysEdit mode.") 
		]
		public string AlwaysEditRow
		{
			get{ return aewrow; }
			set{ aewrow = value; }
		}
		
		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image for edit mode.") 
		]
		public string Edit
		{
			get{ return edit; }
			set{ edit = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image for opened node.") 
		]		
		public string NodeOpen
		{
			get{ return nodeopen; }
			set{ nodeopen = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image for closed node.") 
		]
		public string NodeClose
		{
			get{ return nodeclose; }
			set{ nodeclose = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image for checked bitmapped checkbox.") 
		]
		public string ImgCheckBoxChecked
		{
			get{ return imgcheckboxchecked; }
			set{ imgcheckboxchecked = value; }
		}
	
		/// <summary>
		/// ImgCheckBox and ImgCheckBoxChecked form a pair, unchecked and checked, and each has its
		/// own hint property.
		/// </summary>
		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image for unchecked bitmapped checkbox.") 
		]		
		public string ImgCheckBox
		{
			get{ return imgcheckbox; }
			set{ imgcheckbox = value; }
		}

		/// <summary>
		/// Post and Cancel are backed by imgpost and imgcancel but serialized under the keys Post
		/// and Cancel.
		/// </summary>
		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		NotifyParentProperty(true),
		Browsable(true),
		Description("Image for post button.") 
		]		
		public string Post
		{
			get{ return imgpost; }
			set{ imgpost = value; }
		}
		
		[  
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image for cancel button.") 
		]		
		public string Cancel
		{
			get{ return imgcancel; }
			set{ imgcancel = value; }
		}

		/// <summary>
		/// Hint properties carry no Editor attribute, so the designer edits them as plain text.
		/// </summary>
		[  
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image Hint for edit mode.") 
		]
		public string EditHint
		{
			get{ return edithint; }
			set{ edithint = value; }
		}

		[  
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image Hint for opened node.") 
		]		
		public string NodeOpenHint
		{
			get{ return nodeopenhint; }
			set{ nodeopenhint = value; }
		}

		[  
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image Hint for closed node.") 
		]
		public string NodeCloseHint
		{
			get{ return nodeclosehint; }
			set{ nodeclosehint = value; }
		}

		[  
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image Hint for checked bitmapped checkbox.") 
		]		
		public string ImgCheckBoxCheckedHint
		{
			get{ return imgcheckboxcheckedhint; }
			set{ imgcheckboxcheckedhint = value; }
		}

		[  
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image Hint for unchecked bitmapped checkbox.") 
		]		
		public string ImgCheckBoxHint
		{
			get{ return imgcheckboxhint; }
			set{ imgcheckboxhint = value; }
		}

		[  
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image Hint for post button.") 
		]		
		public string PostHint
		{
			get{ return imgposthint; }
			set{ imgposthint = value; }
		}
		
		[  
		Browsable(true),
		NotifyParentProperty(true),
		Description("Image Hint for cancel button.") 
		]		
		public string CancelHint
		{
			get{ return imgcancelhint; }
			set{ imgcancelhint = value; }
		}

		/// <summary>
		/// An empty string keeps all current values, including the default hints, and a null value
		/// throws at value.Length. A non-empty string is parsed by the registered converter into a
		/// separate Images object, and all sixteen fields are then copied over, so this instance is
		/// updated in place rather than replaced.
		/// </summary>
		public void LoadFromString(string value)
		{
			if (value.Length > 0)
			{
				// A string the converter cannot parse throws here, before any field is
				// overwritten, so a failed load leaves the old settings in place.
				Images im = (Images)TypeDescriptor.GetConverter(typeof(Images)).ConvertFromInvariantString(value);
				activerow = im.activerow;
				aewrow = im.aewrow;
				nodeclose = im.nodeclose;
				nodeclosehint = im.nodeclosehint;
				nodeopen = im.nodeopen;
				nodeopenhint = im.nodeopenhint;
				edit = im.edit;
				edithint = im.edithint;
				imgcheckbox = im.imgcheckbox;
				imgcheckboxhint = im.imgcheckboxhint;
				imgcheckboxchecked = im.imgcheckboxchecked;
				imgcheckboxcheckedhint = im.imgcheckboxcheckedhint;
				imgcancel = im.imgcancel;
				imgcancelhint = im.imgcancelhint;
				imgpost = im.imgpost;
				imgposthint = im.imgposthint;
			}
		}

		/// <summary>
		/// Emits text through the same converter with the invariant culture, so its output can be
		/// handed back to LoadFromString.
		/// </summary>
		public string SaveToString()
		{
			return TypeDescriptor.GetConverter(typeof(Images)).ConvertToInvariantString(this);
		}
	}
}
