/*
 * Holds two script strings for a date picker's focus events and serializes both under the names
 * FocusLeave and FocusEnter.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing.Design;

namespace BraleTra
{
    [Serializable]
    public class DatePickerClientEvents : ClientEvents, ISerializable
    {
        /// <summary>
        /// Both default to empty, so a new instance serializes empty strings rather than null.
        /// </summary>
        private string focusLeave = string.Empty;
        private string focusEnter = string.Empty;

        public DatePickerClientEvents()
		{
		}
		/// <summary>
		/// Reads the same names GetObjectData writes; if either name is missing, GetString throws.
		/// </summary>
		protected DatePickerClientEvents(SerializationInfo info, StreamingContext context)
		{
            this.focusLeave = info.GetString("FocusLeave");
            this.focusEnter = info.GetString("FocusEnter");
        }

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
            info.AddValue("FocusLeave", this.focusLeave);
            info.AddValue("FocusEnter", this.focusEnter);
        }

        /// <summary>
        /// The script enclosed within DatePicker fires every time the DatePicker loses focus.
        /// </summary>
		[Description("Script executed when the DatePicker editor lost focus."),
		NotifyParentProperty(true),
        ScriptEventParam("function FocusLeave(ctrl)"),
        EditorAttribute(typeof(BraleTra.Design.StringEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public string FocusLeave
		{
			get
			{
				return focusLeave;
			}
			set
			{
				focusLeave = value;
			}
		}

        /// <summary>
        /// THe script enclosed within DatePicker fires every time the DatePicker receives focus.
        /// </summary>
		[Description("Script executed when the DatePicker editor gets focus."),
		NotifyParentProperty(true),
        ScriptEventParam("function FocusEnter(ctrl)"),
        EditorAttribute(typeof(BraleTra.Design.StringEditor), 
		typeof(System.Drawing.Design.UITypeEditor))
		]
		public string FocusEnter
		{
			get
			{
				return focusEnter;
			}
			set
			{
				focusEnter = value;
			}
		}

	}
}
