/*
 * Holds the data of one selectable entry as plain settable fields: a colour, an image URL, a name,
 * display text, a value and a hint, plus a size and a kind taken from the two nested enums. No
 * property checks or reacts to what it is given. Every string starts empty, the colour starts as
 * Color.Empty, the size as Normal and the kind as Color.
 */
using System;
using System.Drawing;

namespace BraleTra
{
    /// <summary>
    /// An item of an AdvSelector popup: a colour, a font, an image or a custom value.
    /// </summary>
    public class AdvSelectorItem
    {
        public enum ItemSize
        {
            Normal,
            Full
        }

        public enum ItemType
        {
            Font,
            Color,
            Custom,
            Image
        }

        private Color _color = Color.Empty;
        private string _imageurl = string.Empty;
        private string _name = string.Empty;
        private string _text = string.Empty;
        private string _value = string.Empty;
        private string _hint = string.Empty;
        private ItemSize _size = ItemSize.Normal;
        private ItemType _type = ItemType.Color;
        /// <summary>
        /// The one-argument constructor or the Owner setter fills this back reference; the
        /// parameterless constructor leaves it null.
        /// </summary>
        private AdvSelector _owner;

        public AdvSelectorItem()
        {
        }

        /// <summary>
        /// AdvSelectorItemCollectionEditor creates items through this constructor, passing the
        /// AdvSelector being edited.
        /// </summary>
        public AdvSelectorItem(AdvSelector owner)
        {
            _owner = owner;
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public string ImageUrl
        {
            get { return _imageurl; }
            set { _imageurl = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string Hint
        {
            get { return _hint; }
            set { _hint = value; }
        }

        public ItemSize Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public ItemType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public AdvSelector Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }
    }
}
