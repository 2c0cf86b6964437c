/*
 * Typed SideNavPanel wrapper over BaseCollection; typed members pass straight to the base, and
 * setting Owner pushes the new owner onto every held panel.
 */
using System;


namespace BraleTra
{
	[Serializable]
	public class SideNavPanelCollection : BaseCollection, ICloneable
	{

        public SideNavPanelCollection()
		{
		}

		
		public SideNavPanelCollection(object owner) : base(owner)
		{
		}


		override protected string BaseName
		{
			get
			{
				return("Panel");
			}
		}


		public override object Owner
		{
			get
			{
				return(base.Owner);
			}
			set
			{
				// Only a changed owner is pushed down, and each panel gets it cast to SideNavBar.
				if(base.Owner != value)
				{
					base.Owner = value;
					foreach(SideNavPanel item in this)
					{
						item.Owner = (SideNavBar)value;
					}
				}
			}
		}

		
		public int Add(SideNavPanel value)
		{
			return(base.Add(value));
		}


		public void AddRange(SideNavPanel[] values)
		{
			SetRangeUpdate(true);
			try
			{
				foreach(SideNavPanel value in values)
				{
					this.Add(value);
				}
			}
			finally
			{
				// Reset in finally, so range-update mode ends even if an Add throws.
				SetRangeUpdate(false);
			}
		}


		public object Clone()
		{
			SideNavPanelCollection coll = new SideNavPanelCollection();

			// Owner is set while the copy is still empty; each panel's own Clone result is then
			// added in order.
			coll.Owner = Owner;

			for(int i=0; i<this.Count; i++)
			{
				coll.Add(((SideNavPanel)(this[i])).Clone());
			}

			return(coll);
		}


		public bool Contains(SideNavPanel value)
		{
			return(base.Contains(value));
		}
		
		
		public int IndexOf(SideNavPanel value)
		{
			return(base.IndexOf(value));
		}
		
		
		public void Insert(int index, SideNavPanel value)
		{
			base.Insert(index, value);
		}
		
		
		public void Remove(SideNavPanel value)
		{
			base.Remove(value);
		}


		public SideNavPanel Item(int Index)
		{
			// Out-of-range gives null rather than throwing: with Count 3, Item(3) and Item(-1)
			// both return null.
			if(Index >= 0 && Index < Count)
			{
				return((SideNavPanel)(this[Index]));
			}
			else
			{
				return(null);
			}
		}
	}
}
