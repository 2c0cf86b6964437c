/*
 * Event data carrying a single settable flag, exposed as EditMode.
 */
using System;
namespace BraleTra
{
	public class BoolEventArgs : EventArgs
	{
		private bool _EditMode;
		public BoolEventArgs(bool EditMode)
		{
			_EditMode = EditMode;
		}

		public bool EditMode
		{
			get {return _EditMode;}
			set {this._EditMode = value;}
		}
	}
}
