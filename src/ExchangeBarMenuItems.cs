/*
 * Typed menu-item list built on CollectionBase. Remove ignores an out-of-range index, so Remove(3)
 * on three items does nothing, while Item casts directly and lets a bad index throw.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using System.Collections;

namespace BraleTra 
{	
    [
    DefaultProperty("Item"), 
    ParseChildren(true)
    ]
    public class ExchangeBarMenuItems : CollectionBase 
    {
        public void Add(ExchangeBarMenuItem aMenuItem)
        {
            List.Add(aMenuItem);
        }

        public void Remove(int index)
        {
            if (index < Count && index >= 0)
                List.RemoveAt(index);
        }

        public ExchangeBarMenuItem Item(int Index)
        {
            return (ExchangeBarMenuItem)List[Index];
        }
	}
}
