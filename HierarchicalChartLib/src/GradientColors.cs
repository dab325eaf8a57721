/*
 * Holds two colour strings and a name; InsertGradient writes them as gradient stops.
 */
namespace HierarchicalChartLib
{
	public class GradientColors
	{
		public string color1;
		public string color2;
		public string colorname;

		public GradientColors(string col1,string col2,string colname)
		{
			color1 = col1;
			color2 = col2;
			colorname = colname;
		}
	}
}
