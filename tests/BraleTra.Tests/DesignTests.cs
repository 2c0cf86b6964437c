/*
 * Checks the designer-facing pieces. Option classes save themselves to a string and load back from
 * it, type converters write and read text, and UITypeEditors run against a fake designer service.
 * The round-trip tests change some settings from their defaults and assert that both the changed
 * and the untouched ones come back. The two tests that open WinForms dialogs use DisplayFact and
 * are skipped when no X display is set.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Xunit;

namespace BraleTra.Tests
{
	public class DesignTests
	{
		[Fact]
		public void GlyphsKeepTheirSettingsThroughTheirString()
		{
			// Only Bold and Folder are changed. Italic reading back true shows that an untouched
			// setting survives the round trip.
			Glyphs g = new Glyphs();
			g.Bold = false;
			g.Folder = "img/tb";
			Glyphs back = new Glyphs();
			back.LoadFromString(g.SaveToString());
			Assert.False(back.Bold);
			Assert.True(back.Italic);
			Assert.Equal("img/tb", back.Folder);
		}

		[Fact]
		public void DatePickerGlyphsAndEventsKeepTheirTextsThroughTheirString()
		{
			GlyphImages g = new GlyphImages();
			g.NextMonth = "n.gif";
			g.PrevYear = "py.gif";
			GlyphImages back = new GlyphImages();
			back.LoadFromString(g.SaveToString());
			Assert.Equal("n.gif", back.NextMonth);
			// NextYear is never set and reads back as an empty string.
			Assert.Equal("", back.NextYear);
			Assert.Equal("py.gif", back.PrevYear);
			ClientEvents e = new ClientEvents();
			e.DateClick = "picked(day)";
			e.PrevYearClick = "back()";
			ClientEvents eback = new ClientEvents();
			eback.LoadFromString(e.SaveToString());
			Assert.Equal("picked(day)", eback.DateClick);
			Assert.Equal("back()", eback.PrevYearClick);
		}

		[Fact]
		public void FormulaPartsKeepControlAndTokenThroughTheirString()
		{
			// Two parts are saved, and the checks on index 1 show that both order and each part's
			// Control and Token survive the round trip.
			CLArrayList parts = new CLArrayList();
			FormulaPart p = new FormulaPart();
			p.Control = "price";
			p.Token = "A";
			parts.Add(p);
			p = new FormulaPart();
			p.Control = "qty";
			p.Token = "B";
			parts.Add(p);
			CLArrayList back = new CLArrayList();
			back.LoadFromString(parts.SaveToString());
			Assert.Equal(2, back.Count);
			Assert.Equal("qty", ((FormulaPart)back[1]).Control);
			Assert.Equal("B", ((FormulaPart)back[1]).Token);
		}

		[Fact]
		public void CreditCardTypesKeepTheirFlagsThroughTheirString()
		{
			CreditCardTypes c = new CreditCardTypes();
			// VISA is turned off and JCB on, while MasterCard is left alone and reads back true.
			c.ccVISA = false;
			c.ccJCB = true;
			CreditCardTypes back = new CreditCardTypes();
			back.LoadFromString(c.SaveToString());
			Assert.False(back.ccVISA);
			Assert.True(back.ccJCB);
			Assert.True(back.ccMasterCard);
		}

		[Fact]
		public void MarginReadsBackTheTextItsConverterWrites()
		{
			TypeConverter conv = TypeDescriptor.GetConverter(typeof(Margin));
			// The converter writes the sides as Top, Right, Bottom, Left. Margin(1, 2, 3, 4) has
			// Left 1, Right 2, Top 3 and Bottom 4, so the text is "3, 2, 4, 1", and parsing it
			// restores each side.
			string s = conv.ConvertToInvariantString(new Margin(1, 2, 3, 4));
			Assert.Equal("3, 2, 4, 1", s);
			Margin m = (Margin)conv.ConvertFromInvariantString(s);
			Assert.Equal(1, m.Left);
			Assert.Equal(2, m.Right);
			Assert.Equal(3, m.Top);
			Assert.Equal(4, m.Bottom);
		}

		[DisplayFact]
		public void RowCountValuesKeepTheirValuesThroughTheirEditorLeftUnedited()
		{
			Controller c = new Controller();
			c.RowCountValues.Add(new ListItem("10 rows", "10"));
			c.RowCountValues.Add(new ListItem("20 rows", "20"));
			// OkDesigner closes the RowCountValues editor's dialog with OK and nothing changed, so
			// both items must come back with their Text and Value intact.
			UITypeEditor ed = (UITypeEditor)TypeDescriptor.GetProperties(c)["RowCountValues"].GetEditor(typeof(UITypeEditor));
			OkDesigner d = new OkDesigner();
			ed.EditValue(d, d, c.RowCountValues);
			Assert.Equal(2, c.RowCountValues.Count);
			Assert.Equal("20 rows", c.RowCountValues[1].Text);
			Assert.Equal("20", c.RowCountValues[1].Value);
		}

		[DisplayFact]
		public void CollectionEditorsAddItemsThatFitTheirPlace()
		{
			AdvWebGrid grid = new AdvWebGrid();
			OkDesigner d = new OkDesigner();
			// Instance is the grid, and the column created by the editor's Add must report that
			// same grid as its Owner.
			d.Instance = grid;
			((UITypeEditor)TypeDescriptor.GetProperties(grid)["Columns"].GetEditor(typeof(UITypeEditor))).EditValue(d, d, grid.Columns);
			Assert.Same(grid, ((Column)d.Added).Owner);
			OutlookPanel panel = new OutlookPanel();
			((UITypeEditor)TypeDescriptor.GetProperties(panel)["Items"].GetEditor(typeof(UITypeEditor))).EditValue(d, d, panel.Items);
			Assert.IsType<OutlookItem>(d.Added);
		}

		// A designer whose dialogs are closed with OK and nothing changed; a collection dialog has
		// its Add pressed once first.
		class OkDesigner : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			/// <summary>
			/// Holds the item created by the last collection dialog's Add.
			/// </summary>
			public object Added;
			public IContainer Container { get { return null; } }
			public object Instance { get; set; }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			/// <summary>
			/// Returns itself for every service type, so editors get this object as their
			/// IWindowsFormsEditorService.
			/// </summary>
			public object GetService(Type t) { return this; }
			public void CloseDropDown() { }
			public void DropDownControl(System.Windows.Forms.Control c) { }
			public DialogResult ShowDialog(Form f)
			{
				// Collection editor forms have the non-public CollectionItemType and
				// CreateInstance. Calling CreateInstance with that type once stands in for
				// pressing Add. A dialog without the property is just closed with OK.
				PropertyInfo itemType = f.GetType().GetProperty("CollectionItemType", BindingFlags.Instance | BindingFlags.NonPublic);
				if (itemType != null)
					Added = f.GetType().GetMethod("CreateInstance", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { itemType.GetValue(f, null) });
				return DialogResult.OK;
			}
		}

		// Mono's WinForms builds no control without an X server.
		class DisplayFactAttribute : FactAttribute
		{
			/// <summary>
			/// Skip is set only when DISPLAY is unset.
			/// </summary>
			public DisplayFactAttribute() { if (Environment.GetEnvironmentVariable("DISPLAY") == null) Skip = "needs an X display"; }
		}

		[Fact]
		public void GridOptionConvertersShowTheDesignerASummaryAndTheirParts()
		{
			// SaveToString gives the summary the designer shows: Both is "Top & bottom position".
			// A Scroll that is Persistent but not enabled reads only "Disabled", and once enabled
			// it lists "Enabled, Persistent".
			Controller c = new Controller();
			c.Position = Controller.ControlPos.Both;
			Assert.Equal("Top & bottom position", c.SaveToString());
			Scroll sc = new Scroll();
			sc.Persistent = true;
			Assert.Equal("Disabled", sc.SaveToString());
			sc.Enable = true;
			Assert.Equal("Enabled, Persistent", sc.SaveToString());
			// The Borders converter exposes sub-properties such as Width for the designer to
			// expand.
			Assert.NotNull(TypeDescriptor.GetConverter(typeof(Borders)).GetProperties(new Borders())["Width"]);
		}
	}
}
