/*
 * Declares an attribute that holds one parameter string for script events, and a small wrapper
 * that sends text to the Windows debug output through kernel32's OutputDebugString.
 */
using System;
using System.Runtime.InteropServices;

namespace BraleTra
{
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
	public class ScriptEventParam : Attribute
	{
		private string prms = string.Empty;

		public ScriptEventParam(string Params)
		{
			this.ScriptParameters = Params;
		}

		public string ScriptParameters
		{
			set{prms = value;}
			get{return prms;}
		}
	}

	public class BRIRENEXDebug
	{
		[DllImport("kernel32.dll")]
		public static extern int OutputDebugString(
					string str
					);
		
		public BRIRENEXDebug()
		{
		}

		public void DbgOut(string s)
		{
			OutputDebugString(s);
		}
	}
}
