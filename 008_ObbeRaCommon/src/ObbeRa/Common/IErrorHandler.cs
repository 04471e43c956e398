using System;

namespace ObbeRa.Common
{
	/// <summary>
	/// Receives exceptions raised by background work.
	/// </summary>
	public interface IErrorHandler
	{
		void  HandleError( Exception e );
	}
}
