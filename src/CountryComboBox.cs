/*
 * Drop-down list control that fills itself with a fixed list of country names headed by a
 * no-selection entry, and can run client script when the selection changes. Its settings live in
 * ViewState and the constructor seeds their defaults. OnInit builds the list through InitList only
 * when markup supplied at most one item. Every entry goes through AddItem, which numbers entries
 * from 1 and preselects the one matching ItemSelected. OnPreRender wires the SelectionChanged text
 * to the browser's change event.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace BraleTra
{
	/// <summary>
	/// Represents a WebControl drop-down list of countries
	/// </summary>
	[DefaultProperty("NoSelectionText"),
	ToolboxData("<{0}:CountryComboBox runat=server></{0}:CountryComboBox>")]
	public class CountryComboBox : System.Web.UI.WebControls.DropDownList
	{
		/// <summary>
		/// Initializes a new instance of the CountryComboBox class.
		/// </summary>
		public CountryComboBox()
		{
			// AddItem unboxes FItemValue and FSelItem and InitList calls ToString on FNoSelText,
			// so these defaults must be present before either runs.
			this.ViewState["FNoSelText"] = "- No Selection -"; // default value			
			this.ViewState["FItemValue"] = true; // default values
			// 1 preselects the first entry, which is the no-selection text, because AddItem
			// numbers items from 1.
			this.ViewState["FSelItem"] = 1; // default value
			// An empty string means no client change handler, and OnPreRender then emits no
			// script.
			this.ViewState["FSelectionChanged"] = String.Empty; // default value
		}

		protected override void OnInit(System.EventArgs e)
		{
			base.OnInit (e);			
			// Zero or one declared item is replaced by the full country list, since InitList
			// clears first; two or more declared items are kept as they are.
			if (this.Items.Count<=1)
			{				
				InitList();
			}
		}
		
		/// <summary>
		/// Prepopulates the control with countries
		/// </summary>
		protected virtual void InitList()
		{
			// Modify in your own code by clearing the collection first
			this.Items.Clear();			
			// Added first so it gets number 1, and so it is the preselected entry under the
			// default ItemSelected of 1.
			AddItem(this.ViewState["FNoSelText"].ToString());			
			// The order of these calls fixes each entry's number: ALGERIA is 2, AMERICAN OCEANIAN
			// TERRITORIES is 3, and so on, so inserting or removing a line shifts the value of
			// every later entry.
			AddItem("ALGERIA");
			AddItem("AMERICAN OCEANIAN TERRITORIES");
			AddItem("AMERICAN SAMOA");
			AddItem("ANDORRA");
			AddItem("ANGOLA");
			AddItem("ANGUILLA");
			AddItem("ANTIGUA AND BARBUDA");
			AddItem("ARGENTINA");
			AddItem("ARMENIA");
			AddItem("ARUBA");
			AddItem("AUSTRALIA");
			AddItem("AUSTRIA");
			AddItem("AZERBAIJAN");
			AddItem("BAHAMAS");
			AddItem("BAHRAIN");
			AddItem("BANGLADESCH");
			AddItem("BARBADOS");
			AddItem("BELARUS");
			AddItem("BELGIUM");
			AddItem("BELIZE");
			AddItem("BENIN");
			AddItem("BERMUDA");
			AddItem("BHUTAN");
			AddItem("BOLIVIA");
			AddItem("BOSNIA AND HERZEGOWINA");
			AddItem("BOTSWANA");
			AddItem("BRAZIL");
			AddItem("BRITISH INDIAN OCEAN TERRITORY");
			AddItem("BRUNEI DARUSSALAM");
			AddItem("BULGARIA");
			AddItem("BURKINA FASO");
			AddItem("BURUNDI");
			AddItem("CAMBODIA");
			AddItem("CAMEROON");
			AddItem("CANADA");
			AddItem("CANARY ISLANDS");
			AddItem("CAPE VERDE");
			AddItem("CAYMAN ISLANDS");
			AddItem("CENTRAL AFRICAN REPUBLIC");
			AddItem("CEUTA");
			AddItem("CHAD");
			AddItem("CHANNEL ISLANDS (UK)");
			AddItem("CHILE");
			AddItem("CHINA");
			AddItem("COLOMBIA");
			AddItem("COMOROS");
			AddItem("CONGO");
			AddItem("COSTA RICA");
			AddItem("CROATIA");
			AddItem("CUBA");
			AddItem("CYPRUS");
			AddItem("CZECH REPUBLIC");
			AddItem("DENMARK");
			AddItem("DJIBOUTI");
			AddItem("DOMINICA");
			AddItem("DOMINICAN REPUBLIC");
			AddItem("ECUADOR");
			AddItem("EGYPT");
			AddItem("EL SALVADOR");
			AddItem("EMIRATE OF AFGHANISTAN");
			AddItem("EQUATORIAL GUINEA");
			AddItem("ERITREA");
			AddItem("ESTONIA");
			AddItem("ETHIOPIA");
			AddItem("FALKLAND ISLANDS");
			AddItem("FAROE ISLANDS");
			AddItem("FIJI");
			AddItem("FINLAND");
			AddItem("FRANCE");
			AddItem("FRENCH GUIANA");
			AddItem("FRENCH POLYNESIA");
			AddItem("GABON");
			AddItem("GAMBIA");
			AddItem("GEORGIA");
			AddItem("GERMANY");
			AddItem("GHANA");
			AddItem("GIBRALTAR");
			AddItem("GREECE");
			AddItem("GREENLAND");
			AddItem("GRENADA");
			AddItem("GUADELOUPE");
			AddItem("GUATEMALA");
			AddItem("GUINEA");
			AddItem("GUINEA-BISSAU");
			AddItem("GUYANA");
			AddItem("HAITI");
			AddItem("HONDURAS");
			AddItem("HONG KONG");
			AddItem("HUNGARY");
			AddItem("ICELAND");
			AddItem("INDIA");
			AddItem("INDONESIA");
			AddItem("IRAN");
			AddItem("IRAQ");
			AddItem("IRELAND");
			AddItem("ISRAEL");
			AddItem("ITALY");
			AddItem("IVORY COAST");
			AddItem("JAMAICA");
			AddItem("JAPAN");
			AddItem("JORDAN");
			AddItem("KAZAKHSTAN");
			AddItem("KENYA");
			AddItem("KIRGISTAN");
			AddItem("KIRIBATI");
			AddItem("KUWAIT");
			AddItem("LAO PEOPLES DEMOCRATIC REPUBLIC");
			AddItem("LATVIA");
			AddItem("LEBANON");
			AddItem("LESOTHO");
			AddItem("LIBERIA");
			AddItem("LIBYAN ARAB JAMAHIRYA");
			AddItem("LIECHTENSTEIN");
			AddItem("LITHUANIA");
			AddItem("LUXEMBOURG");
			AddItem("MACAU");
			AddItem("MACEDONIA");
			AddItem("MADAGASCAR");
			AddItem("MALAWI");
			AddItem("MALAYSIA");
			AddItem("MALDIVES");
			AddItem("MALI");
			AddItem("MALTA");
			AddItem("MARSHALL ISLANDS");
			AddItem("MARTINIQUE");
			AddItem("MAURITANIA");
			AddItem("MAURITIUS");
			AddItem("MAYOTTE");
			AddItem("MEXICO");
			AddItem("MICRONESIA");
			AddItem("MOLDOVA");
			AddItem("MONGOLIA");
			AddItem("MONTSERRAT");
			AddItem("MOROCCO");
			AddItem("MOZAMBIQUE");
			AddItem("MYANMAR");
			AddItem("MONACO");
			AddItem("NAMIBIA");
			AddItem("NAURU");
			AddItem("NEPAL");
			AddItem("NETHERLANDS");
			AddItem("NETHERLANDS ANTILLES");
			AddItem("NEW CALEDONIA");
			AddItem("NEW ZEALAND");
			AddItem("NEW ZEALAND'#39'S OCEANIA");
			AddItem("NICARAGUA");
			AddItem("NIGER");
			AddItem("NIGERIA");
			AddItem("NORTHERN KOREA");
			AddItem("NORTHERN MARIANA ISLANDS");
			AddItem("NORWAY");
			AddItem("OCEANIA");
			AddItem("OMAN");
			AddItem("PAKISTAN");
			AddItem("PALAU");
			AddItem("PANAMA");
			AddItem("PAPUA NEW GUINEA");
			AddItem("PARAGUAY");
			AddItem("PERU");
			AddItem("PHILIPPINES");
			AddItem("PITCAIRN");
			AddItem("POLAND");
			AddItem("PORTUGAL");
			AddItem("QATAR");
			AddItem("REUNION");
			AddItem("ROMANIA");
			AddItem("RUSSIA");
			AddItem("RWANDA");
			AddItem("SAN MARINO");
			AddItem("SAO TOME AND PRINCIPE");
			AddItem("SAUDI ARABIA");
			AddItem("SENEGAL");
			AddItem("SERBIA");
			AddItem("SEYCHELLES");
			AddItem("SIERRA LEONE");
			AddItem("SINGAPORE");
			AddItem("SLOVAKIA");
			AddItem("SLOVENIA");
			AddItem("SOLOMON ISLANDS");
			AddItem("SOMALIA");
			AddItem("SOUTH AFRICA");
			AddItem("SOUTH KOREA");
			AddItem("SPAIN");
			AddItem("SRI LANKA");
			AddItem("ST. HELENA");
			AddItem("ST. KITTS");
			AddItem("ST. LUCIA");
			AddItem("ST. PIERRE AND MIQUELON");
			AddItem("ST. VINCENT");
			AddItem("SUDAN");
			AddItem("SURINAME");
			AddItem("SVALBARD");
			AddItem("SWAZILAND");
			AddItem("SWEDEN");
			AddItem("SWITZERLAND");
			AddItem("SYRIAN ARAB REPUBLIC");
			AddItem("TAIWAN");
			AddItem("TAJIKISTAN");
			AddItem("TANZANIA");
			AddItem("THAILAND");
			AddItem("TOGO");
			AddItem("TONGA");
			AddItem("TRINIDAD AND TOBAGO");
			AddItem("TUNISIA");
			AddItem("TURKEY");
			AddItem("TURKMENISTAN");
			AddItem("TURKS AND CAICOS ISLANDS");
			AddItem("TUVALU");
			AddItem("UGANDA");
			AddItem("UKRAINE");
			AddItem("UNITED ARAB EMIRATES");
			AddItem("UNITED KINGDOM");
			AddItem("URUGUAY");
			AddItem("USA");
			AddItem("UZBEKISTAN");
			AddItem("VANUATU");
			AddItem("VATICAN CITY STATE");
			AddItem("VENEZUELA");
			AddItem("VIET NAM");
			AddItem("VIRGIN ISLANDS (BRITISH)");
			AddItem("VIRGIN ISLANDS (U.S.)");
			AddItem("WALLIS AND FUTUNA ISLANDS");
			AddItem("WEST SAMOA");
			AddItem("YEMEN");
			AddItem("YUGOSLAVIA");
			AddItem("ZAIRE");
			AddItem("ZAMBIA");
			AddItem("ZIMBABWE");
		}

		protected override void OnPreRender(System.EventArgs e)
		{
			// Script is emitted only when there is handler text and a Page to register it on.
			if (this.SelectionChanged != String.Empty && this.Page!=null)
			{
				// The SelectionChanged text becomes the body of a function named ClientID +
				// "SelectionChanged". Inside it, idx is the zero-based selected index and val is
				// the displayed text of the selected option, not its value.
				string staticJS="<script>\nfunction "+this.ClientID+"SelectionChanged(){\n var idx = document.getElementById('"+this.ClientID+"').selectedIndex;\n var val = document.getElementById('"+this.ClientID+"')[document.getElementById('"+this.ClientID+"').selectedIndex].text;\n"+this.SelectionChanged+"\n}\n</script>\n";
				// Registered under the ClientID, so each control on the page gets its own block.
				this.Page.RegisterClientScriptBlock(this.ClientID, staticJS);

				// The handler name here must match the function name built above, as both derive
				// from ClientID.
				this.Attributes.Add("onchange",this.ClientID+"SelectionChanged()");
			}
			// If the items were cleared after OnInit, the no-selection entry is added back so the
			// list is not empty; it takes number 1.
			if (this.Items.Count==0)
				AddItem(this.ViewState["FNoSelText"].ToString());	
		}

		/// <summary>
		/// Facility to autoincrement number and value pairs into the country collection
		/// </summary>
		protected void AddItem(string itemText)
		{
			// Numbers are 1-based positions taken from the current count, so they stay consecutive
			// only while items are added in order.
			int itemNumber=this.Items.Count+1; 
			// ItemsHaveValues is read on each call; when false, each item's value is its own text.
			if ((bool)this.ViewState["FItemValue"]==true)
				this.Items.Add(new ListItem(itemText,itemNumber.ToString())); // add itemText and value pairs to the collection
			else
				this.Items.Add(itemText); // add plain text to the collection			
			// ItemSelected 3 picks AMERICAN OCEANIAN TERRITORIES in the default list. The lookup
			// is by text, so a repeated text marks its first occurrence, and a number above the
			// item count selects nothing.
			if (itemNumber==(int)this.ViewState["FSelItem"])
				this.Items.FindByText(itemText).Selected=true; // preset to specified element				
		}
		
		/// <summary>
		/// A 1-based position checked by AddItem as items are added; setting it after the list is
		/// built leaves the current selection unchanged.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(""),
		Description("Set default selected item.")]
		public int ItemSelected
		{
			get {return (int)this.ViewState["FSelItem"];}
			set {this.ViewState["FSelItem"] = value;}
		}
		
		/// <summary>
		/// Read by AddItem for each item, so it only affects items added after it is set.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(""),
		Description("Set values for listitems.")]
		public bool ItemsHaveValues
		{   
			get {return (bool)this.ViewState["FItemValue"];}
			set {this.ViewState["FItemValue"] = value;}
		}

		/// <summary>
		/// Used only when the no-selection entry is added; changing it later does not rename an
		/// existing entry.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		Description("Set text when no selection is made.")]
		public string NoSelectionText
		{
			get {return (string)this.ViewState["FNoSelText"];}
			set {this.ViewState["FNoSelText"] = value;}
		}
		
		/// <summary>
		/// JavaScript statements run on change, with idx and val in scope as set up in OnPreRender.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(""),
		Description("Set clientevent on selection changed."),
		Editor(typeof(BraleTra.Design.StringEditor),typeof(System.Drawing.Design.UITypeEditor)),
		ScriptEventParam("SelectionChanged(idx=SelectedIndex,val=Value) ")]
		public string SelectionChanged
		{
			get {return (string)this.ViewState["FSelectionChanged"];}
			set {this.ViewState["FSelectionChanged"] = value;}
		}		
	}
}
