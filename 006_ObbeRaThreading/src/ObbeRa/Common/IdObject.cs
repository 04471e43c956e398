/*
 * Gives objects a string Id held in a ThreadVar, so every read and write of it passes through that
 * variable's lock. The Id is also returned as the dictionary key. UniquelyIdentifiable assigns a
 * fresh upper-case GUID string when it is built and bases equality and hashing on that Id.
 */
using System;
using ObbeRa.Threading;

namespace ObbeRa.Common 
{
	/// <summary>
	/// defines an object with an Id
	/// </summary>
    public class IdObject : IDictionaryEntry<string>
	{
		/********** Data **********/
        private readonly ThreadVar<string> m_idObject = new ThreadVar<string>();

		/********** Constructor **********/
		public IdObject( string strId )
		{
			m_idObject.Value = strId;
		}

        protected IdObject()
        {
        }

		/********** Interface **********/
		public string Id
		{
			get { return m_idObject.Value; }
		}

        protected void SetId(string strId)
        {
            m_idObject.Value = strId;
        }

		/********** Overrides **********/
		#region IDictionaryEntry Members

		public virtual string Key( int i )
		{
			// Every index i returns the same key, the Id.
			return Id;
		}

		#endregion
	}

	/// <summary>
	/// provides a guid to uniquely identify an object
	/// </summary>
	public class UniquelyIdentifiable : IdObject
	{
		/********** Constructor **********/
		public UniquelyIdentifiable()
		{
			// Upper-casing here matches the ToUpper applied to the other side in Equals, so a
			// lower-case GUID string can still compare equal.
			SetId( System.Guid.NewGuid().ToString().ToUpper() );
		}

		/********** Overrides **********/
		public override bool Equals( object obj )
		{
			if( obj == null )
				return this == null;

			else if( obj is UniquelyIdentifiable )
				return ( obj as UniquelyIdentifiable ).Id == Id;

			// A non-UniquelyIdentifiable argument is compared through the upper-cased result of
			// Normalized() against the Id.
			return obj.Normalized().ToUpper() == Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}
	}
}
