/*
 * Holds the JavaScript bodies for the side-nav bar's eight client events, one string per event,
 * each starting empty. The class-level converter and the attributes on each property shape how the
 * designer shows them. Each property is edited with the string editor and reports changes to its
 * parent property. Each also carries a ScriptEventParam text that names the client values its
 * script can use.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace BraleTra
{		  	
	//---------------------------------------------------------------------------
	// TSideNavBarClientEvent : ClientSide Event script handlers
	//---------------------------------------------------------------------------
	[TypeConverter(typeof(BraleTra.Design.ClientEventsConverter))]
	public class SideNavBarClientEvent
	{	
	 /// <summary>
	 /// Every field starts as an empty string, which matches each property's DefaultValue, so the
	 /// designer treats an unset handler as the default.
	 /// </summary>
	 private string _itemclick=string.Empty;
	 private string _itemcollapse=string.Empty;
	 private string _itemexpand=string.Empty;
	 private string _panelchange=string.Empty;
	 private string _panelopen=string.Empty;
	 private string _panelupdate=string.Empty;
   private string _panelclose=string.Empty;
	 private string _panelmoved=string.Empty;
	 
	 
	 
	 /// <summary>
	 /// The ScriptEventParam text for ItemClick lists pnlIndex and itmIndex, the indices of the
	 /// panel and of the item within it.
	 /// </summary>
	 [System.ComponentModel.Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [System.ComponentModel.NotifyParentProperty(true)]	 
   [System.ComponentModel.DefaultValue("")]	 
   [System.ComponentModel.DescriptionAttribute("JavaScrpit executed for the client-side ItemClick event.")]
 	 [System.ComponentModel.Category("Behavior")]
 	 [ScriptEventParam("ItemClick (pnlIndex=Panel Index, itmIndex=Item Index)")]
	 public string ItemClick {get{return _itemclick;} set{_itemclick=value;}}

	 /// <summary>
	 /// ItemCollapse lists the same two index parameters as ItemClick.
	 /// </summary>
	 [System.ComponentModel.Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [System.ComponentModel.NotifyParentProperty(true)]	 	 			
   [System.ComponentModel.DefaultValue("")]	 	 
   [System.ComponentModel.DescriptionAttribute("JavaScript executed for the client-side ItemCollapse event.")]
   [System.ComponentModel.Category("Behavior")]
	 [ScriptEventParam("ItemCollapse (pnlIndex=Panel Index, itmIndex=Item Index)")]
	 public string ItemCollapse {get{return _itemcollapse;} set{_itemcollapse=value;}}
	 
	 /// <summary>
	 /// ItemExpand also lists pnlIndex and itmIndex, matching ItemClick and ItemCollapse.
	 /// </summary>
	 [System.ComponentModel.Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [System.ComponentModel.NotifyParentProperty(true)]	 	
   [System.ComponentModel.DefaultValue("")]	 
	 [System.ComponentModel.DescriptionAttribute("JavaScript executed for the client-side ItemExpand event.")]
	 [System.ComponentModel.Category("Behavior")]
	 [ScriptEventParam("ItemExpand (pnlIndex=Panel Index, itmIndex=Item Index)")]
	 public string ItemExpand {get{return _itemexpand;} set{_itemexpand=value;}}
	 	 
	 /// <summary>
	 /// PanelChange lists pnlFrom and pnlTo, the index of the panel being left and of the panel
	 /// being opened.
	 /// </summary>
	 [System.ComponentModel.Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [System.ComponentModel.NotifyParentProperty(true)]	 	 		
   [System.ComponentModel.DefaultValue("")]	 	 
	 [System.ComponentModel.DescriptionAttribute("JavaScript executed for the client-side PanelChange event.")]
 	 [System.ComponentModel.Category("Behavior")]
	 [ScriptEventParam("PanelChange (pnlFrom=Panel From Index, pnlTo=Panel To Index)")]
	 public string PanelChange {get{return _panelchange;} set{_panelchange=value;}}
	 
	 /// <summary>
	 /// PanelClose lists only pnlIndex.
	 /// </summary>
	 [System.ComponentModel.Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [System.ComponentModel.NotifyParentProperty(true)]			 
   [System.ComponentModel.DefaultValue("")]	 	 
	 [System.ComponentModel.DescriptionAttribute("JavaScript executed for the client-side PanelClose event.")]
 	 [System.ComponentModel.Category("Behavior")]
	 [ScriptEventParam("PanelClose (pnlIndex=Panel Index)")]
	 public string PanelClose {get {return _panelclose;} set{_panelclose=value;}}
	 
	 /// <summary>
	 /// PanelOpen lists the panel's index along with its top, left, width and height as pnlTop,
	 /// pnlLeft, pnlWidth and pnlHeight.
	 /// </summary>
	 [System.ComponentModel.Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [System.ComponentModel.NotifyParentProperty(true)]	 	 		
   [System.ComponentModel.DefaultValue("")]	 	 
	 [System.ComponentModel.DescriptionAttribute("JavaScript executed for the client-side PanelOpen event.")]
 	 [System.ComponentModel.Category("Behavior")]
	 [ScriptEventParam("PanelOpen (pnlIndex=Panel Index, pnlTop = Panel Top, pnlLeft=Panel Left, pnlWidth=Panel Width, pnlHeight=Panel Height)")]
	 public string PanelOpen {get{return _panelopen;} set{_panelopen=value;}}
	 
	 /// <summary>
	 /// PanelUpdate lists the same values as PanelOpen plus ctrlVisibility, a boolean for control
	 /// visibility.
	 /// </summary>
	 [System.ComponentModel.Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
   [System.ComponentModel.NotifyParentProperty(true)]	 	 		
   [System.ComponentModel.DefaultValue("")]	 	 
	 [System.ComponentModel.DescriptionAttribute("JavaScript executed for the client-side PanelUpdate event.")]
 	 [System.ComponentModel.Category("Behavior")]
	 [ScriptEventParam("PanelUpdate (pnlIndex=Panel Index, pnlTop = Panel Top, pnlLeft=Panel Left, pnlWidth=Panel Width, pnlHeight=Panel Height, ctrlVisibility=Control Visibility Boolean)")]
	 public string PanelUpdate {get{return _panelupdate;} set{_panelupdate=value;}}

	 /// <summary>
	 /// PanelMoved lists pnlIndex together with posFrom and posTo, the panel's positions before and
	 /// after the move.
	 /// </summary>
	 [System.ComponentModel.Editor(typeof(BraleTra.Design.StringEditor), typeof(System.Drawing.Design.UITypeEditor))]	 
   [System.ComponentModel.NotifyParentProperty(true)]	 	 		
   [System.ComponentModel.DefaultValue("")]	 	 
	 [System.ComponentModel.DescriptionAttribute("JavaScript executed for the client-side PanelMoved event.")]
 	 [System.ComponentModel.Category("Behavior")]
	 [ScriptEventParam("PanelMoved (pnlIndex=Panel Index,posFrom=From Position, posTo=To Position)")]
	 public string PanelMoved {get{return _panelmoved;} set{_panelmoved=value;}}

	}	
}
