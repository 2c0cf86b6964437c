/*
 * Declares the AdvWebGrid control's public settings: its server events, its simple settings and
 * its object-valued parts such as columns, bands, borders and editors. Simple settings live in
 * ViewState under string keys that the constructor seeds, so most getters unbox without a null
 * check. Object parts live in private fields. On save, bands, columns, selection, both cell lists
 * and sort settings are copied into session under keys built by GenerateSessionID. On a postback
 * TrackViewState reads them back, and LoadViewState reads some of them again. The open/closed
 * detail flags travel instead as a string inside view state.
 */
using FOrientation = BraleTra.Controller.FOrientation;
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;

namespace BraleTra
{
    [ToolboxData("<{0}:AdvWebGrid runat=server></{0}:AdvWebGrid>")]
    [Designer(typeof(WebGridDesigner))]
	public partial class AdvWebGrid : System.Web.UI.WebControls.WebControl, IPostBackEventHandler, IPostBackDataHandler
    {
        public event ModEventHandler BeforeCellChange;
        public event ModEventHandler AfterCellChange;

        public event RowPostEventHandler AfterRowDelete;

        public event ModEventHandler AfterRowAdd;

        public event RowEventHandler BeforeRowAdd;

        public event ModEventHandler RowSelect;

        public event ModEventHandler BeforeRowDelete;

        public event PageEventHandler AfterPageChange;
        public event CellEventHandler CellClick;
        public event PageEventHandler BeforeSort;

        public event PageEventHandler BeforePageChange;

        public event PageEventHandler AfterSort;

        public event PageEventHandler AfterFilter;

        public event ColumnEventHandler ColumnHeaderClick;

        public event RowEventHandler RowClick;

        public event RowEventHandler GridDoubleClick;

        public event CellPropEventHandler CellFocus;

        public event CellEditorEventHandler CellEditor;

        public event CellComboItemsEventHandler CellComboItems;

        public event ColumnMovedEventHandler ColumnMoved;
        public event DetailEventHandler DetailOpen;

        public event GetCellDataEventHandler GetCellData;

        public event SetCellDataEventHandler SetCellData;

        /// <summary>
        /// Held only in a plain field, not in view state or session, so it lasts for a single
        /// request and must be assigned again on every request that needs it.
        /// </summary>
        private object dataSourceObject;
        private string focusId = string.Empty;
        private string browserName = string.Empty;

