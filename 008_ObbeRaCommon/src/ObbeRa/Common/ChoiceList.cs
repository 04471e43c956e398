/*
 * Keeps IChoice items in the order they were added; the two-string Add wraps the id and caption in
 * a Choice. Duplicates and nulls are stored as given, and GetByIndex throws outside 0 to Count-1.
 */
using System.Collections;
using System.Collections.Generic;

namespace ObbeRa.Common
{
	/// <summary>
	/// Ordered list of choices, readable by position.
	/// </summary>
	public class ChoiceList : IEnumerable
	{
		private readonly List<IChoice>  m_aChoices = new List<IChoice>();

		public ChoiceList()
		{
		}

		public void  Add( IChoice objChoice )  { m_aChoices.Add( objChoice ); }
		public void  Add( string strId, string strCaption )  { m_aChoices.Add( new Choice( strId, strCaption ) ); }

		public int  Count  { get { return m_aChoices.Count; } }
		public IChoice  GetByIndex( int i )  { return m_aChoices[ i ]; }

		public IEnumerator  GetEnumerator()  { return m_aChoices.GetEnumerator(); }
	}
}
