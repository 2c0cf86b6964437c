/*
 * Forwards messages to Trace.WriteLine, formatting them with string.Format when arguments are
 * given.
 */
using System.Diagnostics;

#region Helper Functions

namespace BraleTra
{
	internal class Log
	{
		public static void WriteLine(string msg)
		{
			Trace.WriteLine(msg);
		}

		public static void WriteLine(string msg, params object[] args)
		{
			Trace.WriteLine(string.Format(msg, args));
		}
	}
}
#endregion
