/*
 * Holds connections in an untyped list, with a typed Add and a typed indexer over it.
 */
using System.Collections;

namespace HierarchicalChartLib
{
	/// <summary>
	/// Zusammenfassung für ConnectionCollection.
	/// </summary>
	public class ConnectionCollection:CollectionBase
	{

		public int Add(Connection con)
		{
			return InnerList.Add(con) ;
		}

		public Connection this [int index]
		{
			get
			{
				return InnerList[index] as Connection;
			}
		}

		public void Remove(Connection con)
		{
			InnerList.Remove(con);
		}

		/// <summary>
		/// Matches both ends by reference in either order, removes only the first match, then
		/// stops.
		/// </summary>
		public void Remove(ShapeBase one, ShapeBase two)
		{
			for(int count=0;count < InnerList.Count;count++)
			{
				if(   this[count].From == one  && this[count].To == two ||
					this[count].From == two  && this[count].To == one )
				{
					InnerList.RemoveAt(count);
					break;
				}
			}
		}
	}
}
