/*
 * Holds one positioned piece of text for a shape: its position, width, alignment, text and
 * tooltip, all set together by the constructor.
 */
namespace HierarchicalChartLib
{
	/// <summary>
	/// Summary description for ShapeText.
	/// </summary>

	public class ShapeText
	{
		public int X=0;
		public int Y=0;
		public int Width=0;		
		public TextAlign Align=TextAlign.Start;
		public string Text="";
		public string Tooltip="";
		public ShapeText(int x,int y, int width,TextAlign align,string text, string tooltip)
		{
			X=x;
			Y=y;
			Width = width;
			Align = align;			
			Text = text;
			Tooltip = tooltip;
		}
	}
}
