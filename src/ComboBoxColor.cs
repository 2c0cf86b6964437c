using System;
using System.ComponentModel.Design;
using System.Drawing;

namespace BraleTra
{
	/// <summary>A colour offered by the grid's colour combo: the colour, its name and its text colour.</summary>
	public class ComboBoxColor
	{
		private Color color = Color.Empty;
		private string colorName = "";
		private Color textColor = Color.Black;

		public Color Color
		{
			get { return color; }
			set { color = value; }
		}

		public string ColorName
		{
			get { return colorName; }
			set { colorName = value; }
		}

		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; }
		}
	}

	/// <summary>
	/// Editor of the grid's Colors collection
	/// </summary>
	public class ComboBoxColorCollectionEditor : CollectionEditor
	{
		public ComboBoxColorCollectionEditor(Type type) : base(type) {}

		protected override Type CreateCollectionItemType()
		{
			return typeof(ComboBoxColor);
		}
	}
}