        [Browsable(false)]
        [Category("Data")]
        [Description("The source of the rows that DataBind fills the cells from.")]
        public object DataSource
        {
            get { return dataSourceObject; }
            set { dataSourceObject = value; }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Cache the javascript file or not.  If true, the js file should be copied to the iis projectfolder.")]
        public bool CachedScript
        {
            // Unlike the other settings, this getter checks for null and falls back to false, so
            // it still returns a value if the key is absent from the bag.
            get { object obj = ViewState["FCachedScript"]; return obj != null ? (bool)obj : false; }
            set { ViewState["FCachedScript"] = value; }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [Description("Allow to change position of the Grid Columns.")]
        public bool ColumnMoving
        {
            // The direct cast relies on the constructor having stored a bool under this key. The
            // same holds for every unchecked getter below, and the constructor seeds each of their
            // keys.
            get { return (bool)ViewState["FColumnMoving"]; }
            set { ViewState["FColumnMoving"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set the color of the Column moving indicators.")]
        public Color MoveIndicatorColor
        {
            // Seeded with red in the constructor, while the other colour settings start as
            // Color.Empty.
            get { return (Color)ViewState["FMoveIndicatorColor"]; }
            set { ViewState["FMoveIndicatorColor"] = value; }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [Description("Advance to next cell on enter.")]
        public bool AdvanceOnReturn
        {
            get { return (bool)ViewState["FAdvanceOnReturn"]; }
            set { ViewState["FAdvanceOnReturn"] = value; }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [Description("Show cursor cell selection.")]
        public bool ShowSelect
        {
            get { return (bool)ViewState["FShowSelect"]; }
            set { ViewState["FShowSelect"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set appearance type for the Column and Row Headers.")]
        public FStyle HeaderStyle
        {
            get { return (FStyle)ViewState["FHeaderStyle"]; }
            set { ViewState["FHeaderStyle"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Stretch this column if control width is larger than total column width.")]
        public int StretchColumn
        {
            // Seeded with -1 by the constructor. The setter stores any integer as given, with no
            // check against the number of columns.
            get { return (int)ViewState["FStretchColumn"]; }
            set { ViewState["FStretchColumn"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set FontColor for selected row.")]
        public Color SelectFontColor
        {
            get { return (Color)ViewState["FSelectFontColor"]; }
            set { ViewState["FSelectFontColor"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set Color for selected row.")]
        public Color SelectColor
        {
            get { return (Color)ViewState["FSelectColor"]; }
            set { ViewState["FSelectColor"] = value; }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [Description("Automatic switch to edit mode when user clicks on editable cell.")]
        public bool AutoEdit
        {
            get { return (bool)ViewState["FAutoEdit"]; }
            set { ViewState["FAutoEdit"] = value; }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [Description("ActiveRow is always in edit mode.")]
        public bool AlwaysEdit
        {
            get { return (bool)ViewState["FAlwaysEdit"]; }
            set { ViewState["FAlwaysEdit"] = value; }
        }

        [Browsable(true)]
        [Category("Behavior")]
        [Description("Mouse Click Behavior.")]
        public FMouseSelect MouseSelect
        {
            get { return (FMouseSelect)ViewState["FMouseSelect"]; }
            set { ViewState["FMouseSelect"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("The default value for DynText Column type.")]
        public string DefaultDynText
        {
            // Both dynamic defaults are kept as strings and seeded with "0", not as numbers, so
            // callers get text back.
            get { return (string)ViewState["FDefaultDynText"]; }
            set { ViewState["FDefaultDynText"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("The default value for DynEdit Column type.")]
        public string DefaultDynEdit
        {
            get { return (string)ViewState["FDefaultDynEdit"]; }
            set { ViewState["FDefaultDynEdit"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("The character used as decimal point with Float type.")]
        public string DecimalPoint
        {
            // Stored under the key DecP, not the F-prefixed pattern the other settings use.
            // Renaming either the key here or in the constructor separates the value from its
            // default and from state saved under the old key.
            get { return (string)ViewState["DecP"]; }
            set { ViewState["DecP"] = value; }
        }

        [Browsable(false)]
        [Category("Appearance")]
        [Description("Set default editable row.")]
        [NotifyParentProperty(true)]
        public int EditRow
        {
            // Hidden from the property grid. It starts at -1 from the constructor, and the setter
            // accepts any value without a range check.
            get { return (int)ViewState["FEditRow"]; }
            set { ViewState["FEditRow"] = value; }
        }

        [Category("Layout")]
        [Description("Set detail row height.")]
        [NotifyParentProperty(true)]
        public int DetailRowHeight
        {
            // Seeded with 100 by the constructor. The value is stored as given, including zero or
            // negatives.
            get { return (int)ViewState["FDetailRowHeight"]; }
            set { ViewState["FDetailRowHeight"] = value; }
        }

        [Category("Behavior")]
        [Description("Set detail row behavior.")]
        [NotifyParentProperty(true)]
        public DetailRow DetailRowShow
        {
            // The cast needs a DetailRow value in the bag. The constructor puts DetailRow.Normal
            // there, so an untouched grid reads Normal.
            get { return (DetailRow)ViewState["FDetailRowShow"]; }
            set { ViewState["FDetailRowShow"] = value; }
        }

        [Category("Appearance")]
        [Description("Set footer visibility.")]
        [NotifyParentProperty(true)]
        public bool FooterVisible
        {
            get { return (bool)ViewState["FFooterVisible"]; }
            set { ViewState["FFooterVisible"] = value; }
        }

        [Category("Appearance")]
        [Description("Set title visibility.")]
        [NotifyParentProperty(true)]
        public bool HeaderVisible
        {
            get { return (bool)ViewState["FHeaderVisible"]; }
            set { ViewState["FHeaderVisible"] = value; }
        }

        [Category("Misc")]
        [Description("Set client-side grid ID")]
        [NotifyParentProperty(true)]
        public int GridID
        {
            // Seeded with 0. Nothing in this file keeps two grids from holding the same number.
            get { return (int)ViewState["FGridID"]; }
            set { ViewState["FGridID"] = value; }
        }

        [Description("Set configuration per column.")]
        [Category("Appearance")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [Editor(typeof(ColumnCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public WGArrayList Columns
        {
            // Read-only, yet on a postback TrackViewState swaps the backing field for the list
            // stored in session. A reference taken before that swap may no longer be the list the
            // grid uses.
            get { return columns; }
        }

        [Browsable(true)]
        [Category("Layout")]
        [Description("Set grid default rowheight.")]
        public int RowHeight
        {
            // Seeded with 0 by the constructor. The value is stored as given.
            get { return (int) ViewState["FRowHeight"]; }
            set { ViewState["FRowHeight"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid active row font color.")]
        public Color ActiveRowFontColor
        {
            get { return (Color)ViewState["FActiveRowFontColor"]; }
            set { ViewState["FActiveRowFontColor"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid active row color.")]
        public Color ActiveRowColor
        {
            get { return (Color)ViewState["FActiveRowColor"]; }
            set { ViewState["FActiveRowColor"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid edit row font color.")]
        public Color EditRowFontColor
        {
            get { return (Color)ViewState["FEditRowFontColor"]; }
            set { ViewState["FEditRowFontColor"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid edit row color.")]
        public Color EditRowColor
        {
            get { return (Color) ViewState["FEditRowColor"]; }
            set { ViewState["FEditRowColor"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid default active row.")]
        public int ActiveRow
        {
            // Seeded with -1 by the constructor. The setter does no bounds check against RowCount
            // or TotalRows.
            get { return (int)ViewState["FActiveRow"]; }
            set { ViewState["FActiveRow"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid hover font color.")]
        public Color HoverFontColor
        {
            get { return (Color)ViewState["FHoverFontColor"]; }
            set { ViewState["FHoverFontColor"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid hover color.")]
        public Color HoverColor
        {
            get { return (Color)ViewState["FHoverColor"]; }
            set { ViewState["FHoverColor"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid background image.")]
        [Editor("System.Web.UI.Design.ImageUrlEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        public string BackgroundImage
        {
            // Seeded with an empty string, so an untouched grid returns "" rather than null.
            get { return (string)ViewState["FBGImage"]; }
            set { ViewState["FBGImage"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set gradient background orientation.")]
        public FOrientation GradientOrientation
        {
            // FOrientation comes from the alias at the top of the file, so this is the
            // Controller.FOrientation type. The constructor seeds it with Horizontal.
            get { return (FOrientation)ViewState["FOrientation"]; }
            set { ViewState["FOrientation"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid background color.")]
        public Color GridBackColor
        {
            get { return (Color)ViewState["FGridBackColor"]; }
            set { ViewState["FGridBackColor"] = value; }
        }

        [Browsable(true)]
        [Category("Appearance")]
        [Description("Set grid gradient background color.")]
        public Color GridBackColorTo
        {
            // Pairs with GridBackColor as the second colour of a gradient. Both start as
            // Color.Empty.
            get { return (Color)ViewState["FGridBackColorTo"]; }
            set { ViewState["FGridBackColorTo"] = value; }
        }


        [Browsable(true)]
        [Category("Layout")]
        [Description("Set default page.")]
        public int StartPage
        {
            get { return (int)ViewState["FStartPage"]; }
            // Values of zero or below are silently dropped. Starting from the default of 1,
            // setting 0 or -3 leaves 1 in place, while setting 4 stores 4.
            set { if (value > 0) ViewState["FStartPage"] = value; }
        }

        [Browsable(true)]
        [Category("Layout")]
        [Description("Set number of rows per page.")]
        public int RowCount
        {
            get { return (int) ViewState["FRowCount"]; }
            // Seeded with 5, the same as TotalRows. Neither setter checks the two against each
            // other.
            set { ViewState["FRowCount"] = value; }
        }

        [Browsable(true)]
        [Category("Layout")]
        [Description("Set total number of rows.")]
        public int TotalRows
        {
            get { return (int) ViewState["FTotalRows"]; }
            set { ViewState["FTotalRows"] = value; }
        }

        [Category("Appearance")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [Editor(typeof(ComboBoxColorCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ArrayList Colors
        {
            // Read-only, and SaveViewState does not write this list to session or view state. Its
            // contents come from markup or code on each request.
            get { return colors; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false), Bindable(false)]
        public BoolList Selected
        {
            get { return selected; }
            // The setter replaces the whole list. LoadViewState and TrackViewState use it to
            // install the copy held in session.
            set { selected = value; }
        }

        [Browsable(false), Bindable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public BoolList DetailStates
        {
            get { return detailStates; }
            // Persisted differently from Selected: SaveViewState turns it into a string with
            // SaveToString and stores it in ViewState, and LoadViewState rebuilds it with
            // LoadFromString.
            set { detailStates = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        public Controller Controller
        {
            get { return controller; }
            // Like the border, image, client event, scroll, row header and editor parts below,
            // this object is not saved by SaveViewState. Its values come from markup or code on
            // every request.
            set { controller = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Borders GridBorders
        {
            // PersistenceMode.Attribute makes the designer write these border settings as
            // attributes on the control tag rather than as a nested element.
            get { return gridBorders; }
            set { gridBorders = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Borders HeaderBorders
        {
            get { return headerBorders; }
            set { headerBorders = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Borders FooterBorders
        {
            get { return footerBorders; }
            set { footerBorders = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Bands Bands
        {
            get { return bands; }
            // Saved to session on every save. The restore code in LoadViewState and TrackViewState
            // writes the field directly and so bypasses this setter.
            set { bands = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Images Images
        {
            get { return images; }
            set { images = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Behavior")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public ClientEvent ClientEvents
        {
            get { return clientEvents; }
            set { clientEvents = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Behavior")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public SortSettings SortSettings
        {
            get { return sortSettings; }
            // Unlike bands, the session restore goes through this setter rather than the field.
            set { sortSettings = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Behavior")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Scroll Scroll
        {
            get { return scroll; }
            set { scroll = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public RowHeader RowHeader
        {
            get { return rowHeader; }
            set { rowHeader = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DatePickerEditor DatePickerEditor
        {
            get { return datePickerEditor; }
            set { datePickerEditor = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTimeEditor DateTimeEditor
        {
            get { return dateTimeEditor; }
            set { dateTimeEditor = value; }
        }

        //Add support for state management in the properties of the object.

        protected override void LoadViewState(object savedState)
        {
            // The base call runs first so that ViewState holds the restored entries, including the
            // DetailStates string read next.
            base.LoadViewState(savedState);
            string state = null;
            state = (string)ViewState["DetailStates"];
            // A null string means the restored bag held no detail entry, and detailStates keeps
            // what it already had.
            if (state != null)
            {
                detailStates.LoadFromString(state);
            }

            // Reads session from the current HTTP context directly, so this code assumes session
            // state is enabled for the request.
            System.Web.SessionState.HttpSessionState s = System.Web.HttpContext.Current.Session;
            // Each key is the grid ID plus a suffix. For an ID of "ASP.default_aspx:Grid1", the
            // bands are read from "ASP.default_aspx:Grid1Bands".
            object so; string gridid = GenerateSessionID();
            // Only bands, sort settings and selection are read again here. A missing entry leaves
            // the field as TrackViewState or the initializer left it.
            so = s[gridid + "Bands"];
            if (so != null) bands = (Bands)so;
            so = s[gridid + "SortCol"];
            if (so != null) SortSettings = (SortSettings)so;
            so = s[gridid + "Selected"];
            if (so != null) Selected = (BoolList)so;
        }

        /// <summary>
        /// Column, band, selection, cell, detail and sort objects are kept in session rather than view
        /// state, so they are held on the server between requests and are not sent to the page.
        /// </summary>
        protected override object SaveViewState()
        {
            // Uses the same GenerateSessionID key prefix as both restore methods, so the key
            // format must stay identical in all three places.
            System.Web.SessionState.HttpSessionState s = System.Web.HttpContext.Current.Session;
            string gridid = GenerateSessionID();
            // Every entry is overwritten on each save, even on a first request with fresh default
            // objects, so the next postback sees exactly this request's objects.
            s[gridid + "Bands"] = bands;
            s[gridid + "Columns"] = columns;
            s[gridid + "Selected"] = Selected;
            // The names are crossed: the allCells field goes under "Cells" and the cells field
            // under "Details". TrackViewState reads them back with the same pairing, so any change
            // must keep both sides matched.
            s[gridid + "Cells"] = allCells;
            s[gridid + "Details"] = cells;
            s[gridid + "SortCol"] = SortSettings;
            // Written before base.SaveViewState so the string is already in the bag when it is
            // serialized. Because tracking is on by now, the entry is marked dirty and saved.
            ViewState["DetailStates"] = detailStates.SaveToString();
            
            return base.SaveViewState();
        }


        /// <summary>
        /// TrackViewState runs during initialization, before LoadViewState, so on a postback session
        /// values are already applied to the fields by the time posted view state is loaded.
        /// </summary>
        protected override void TrackViewState()
        {
            // DetailStates is serialized to a string before tracking begins; SaveViewState writes
            // it again after tracking, so later changes are saved.
            if (detailStates != null) ViewState["DetailStates"] = detailStates.SaveToString();
            // From this call on, the StateBag records changes as dirty, so later writes to
            // ViewState are kept in the saved state.
            base.TrackViewState();
            // On a first request the method stops here, so a fresh page starts from the
            // initializer and constructor defaults even if session still holds objects from an
            // earlier visit.
            if (!Page.IsPostBack) return;
            System.Web.SessionState.HttpSessionState s = System.Web.HttpContext.Current.Session;
            object so; string gridid = GenerateSessionID();
            so = s[gridid + "Bands"];
            if (so != null) bands = (Bands)so;
            so = s[gridid + "Selected"];
            if (so != null) Selected = (BoolList)so;
            so = s[gridid + "Columns"];
            // A missing session entry casts to null, and the null check then leaves the field
            // unchanged.
            WGArrayList wgal = (WGArrayList)so;
            if (wgal != null) columns = wgal;
            so = s[gridid + "Cells"];
            // Sort settings are read straight from session, between fetching the Cells entry and
            // applying it. The order has no effect because each entry is handled on its own.
            if (s[gridid + "SortCol"] != null)
                SortSettings = (SortSettings) s[gridid + "SortCol"];
            ArrayList als = (ArrayList)so;
            if (als != null) allCells = als;
            so = s[gridid + "Details"];
            // The "Details" entry restores the cells field, matching how SaveViewState stored it.
            if (so != null) cells = (ArrayList)so;

        }

        private string primaryText = String.Empty;
        private string secondaryText = String.Empty;

        /// <summary>
        /// Field initializers run before the constructor body, so this list already exists when the
        /// constructor reads its Count and sets its Owner.
        /// </summary>
        private WGArrayList columns = new WGArrayList();
        private ArrayList colors = new ArrayList();
        private BoolList selected = new BoolList();
        /// <summary>
        /// Created empty here so that TrackViewState can serialize it before any view state has
        /// been loaded.
        /// </summary>
        private BoolList detailStates = new BoolList();

        private Controller controller = new Controller();
        private Borders gridBorders = new Borders();
        private Borders headerBorders = new Borders();
        private Borders footerBorders = new Borders();
        private Bands bands = new Bands();
        private Images images = new Images();
        private ClientEvent clientEvents = new ClientEvent();
        private SortSettings sortSettings = new SortSettings();
        private Scroll scroll = new Scroll();
        private RowHeader rowHeader = new RowHeader();
        private DatePickerEditor datePickerEditor = new DatePickerEditor();
        private DateTimeEditor dateTimeEditor = new DateTimeEditor();
        public int propcount = 0;
        public string thefields = "";


        [DefaultValue("")]
        [Category("Data")]
        [Description("The member to bind when the data source is an IListSource such as DataSet.")]
        public virtual string DataMember
        {
            get
            {
                // An unset member returns String.Empty rather than null. A fresh control therefore
                // reports "" until a value is assigned.
                string s = (string)ViewState["DataMember"];
                if (s == null) return String.Empty;
                return s;
            }
            set { ViewState["DataMember"] = value; }
        }

        public AdvWebGrid()
        {
            // These writes happen before tracking starts, so the StateBag does not mark them
            // dirty. They are not serialized into the page and are rebuilt as defaults on every
            // request, while values changed later are saved.
            ViewState["FStartPage"] = 1;
            ViewState["FTotalRows"] = 5;
            // The column list is still empty at this point, so this key is always seeded with 0.
            ViewState["FTotalCols"] = Columns.Count;
            ViewState["FRowCount"] = 5;
            ViewState["FGridBackColorTo"] = Color.Empty;
            ViewState["FOrientation"] = FOrientation.Horizontal;
            // Seeded as an empty string so BackgroundImage never returns null on an untouched
            // grid.
            ViewState["FBGImage"] = "";
            ViewState["FHoverColor"] = Color.Empty;
            ViewState["FHoverFontColor"] = Color.Empty;
            // ActiveRow, EditRow and StretchColumn all start at -1.
            ViewState["FActiveRow"] = -1;
            ViewState["FActiveRowColor"] = Color.Empty;
            ViewState["FActiveRowFontColor"] = Color.Empty;
            ViewState["FEditRowColor"] = Color.Empty;
            ViewState["FEditRowFontColor"] = Color.Empty;
            ViewState["FRowHeight"] = 0;
            ViewState["FHeaderVisible"] = true;
            ViewState["FFooterVisible"] = true;
            ViewState["FDetailRowShow"] = DetailRow.Normal;
            ViewState["FDetailRowHeight"] = 100;
            ViewState["FEditRow"] = -1;
            // Seeds DecimalPoint with a period.
            ViewState["DecP"] = ".";
            ViewState["FDefaultDynEdit"] = "0";
            ViewState["FDefaultDynText"] = "0";
            ViewState["FMouseSelect"] = FMouseSelect.None;
            ViewState["FAlwaysEdit"] = false;
            ViewState["FAutoEdit"] = false;
            ViewState["FSelectColor"] = Color.Empty;
            ViewState["FSelectFontColor"] = Color.Empty;
            ViewState["FGridBackColor"] = Color.Empty;
            ViewState["FStretchColumn"] = -1;
            ViewState["FHeaderStyle"] = FStyle.Flat;
            ViewState["FCachedScript"] = false;
            ViewState["FShowSelect"] = false;
            ViewState["FAdvanceOnReturn"] = false;
            ViewState["FColumnMoving"] = false;
            ViewState["FMoveIndicatorColor"] = Color.Red;
            
            // These three keys have no property in this file. Seeding them means any code reading
            // them finds 0, 0 and false instead of null.
            ViewState["TableScrollTop"] = 0;
            ViewState["TableScrollLeft"] = 0;
            ViewState["AllNodesOpened"] = false;
            ViewState["FGridID"] = 0;            
            // Links the freshly created column list to this grid instance.
            columns.Owner = this;                        
        }

        /// <summary>
        /// Gets a unique session ID for this control.  Allows us to open an arbitrary
        /// number of these controls on a page and maintain independent sessions for each.
        /// </summary>
        /// <returns>A unique session ID for this control.  Identifies this control independently from all other AdvWebGrid controls on the same page.</returns>
        private string GenerateSessionID()
        {
            // Used when the control has no naming container.
            string pageName = "Default";
            if (NamingContainer != null)
            {
                // For a container type that does not override ToString, this gives its type name,
                // for example "ASP.default_aspx".
                pageName = NamingContainer.ToString();
            }
            // With a page named ASP.default_aspx and UniqueID "Grid1" the result is
            // "ASP.default_aspx:Grid1". Different UniqueIDs keep two grids on one page under
            // separate keys.
            return String.Format("{0}:{1}",pageName,UniqueID);
        }


        /// <summary>
        /// Saved to session under "Details" and restored from it on a postback.
        /// </summary>
        private ArrayList cells = new ArrayList();
        /// <summary>
        /// Saved to session under "Cells" and restored from it on a postback.
        /// </summary>
        private ArrayList allCells = new ArrayList();
        public bool ColumnsReady = false;
        
    }
}
