namespace ObbeRa.Common
{
	/// <summary>
	/// A row object that grids read by column name.
	/// </summary>
	public interface IDataObjectSource
	{
		string  GetString( string strColumnName );
	}
}
