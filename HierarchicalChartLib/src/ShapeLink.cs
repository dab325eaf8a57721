/*
 * Describes a link area on a shape: an image URL or a colour, a script, a tooltip and its bounds.
 */
namespace HierarchicalChartLib
{
	/// <summary>
	/// Summary description for ShapeLink.
	/// </summary>
	/// 
	public class ShapeLink
	{
		public string ImageUrl	="";
		public string Script	="";
		public string Tooltip	="";
		public string Color		="";
		public int X			=0;
		public int Y			=0;
		public int Width		=0;
		public int Height		=0;
		public int rX			=0;
		public int rY			=0;

	

		public ShapeLink(string imageUrl,string script,string tooltip,int x,int y,int width, int height)
		{
			ImageUrl = imageUrl;
			Script = script;
			Tooltip = tooltip;
			X = x;
			Y = y;
			Width = width;
			Height = height;
            // The image overload sets rX and rY to -1 and leaves Color empty; the colour overload
            // takes rX and rY from its arguments and sets ImageUrl to empty.
            rX = -1;
            rY = -1;
		}
		public ShapeLink(string color, string script, string tooltip, int x, int y, int rx, int ry, int width, int height)
		{
			Color = color;
			Script = script;
			Tooltip = tooltip;
			X = x;
			Y = y;
			rX = rx;
			rY = ry;
			Width = width;
			Height = height;
			ImageUrl = "";
			
		}
	}
}
