/*
 * Wraps the base collection with panel-typed add, insert, lookup and remove members, and keeps
 * each panel's Owner pointing at the same bar as the collection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace BraleTra
{
	[Serializable]
	public class ExchangePanelCollection : BaseCollection
	{
		public ExchangePanelCollection() : base()
		{
		}

		public ExchangePanelCollection(object owner) : base(owner)
		{
		}

		protected override string BaseName
		{
			get
			{
				return "Panel";
			}
		}

		public override object Owner
		{
			get
			{
				return base.Owner;
			}
			set
			{
				// Assigning the same owner again does nothing. When the collection holds panels, a
				// non-null owner that is not an ExchangeBar throws InvalidCastException in the
				// loop, after the base owner has already changed.
				if (base.Owner != value)
				{
					base.Owner = value;
					foreach (ExchangePanel panel in this)
					{
						panel.Owner = (ExchangeBar)value;
					}
				}
			}
		}

		#region "members to cast base collection to a typed collection"
		public int Add(ExchangePanel value)
		{
			return base.Add(value);
		}

		public void AddCollection(ExchangePanelCollection panels)
		{
			if (panels == null)
				throw new ArgumentNullException("panels", "The panels parameter may not be null.");

			for(int i = 0; i < panels.Count; i++)
				base.Add(panels[i]);
		}

		public void AddRange(ExchangePanel[] values)
		{
			// The enumerating flag is cleared in the finally block, so it is reset even if an Add
			// throws partway through.
			base.SetEnumerating(true);
			try
			{
				foreach(ExchangePanel panel in values)
				{
					this.Add(panel);
				}
			}
			finally
			{
				base.SetEnumerating(false);
			}
		}

		public bool Contains(ExchangePanel value)
		{
			return base.Contains(value);
		}

		public int IndexOf(ExchangePanel value)
		{
			return base.IndexOf(value);
		}

		public void Insert(int index, ExchangePanel value)
		{
			base.Insert(index, value);
		}

		public void Remove(ExchangePanel value)
		{
			base.Remove(value);
		}

		public ExchangePanel Item(int Index)
		{
			// An index at or past Count returns null instead of throwing.
			if (Index < Count)
			{
				return (ExchangePanel)this[Index];
			}
			else
			{
				return null;
			}
		}
		#endregion
	}
}
