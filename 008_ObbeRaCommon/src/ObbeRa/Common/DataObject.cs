using System;
using System.Reflection;

namespace ObbeRa.Common
{
	/// <summary>
	/// Row wrapper around a data item, read by column name through the item's public properties
	/// and fields.
	/// </summary>
	public class DataObject : IDataObjectSource
	{
		private readonly object  m_objDataSource;

		public DataObject( object objDataSource )
		{
			m_objDataSource = objDataSource;
		}

		/// <summary>
		/// The wrapped item.
		/// </summary>
		public object  DataSource  { get { return m_objDataSource; } }

		public string  GetString( string strColumnName )  { return GetString( m_objDataSource, strColumnName ); }

		/// <summary>
		/// Text of the public property or field named strColumnName (case ignored); "" when the
		/// object has none.
		/// </summary>
		public static string  GetString( object obj, string strColumnName )
		{
			if ( obj == null || string.IsNullOrEmpty( strColumnName ) )
				return "";

			BindingFlags  eFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
			Type  objType = obj.GetType();
			PropertyInfo  objProperty = objType.GetProperty( strColumnName, eFlags );
			if ( objProperty != null && objProperty.GetIndexParameters().Length == 0 )
				return cString.Normalize( objProperty.GetValue( obj, null ) );

			FieldInfo  objField = objType.GetField( strColumnName, eFlags );
			if ( objField != null )
				return cString.Normalize( objField.GetValue( obj ) );

			return "";
		}
	}
}
