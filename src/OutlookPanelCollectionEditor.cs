using System;
using System.ComponentModel.Design;

namespace BraleTra
{
    /// <summary>
    /// Collection editor whose New button creates OutlookPanel instances.
    /// </summary>
    public class OutlookPanelCollectionEditor : CollectionEditor
    {
        public OutlookPanelCollectionEditor(Type type) : base(type) {}

        protected override Type CreateCollectionItemType()
        {
            return typeof(OutlookPanel);
        }
    }

    /// <summary>
    /// Collection editor whose New button creates OutlookItem instances.
    /// </summary>
    public class OutlookItemCollectionEditor : CollectionEditor
    {
        public OutlookItemCollectionEditor(Type type) : base(type) {}

        protected override Type CreateCollectionItemType()
        {
            return typeof(OutlookItem);
        }
    }
}
