using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace BraleTra
{
    /// <summary>
    /// One form control that AutoFormFill watches and fills, named by its ID.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ControlItem
    {
        private string control = string.Empty;
        private AutoFormFill owner;

        [NotifyParentProperty(true), Description("ID of the form control."),
        Editor(typeof(BraleTra.Design.AutoFormFillControlEditor), typeof(UITypeEditor))]
        public string Control { get { return control; } set { control = value; } }

        /// <summary>
        /// The AutoFormFill whose page the control editor lists controls from.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AutoFormFill Owner { get { return owner; } set { owner = value; } }
    }

    public class ControlItemCollection : CollectionBase
    {
        /// <summary>
        /// The page parser learns the item type of markup entries from this indexer.
        /// </summary>
        public ControlItem this[int index]
        {
            get { return (ControlItem)List[index]; }
        }

        public void Add(ControlItem item)
        {
            List.Add(item);
        }
    }

    public class ControlItemCollectionEditor : CollectionEditor
    {
        public ControlItemCollectionEditor(Type type) : base(type) {}

        protected override Type CreateCollectionItemType()
        {
            return typeof(ControlItem);
        }

        /// <summary>
        /// A new item gets the edited AutoFormFill as its owner, so its control can be picked.
        /// </summary>
        protected override object CreateInstance(Type itemType)
        {
            ControlItem item = (ControlItem)base.CreateInstance(itemType);
            item.Owner = Context.Instance as AutoFormFill;
            return item;
        }
    }
}
