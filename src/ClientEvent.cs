/*
 * Holds eleven client-side script snippets, one per grid or tree event, as plain string properties
 * that start empty. The object can be round-tripped two ways. One is ISerializable, where the
 * serialization constructor reads back the same keys GetObjectData writes. The other is a string
 * form made by the type converter registered on the class: SaveToString asks that converter for an
 * invariant string, and LoadFromString parses such a string into a temporary instance and copies
 * every field across, so the receiving object keeps its identity.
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
	[TypeConverter(typeof(clienteventsConverter)), Serializable]
	public class ClientEvent : ISerializable
	{
		public ClientEvent() : base()
		{
		}

		/// <summary>
		/// Called by the formatter when deserializing. Every key must be present, because
		/// SerializationInfo.GetString throws when a name is missing, so a key renamed here must be
		/// renamed in GetObjectData too.
		/// </summary>
		protected ClientEvent(SerializationInfo info, StreamingContext context)
		{
			nodeclickscript = info.GetString("NodeClick");
			imageclickscript = info.GetString("ImageClick");
			editdonescript = info.GetString("EditDone");
			dyneditdonescript = info.GetString("DynEditDone");
			// The field dynchangescript is stored under the key DynEditChange, which matches the
			// property name rather than the field name.
			dynchangescript = info.GetString("DynEditChange");
			dyncombochangescript = info.GetString("DynComboChange");
			dyncheckclickscript = info.GetString("DynCheckClick");
			combochangescript = info.GetString("ComboChange");
			btnclickscript = info.GetString("ButtonClick");
			cellclickscript = info.GetString("CellClick");
			gridkeydownscript = info.GetString("GridKeyDown");
		}

		/// <summary>
		/// Implemented explicitly, so it is reachable only through an ISerializable reference. It
		/// writes one entry per field, each keyed by the name of its public property.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("NodeClick", nodeclickscript);
			info.AddValue("ImageClick", imageclickscript);
			info.AddValue("EditDone", editdonescript);
			info.AddValue("DynEditDone", dyneditdonescript);
			info.AddValue("DynEditChange", dynchangescript);
			info.AddValue("DynComboChange", dyncombochangescript);
			info.AddValue("DynCheckClick", dyncheckclickscript);
			info.AddValue("ComboChange", combochangescript);
			info.AddValue("ButtonClick", btnclickscript);
			info.AddValue("CellClick", cellclickscript);
			info.AddValue("GridKeyDown", gridkeydownscript);
		}

		/// <summary>
		/// Every script starts as an empty string rather than null, so the getters return a string
		/// even for events never set.
		/// </summary>
		private string nodeclickscript = string.Empty;
		private string imageclickscript = string.Empty;
		private string editdonescript = string.Empty;
		private string dyneditdonescript = string.Empty;
		private string dynchangescript = string.Empty;
		private string dyncombochangescript = string.Empty;
		private string dyncheckclickscript = string.Empty;
		private string combochangescript = string.Empty;
		private string btnclickscript = string.Empty;
		private string cellclickscript = string.Empty;
		private string gridkeydownscript = string.Empty;

		
		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("NodeClick(ctrl=Control,r=Row,c=Col,s=Value)"),	
		NotifyParentProperty(true),
		Description("The code executed on NodeClick.") 
		]
		public string NodeClick
		{
			get{ return nodeclickscript; }
			set{ nodeclickscript = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("ImageClick(ctrl=Control,r=Row,c=Col,s=Value)"),
		NotifyParentProperty(true),
		Description("The code executed on ImageClick.") 
		]
		public string ImageClick
		{
			get{ return imageclickscript; }
			set{ imageclickscript = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("EditDone(ctrl=Control,r=Row,c=Col,s=Value) "),
		NotifyParentProperty(true),
		Description("The code executed on EditDone.") 
		]
		public string EditDone
		{
			get{ return editdonescript; }
			set{ editdonescript = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("DynEditDone(ctrl=Control,r=Row,c=Col,s=Value)"),
		NotifyParentProperty(true),
		Description("The code executed on DynEditDone.") 
		]
		public string DynEditDone
		{
			get{ return dyneditdonescript; }
			set{ dyneditdonescript = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("DynEditChange(ctrl=Control,r=Row,c=Col,s=Value)"),		
		NotifyParentProperty(true),
		Description("The code executed on DynEditChange.") 
		]
		public string DynEditChange
		{
			get{ return dynchangescript; }
			set{ dynchangescript = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("DynComboChange(ctrl=Control,r=Row,c=Col,s=Value)"),		
		NotifyParentProperty(true),
		Description("The code executed on DynComboChange.") 
		]
		public string DynComboChange
		{
			get{ return dyncombochangescript; }
			set{ dyncombochangescript = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("DynCheckClick(ctrl=Control,r=Row,c=Col,s=Value)"),		
		NotifyParentProperty(true),
		Description("The code executed on DynCheckClick.") 
		]
		public string DynCheckClick
		{
			get{ return dyncheckclickscript; }
			set{ dyncheckclickscript = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("ComboChange(ctrl=Control,r=Row,c=Col,s=Value)"),
		NotifyParentProperty(true),
		Description("The code executed on ComboChange.") 
		]
		public string ComboChange
		{
			get{ return combochangescript; }
			set{ combochangescript = value; }
		}

		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("BtnClick(ctrl=Control,r=Row,c=Col,s=Value)"),
		NotifyParentProperty(true),
		Description("The code executed on ButtonClick.") 
		]
		public string ButtonClick
		{
			get{ return btnclickscript; }
			set{ btnclickscript = value; }
		}

		/// <summary>
		/// Its ScriptEventParam lists only r, c and s, without the ctrl entry that the other click
		/// and change events declare.
		/// </summary>
		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
        ScriptEventParam("CellClick(r=Row,c=Col,s=Value)"),
		NotifyParentProperty(true),
		Description("The code executed on CellClick.") 
		]
		public string CellClick
		{
			get{ return cellclickscript; }
			set{ cellclickscript = value; }
		}
        
		/// <summary>
		/// Its ScriptEventParam names an e argument for the event in place of a value s.
		/// </summary>
		[  
		Editor(typeof(BraleTra.Design.StringEditor), typeof(UITypeEditor)),
		ScriptEventParam("GridKeyDown(r=Row,c=Col,e=Event)"),
		NotifyParentProperty(true),  
		Description("The code executed when the user pressed a key on the Grid.")
		]
		public string GridKeyDown
		{
			get{ return gridkeydownscript; }
			set{ gridkeydownscript = value; }
		}

        
		/// <summary>
		/// An empty string leaves every script unchanged, and a null value throws at value.Length.
		/// Otherwise the converter builds a fresh ClientEvent and its eleven fields are copied into
		/// this instance, so references already held to this object see the loaded scripts. An
		/// exception from the converter leaves all fields untouched, since copying starts only
		/// after conversion succeeds.
		/// </summary>
		public void LoadFromString(string value)
		{
			if (value.Length > 0)
			{
				// TypeDescriptor finds the converter named in the TypeConverter attribute on this
				// class, so that converter defines the text format.
				ClientEvent cs = (ClientEvent)TypeDescriptor.GetConverter(typeof(ClientEvent)).ConvertFromInvariantString(value);
				nodeclickscript = cs.nodeclickscript;
				imageclickscript = cs.imageclickscript;
				editdonescript = cs.editdonescript;
				dyneditdonescript = cs.dyneditdonescript;
				dynchangescript = cs.dynchangescript;
				dyncombochangescript = cs.dyncombochangescript;
				dyncheckclickscript = cs.dyncheckclickscript;
				combochangescript = cs.combochangescript;
				btnclickscript = cs.btnclickscript;
				cellclickscript = cs.cellclickscript;
				gridkeydownscript = cs.gridkeydownscript;
			}
		}

		/// <summary>
		/// Produces the text that LoadFromString reads back, using the same converter with the
		/// invariant culture passed in.
		/// </summary>
		public string SaveToString()
		{
			return TypeDescriptor.GetConverter(typeof(ClientEvent)).ConvertToInvariantString(this);
		}
	}
}
