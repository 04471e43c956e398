/*
 * Shows an error message box only in DEBUG builds. The Conditional attribute removes calls to
 * either Show overload from other builds, together with the work of building their arguments.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;


namespace ObbeRa.WinForms
{
	public class cDebugMessage
	{
		[ Conditional("DEBUG") ]
		public static void  Show( string strCaption, System.Exception ex )
		{
			MessageBox.Show( ex.Message, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		[ Conditional("DEBUG") ]
		public static void  Show( string strCaption, string strMessage )
		{
			MessageBox.Show( strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
		}
	}
}
