/*
 * Holds scrollbar settings: an on/off switch, a persistence flag, a position percentage and eight
 * colours. The position is stored exactly as set but clamped to 0..100 when read through its
 * property. Instances are saved and restored either through ISerializable, where the colours are
 * read back through ColorSerializer, or as text through the registered scrollConverter via
 * SaveToString and LoadFromString.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Drawing;


namespace BraleTra
{
	[TypeConverter(typeof(scrollConverter)), Serializable]
	[PersistChildren(false)]
	public class Scroll : ISerializable
	{
		public Scroll() : base()
		{
		}

		protected Scroll(SerializationInfo info, StreamingContext context)
		{
			enable = info.GetBoolean("Enable");
			persistent = info.GetBoolean("Persistent");
			position = info.GetInt32("Position");
			
			// ColorSerializer rebuilds each colour from the entry under the given key, so each key
			// here must match one written in GetObjectData.
			trackcolor = ColorSerializer.Deserialize(info,"Track");
			arrowcolor = ColorSerializer.Deserialize(info,"Arrow");
			base3dcolor = ColorSerializer.Deserialize(info,"Base");
			scrollbar3dlightcolor = ColorSerializer.Deserialize(info,"3DHighlight");
			darkshadow3dcolor = ColorSerializer.Deserialize(info,"Darkshadow");
			face3dcolor = ColorSerializer.Deserialize(info,"Face");
			highlight3dcolor = ColorSerializer.Deserialize(info,"Highlight");
			shadow3dcolor = ColorSerializer.Deserialize(info,"Shadow");
		}

		/// <summary>
		/// Booleans and the position are stored with their own types, so the constructor reads them
		/// back with GetBoolean and GetInt32.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			
			info.AddValue("Enable", enable);
			info.AddValue("Persistent", persistent);
			info.AddValue("Position", position);

			// Color.Name gives the colour's known name, or a hexadecimal ARGB string for a colour
			// without one.
			info.AddValue("3DHighlight", scrollbar3dlightcolor.Name);
			info.AddValue("Arrow", arrowcolor.Name);	
			info.AddValue("Base", base3dcolor.Name);	
			info.AddValue("Track", trackcolor.Name);		
			info.AddValue("Darkshadow", darkshadow3dcolor);					
			info.AddValue("Face", face3dcolor.Name);					
			info.AddValue("Highlight", highlight3dcolor.Name);					
			info.AddValue("Shadow", shadow3dcolor.Name);					
		}	

		/// <summary>
		/// Scrollbars start disabled and non-persistent, at position 0, with every colour Empty.
		/// </summary>
		private bool enable = false;
		private bool persistent = false;
		private int position = 0;

		private Color trackcolor = Color.Empty;
		private Color arrowcolor = Color.Empty;
		private Color base3dcolor = Color.Empty;
		private Color scrollbar3dlightcolor = Color.Empty;
		private Color darkshadow3dcolor = Color.Empty;
		private Color face3dcolor = Color.Empty;
		private Color highlight3dcolor = Color.Empty;
		private Color shadow3dcolor = Color.Empty;

		[  
		NotifyParentProperty(true),
		Description("Set scrollbar 3DLightColor.") 
		]
		public Color Scrollbar3DLightColor
		{
			get
			{
				return scrollbar3dlightcolor;
			}
			set
			{
				scrollbar3dlightcolor = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Description("Set scrollbar ArrowColor.") 
		]
		public Color ScrollbarArrowColor
		{
			get
			{
				return arrowcolor;
			}
			set
			{
				arrowcolor = value;
			}
		}


		[  
		NotifyParentProperty(true),
		Description("Set scrollbar BaseColor.") 
		]
		public Color ScrollbarBaseColor
		{
			get
			{
				return base3dcolor;
			}
			set
			{
				base3dcolor = value;
			}
		}


		[  
		NotifyParentProperty(true),
		Description("Set scrollbar TrackColor.") 
		]		
		public Color ScrollbarTrackColor
		{
			get
			{
				return trackcolor;
			}
			set
			{
				trackcolor = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Description("Set scrollbar DarkshadowColor.") 
		]
		public Color ScrollbarDarkshadowColor
		{
			get
			{
				return darkshadow3dcolor;
			}
			set
			{
				darkshadow3dcolor = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Description("Set scrollbar FaceColor.") 
		]
		public Color ScrollbarFaceColor
		{
			get
			{
				return face3dcolor;
			}
			set
			{
				face3dcolor = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Description("Set scrollbar HighlightColor.") 
		]
		public Color ScrollbarHighlightColor
		{
			get
			{
				return highlight3dcolor;
			}
			set
			{
				highlight3dcolor = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Description("Set scrollbar ShadowColor.") 
		]		
		public Color ScrollbarShadowColor
		{
			get
			{
				return shadow3dcolor;
			}
			set
			{
				shadow3dcolor = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Description("Enable persistent scrollbar position.") 
		]		
		public bool Persistent
		{
			get
			{
				return persistent;
			}
			set
			{
				persistent = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Description("Enable scrollbars.") 
		]
		public bool Enable
		{
			get
			{
				return enable;
			}
			set
			{
				enable = value;
			}
		}

		/// <summary>
		/// DefaultValue(0) matches the field's starting value, so the designer treats 0 as
		/// unchanged.
		/// </summary>
		[  
		NotifyParentProperty(true),
		DefaultValue(0),
		Description("Set default scrollbar position percentage.") 
		] 
		public int Position
		{
			get
			{
				// Clamps on read only: a stored 150 is reported as 100 and a stored -5 as 0. The
				// field still holds 150 or -5, and serialization and LoadFromString carry that raw
				// value over unchanged.
				if (position>100)
					return 100;
				else
					if (position<0)
						return 0;
				return position;
			}
			set
			{
				position = value;
			}
		}

		/// <summary>
		/// An empty string changes nothing, and a null value throws at value.Length. Otherwise the
		/// converter parses the text into a temporary Scroll, and all eleven fields, including the
		/// raw unclamped position, are copied into this instance.
		/// </summary>
		public void LoadFromString(string value)
		{
			if (value.Length > 0)
			{
				Scroll sc = (Scroll)TypeDescriptor.GetConverter(typeof(Scroll)).ConvertFromInvariantString(value);
				enable = sc.enable;
				persistent = sc.persistent;
				position = sc.position;
				trackcolor = sc.trackcolor;
				arrowcolor = sc.arrowcolor;
				base3dcolor = sc.base3dcolor;
				scrollbar3dlightcolor = sc.scrollbar3dlightcolor;
				darkshadow3dcolor = sc.darkshadow3dcolor;
				face3dcolor = sc.face3dcolor;
				highlight3dcolor = sc.highlight3dcolor;
				shadow3dcolor = sc.shadow3dcolor;
			}
		}

		/// <summary>
		/// Produces the text form that LoadFromString expects, using the converter named in the
		/// TypeConverter attribute and the invariant culture.
		/// </summary>
		public string SaveToString()
		{
			return TypeDescriptor.GetConverter(typeof(Scroll)).ConvertToInvariantString(this);
		}
	}
}
