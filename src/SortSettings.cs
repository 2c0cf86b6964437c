/*
 * Holds the sorting setup: images for the ascending and descending markers, the sort column, the
 * current and initial sort direction, and whether the marker is shown. It is stored either through
 * ISerializable, with directions written as FSortOrder and read back as integers, or as text
 * through the registered sortsettingsConverter.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace BraleTra
{
	[TypeConverter(typeof(sortsettingsConverter)), Serializable]
	[PersistChildren(false)]
	public class SortSettings : ISerializable
	{
		public SortSettings() : base()
		{
		}

		protected SortSettings(SerializationInfo info, StreamingContext context)
		{
			ascending = info.GetString("Ascending");
			descending = info.GetString("Descending");
			column = info.GetInt32("Column");
			// The enum written with typeof(FSortOrder) is read back with GetInt32 and cast, which
			// relies on the formatter converting the enum to its underlying integer.
			direction = (FSortOrder)info.GetInt32("Direction");
			initdirection = (FSortOrder)info.GetInt32("InitDirection");
			show = info.GetBoolean("Show");
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Ascending", ascending);
			info.AddValue("Descending", descending);
			info.AddValue("Column", column);
			info.AddValue("Direction", direction, typeof(FSortOrder));
			info.AddValue("InitDirection", initdirection, typeof(FSortOrder));
			info.AddValue("Show", show);
		}

		private string ascending = "";
		private string descending = "";
		/// <summary>
		/// Column starts at -1, Direction and InitDirection both start as Ascending, and Show
		/// starts true.
		/// </summary>
		private int column = -1;
		private FSortOrder direction = FSortOrder.Ascending;
		private FSortOrder initdirection = FSortOrder.Ascending;
		private bool show = true;

		[  
		NotifyParentProperty(true),
		Description("Display Ascending/Descending symbol or image.") 
		]	
		public bool Show
		{
			get
			{
				return show;
			}
			set
			{
				show = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Browsable(true),
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Description("Set Image on Ascending order.") 
		]
		public string Ascending
		{
			get
			{
				return ascending;
			}
			set
			{
				ascending = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Browsable(true),
		Editor(typeof(BraleTra.Design.ImageUrlEditor), typeof(UITypeEditor)),
		Description("Set Image on Descending order.") 
		]
		public string Descending
		{
			get
			{
				return descending;
			}
			set
			{
				descending = value;
			}
		}

		[  
		NotifyParentProperty(true),
		Description("Set Column for Sorting.") 
		]
		public int Column
		{
			get
			{
				return column;
			}
			set
			{
				column = value;
			}
		}

		[  
		NotifyParentProperty(true), 
		Description("Set Sorting direction.") 
		]
		public FSortOrder Direction
		{
			get
			{
				return direction;
			}
			set
			{
				direction = value;
			}
		}

		[  
		NotifyParentProperty(true), 
		Description("Set initial click sorting direction.") 
		]
		public FSortOrder InitDirection
		{
			get
			{
				return initdirection;
			}
			set
			{
				initdirection = value;
			}
		}
		

		/// <summary>
		/// Copies only Ascending, Descending, Direction and Column from the parsed object, so
		/// InitDirection and Show keep their current values. An empty string changes nothing, and a
		/// null value throws at value.Length.
		/// </summary>
		public void LoadFromString(string value)
		{
			if (value.Length > 0)
			{
				SortSettings ss = (SortSettings)TypeDescriptor.GetConverter(typeof(SortSettings)).ConvertFromInvariantString(value);
				// These assignments go through the public setters rather than the fields, and the
				// shown setters only store the value.
				this.Ascending = ss.Ascending;
				this.Descending = ss.Descending;
				this.Direction = ss.Direction;
				this.Column = ss.Column;
			}
		}

		/// <summary>
		/// Output is the converter's invariant-culture text, the same form that LoadFromString
		/// parses.
		/// </summary>
		public string SaveToString()
		{
			return TypeDescriptor.GetConverter(typeof(SortSettings)).ConvertToInvariantString(this);
		}
	}
}
