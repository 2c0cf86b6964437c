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
}
