using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using BraleTra.Design;
using System.Web.SessionState;
using System.Web;
using System.Web.Caching;
using System.Security.Permissions;

namespace BraleTra
{
	/// <summary>
	///  Summary description for ExchangeBarClientEvent
	/// </summary> 

	[TypeConverter(typeof(BraleTra.Design.ClientEventsConverter))]
	public class ExchangeBarClientEvent
		{
			/// <summary>
			/// Each field holds client-side script text for one event; an empty string means no
			/// handler for that event.
			/// </summary>
			private string _ItemClick       = string.Empty;
			private string _ItemCollapse    = string.Empty;
			private string _ItemExpand      = string.Empty;
			private string _PanelChange     = string.Empty;
			private string _PanelOpen       = string.Empty; 
			private string _PanelClose      = string.Empty;
			private string _SplitterMove    = string.Empty;
			private string _SplitterMoved   = string.Empty;

			/// <summary>
			/// The ItemClick event client-side script to run when an ExchangeBar item is selected
			/// </summary>
			[NotifyParentProperty(true)]
			[Category("Behavior")]
			[DefaultValue("")]
			[Description("JavaScrpit executed for the client-side ItemClick event.")]
			[EditorAttribute(typeof(Design.StringEditor), typeof(UITypeEditor))]
			[ScriptEventParam("ItemClick (pnlIndex=Panel Index, itmIndex=Item Index)")]
			public string ItemClick
			{
				// The script receives pnlIndex and itmIndex, as declared in ScriptEventParam.
				get {return _ItemClick;}
				set {_ItemClick = value;}
			}

			/// <summary>
			/// The ItemCollapse event client-side script to run when an ExchangeBar item is collapsed
			/// </summary>
			[NotifyParentProperty(true)]
			[Category("Behavior")]
			[DefaultValue("")]
			[Description("JavaScript executed for the client-side ItemCollapse event.")]
			[EditorAttribute(typeof(Design.StringEditor), typeof(UITypeEditor))]
			[ScriptEventParam("ItemCollapse (pnlIndex=Panel Index, itmIndex=Item Index)")]
			public string ItemCollapse
			{
				get {return _ItemCollapse;}
				set {_ItemCollapse = value;}
			}

			/// <summary>
			/// The ItemExpand event client-side script to run when an ExchangeBar item is expanded
			/// </summary>
			[NotifyParentProperty(true)]
			[Category("Behavior")]
			[DefaultValue("")]
			[Description("JavaScript executed for the client-side ItemExpand event.")]
			[EditorAttribute(typeof(Design.StringEditor), typeof(UITypeEditor))]
			[ScriptEventParam("ItemExpand (pnlIndex=Panel Index, itmIndex=Item Index)")]
			public string ItemExpand
			{
				get {return _ItemExpand;}
				set {_ItemExpand = value;}
			}

			/// <summary>
			/// The PanelChange event client-side script to run when an ExchangeBar panel is changed
			/// </summary>
			[NotifyParentProperty(true)]
			[Category("Behavior")]
			[DefaultValue("")]
			[Description("JavaScript executed for the client-side PanelChange event.")]
			[EditorAttribute(typeof(Design.StringEditor), typeof(UITypeEditor))]
			[ScriptEventParam("PanelChange (pnlFrom=Panel From Index, pnlTo=Panel To Index)")]
			public string PanelChange
			{
				// PanelChange receives both indices, pnlFrom and pnlTo, unlike the other panel
				// events.
				get {return _PanelChange;}
				set {_PanelChange = value;}
			}

			/// <summary>
			/// The PanelOpen event client-side script to run when an ExchangeBar panel is opened
			/// </summary>
			[NotifyParentProperty(true)]
			[Category("Behavior")]
			[DefaultValue("")]
			[Description("JavaScript executed for the client-side PanelOpen event.")]
			[EditorAttribute(typeof(Design.StringEditor), typeof(UITypeEditor))]
			[ScriptEventParam("PanelOpen (pnlIndex=Panel Index, pnlTop = Panel Top, pnlLeft=Panel Left, pnlWidth=Panel Width, pnlHeight=Panel Height, pnlzIndex=Panel zIndex)")]
			public string PanelOpen
			{
				// PanelOpen receives the panel's index, position, size and zIndex.
				get {return _PanelOpen;}
				set {_PanelOpen = value;}
			}

			/// <summary>
			/// The PanelClose event client-side script to run when an ExchangeBar panel is closed
			/// </summary>
			[NotifyParentProperty(true)]
			[Category("Behavior")]
			[DefaultValue("")]
			[Description("JavaScript executed for the client-side PanelClose event.")]
			[EditorAttribute(typeof(Design.StringEditor), typeof(UITypeEditor))]
			[ScriptEventParam("PanelClose (pnlIndex=Panel Index)")]
			public string PanelClose
			{
				get {return _PanelClose;}
				set {_PanelClose = value;}
			}

			/// <summary>
			///  The SplitterMove event client-side script to run when an ExchangeBar Panel has its Splitter Movevd
			/// </summary>
			[NotifyParentProperty(true)]
			[Category("Behavior")]
			[DefaultValue("")]
			[Description("JavaScript executed for the client-side SplitterMove event.")]
			[EditorAttribute(typeof(Design.StringEditor), typeof(UITypeEditor))]
			[ScriptEventParam("SplitterMove (pnlIndex=Panel Index, pnlHeight=Panel Height)")]
			public string SplitterMove
			{
				// SplitterMove reports the panel's height while dragging; SplitterMoved reports
				// only the visible panel count.
				get {return _SplitterMove;}
				set {_SplitterMove = value;}
			}

			/// <summary>
			/// The SplitterMoved event client-side script to run when an ExchangeBar Panel Splitter is Moved by the User
			/// </summary>
			[NotifyParentProperty(true)]
			[Category("Behavior")]
			[DefaultValue("")]
			[Description("JavaScript executed for the client-side SplitterMoved event.")]
			[EditorAttribute(typeof(Design.StringEditor), typeof(UITypeEditor))]
			[ScriptEventParam("SplitterMoved (pnlsVisible=Visible Panel Count)")]
			public string SplitterMoved
			{
				// Every property keeps DefaultValue("") matching its initial string.Empty so unset
				// scripts are not persisted.
				get {return _SplitterMoved;}
				set {_SplitterMoved = value;}
			}
		}
	}
