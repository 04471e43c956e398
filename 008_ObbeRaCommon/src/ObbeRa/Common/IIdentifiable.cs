using System;

namespace ObbeRa.Common
{
	/// <summary>
	/// Object with a Guid identity.
	/// </summary>
	public interface IIdentifiable
	{
		Guid  Id  { get; }
	}
}
