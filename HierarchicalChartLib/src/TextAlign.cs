/*
 * Three text alignments, numbered 0 to 2; shape text checks for Middle.
 */
namespace HierarchicalChartLib
{
	public enum TextAlign : int
	{
		Start = 0,
		Middle = 1,
		End = 2
	}
}
