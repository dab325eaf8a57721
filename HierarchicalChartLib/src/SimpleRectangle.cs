namespace HierarchicalChartLib
{
	/// <summary>
	/// Summary description for SimpleRectangle.
	/// </summary>
	public class SimpleRectangle: ShapeBase
	{
		/// <summary>
		/// The concrete shape type that AddChild(string) creates.
		/// </summary>
		public SimpleRectangle()
		{
		}
	}
}
