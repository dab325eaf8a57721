using System.Collections;

namespace HierarchicalChartLib
{
	/// <summary>
	/// Represents a group or collection of ShapeText Objet
	/// </summary>
	public class ShapeTextCollection:CollectionBase
	{
		/// <summary>
		/// Appends a caption; order of insertion is the order of reading.
		/// </summary>
		public int Add(ShapeText txt)
		{
			return InnerList.Add(txt) ;
		}

		public ShapeText this [int index]
		{
			get
			{
				return InnerList[index] as ShapeText;
			}
		}
	}
}
