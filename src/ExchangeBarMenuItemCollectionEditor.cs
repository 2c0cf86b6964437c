/*
 * Design-time collection editor whose item type is ExchangeBarMenuItem, whatever collection type
 * its constructor receives.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

namespace BraleTra 
{	
    public class ExchangeBarMenuItemCollectionEditor : CollectionEditor
    {
        public ExchangeBarMenuItemCollectionEditor(Type type) : base(type) {}

        protected override Type CreateCollectionItemType()
        {
            return typeof(ExchangeBarMenuItem);
        }

    }
}
