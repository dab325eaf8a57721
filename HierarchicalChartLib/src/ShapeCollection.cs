/*
 * Holds shapes in an untyped list, with lookups by position or by UID string.
 */
using System.Collections;

namespace HierarchicalChartLib
{
	/// <summary>
	/// Represents a group or collection of ShapeBaseObjet
	/// </summary>
	public class ShapeCollection:CollectionBase
	{
		public int Add(ShapeBase shape)
		{
			return InnerList.Add(shape);
		}

		public ShapeBase this [int index]
		{
			get
			{
				return InnerList[index] as ShapeBase;
			}
		}

		/// <summary>
		/// Searches in order comparing UID.ToString() and returns the first match, or null if none
		/// matches.
		/// </summary>
		public ShapeBase this [string uid]
		{
			get
			{
				for(int count=0;count<InnerList.Count;count++)
					if(this[count].UID.ToString()==uid)
						return this[count];
				return null;
			}
		}
	
		public void Remove(ShapeBase shape)
		{
			InnerList.Remove(shape);
		}
	}
}
