/*
 * Typed wrapper over an untyped list of ShapeLink objects; Add returns the new item's index.
 */
using System.Collections;

namespace HierarchicalChartLib
{
	/// <summary>
	/// Summary description for ShapeLinkCollection.
	/// </summary>
	public class ShapeLinkCollection:CollectionBase
	{
		public int Add(ShapeLink link)
		{
			return InnerList.Add(link);
		}

		public ShapeLink this [int index]
		{
			get
			{
				return InnerList[index] as ShapeLink;
			}
		}
	}
}
