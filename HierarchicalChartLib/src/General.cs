using System;
using System.Text.RegularExpressions;
namespace HierarchicalChartLib
{
    /// <summary>
    /// Summary description for General.
    /// </summary>
    /// 
    public class General
    {
        public General()
        {
        }

        /// <summary>
        /// Builds one script line per shape and, as a side effect, widens the chart bounds held on
        /// GAbs to cover every shape. Bounds only grow, so reset them before calling again.
        /// </summary>
        public static string getNodeValues(GraphAbstract GAbs)
        {
            string str_eleOrgData = "";
            for (int count = 0; count < GAbs.Shapes.Count; count++)
            {
                ShapeBase shp = GAbs.Shapes[count];
                ShapeCollection Childnodes = shp.childNodes;

                string Childnodeids = "";
                for (int subcount = 0; subcount < Childnodes.Count; subcount++)
                {
                    // Child ids are joined with "@", for example "G1@G2"; an empty string means no
                    // children.
                    Childnodeids += (Childnodeids == "" ? "" : "@") + Childnodes[subcount].Id.ToString();
                }


                str_eleOrgData = str_eleOrgData
                    + "myshapes[" + count + "]  = new Array ( \""
                    + GAbs.Shapes[count].Id.ToString() + "\", \""
                    + Childnodeids + "\", \""
                    + GAbs.Shapes[count].Height.ToString() + "\", \""
                    + GAbs.Shapes[count].Width.ToString() + "\", \""
                    + GAbs.Shapes[count].X.ToString() + "\", \""
                    + GAbs.Shapes[count].Y.ToString() + "\",\""
                    + GAbs.Shapes[count].Visible.ToString().ToLower() + "\", \""
                    + GAbs.Shapes[count].Expanded.ToString().ToLower() + "\", \""
                    + GAbs.Shapes[count].Level.ToString()
                    + "\")\r\n";
                //Setting the chart boundaries
                //--------------------------------------
                //if chart height is less the this shape's vertical cordinate  
                if (GAbs.ChartHeight < (GAbs.Shapes[count].Y + GAbs.Shapes[count].Height))
                    GAbs.ChartHeight = (GAbs.Shapes[count].Y < 0 ? 0 : GAbs.Shapes[count].Y) + GAbs.Shapes[count].Height;

                //if chart Width is less the this shape's horizontal cordinate  
                int X = 0;
                // Negative X is treated as zero for the width, so shapes left of the origin do not
                // shrink the chart; ChartLeft records them instead.
                if (GAbs.Shapes[count].X >= 0)
                    X = GAbs.Shapes[count].X;

                if (GAbs.ChartWidth < (X + GAbs.Shapes[count].Width))
                    GAbs.ChartWidth = X + GAbs.Shapes[count].Width;

                //Chart's Left CoRDINATE
                //If this shape's X cordinate is less that the earlier
                //abstract Left Chart cordinate then the new is modified
                if (GAbs.ChartLeft > GAbs.Shapes[count].X)
                    GAbs.ChartLeft = GAbs.Shapes[count].X;

                //Chart's Top CoRDINATE
                //If this shape's Y(top) cordinate is less that the earlier
                //abstract Top Chart cordinate then the new is modified

                if (GAbs.ChartTop > GAbs.Shapes[count].Top)
                    GAbs.ChartTop = GAbs.Shapes[count].Top;

            }

            // A negative left edge gets a 10 pixel margin, and the width grows by the same 10 to
            // keep the right edge in place.
            if (GAbs.ChartLeft < 0)
            {
                GAbs.ChartLeft -= 10;//leaving some space at left
                GAbs.ChartWidth += 10;
            }
            return str_eleOrgData;
        }

        /// <summary>
        /// Splits on single spaces and starts a new line when the running length would reach
        /// Wraplength. The result always begins with a space or a line break, and spaces are not
        /// counted, so a line can run past Wraplength. A word longer than the limit gets a line to
        /// itself.
        /// </summary>
        public static string wrapText(string text, int Wraplength)
        {
            String[] str = Regex.Split(text, @" ");
            string returnText = "";
            int lineLength = 0;
            for (int Count = 0; Count < str.Length; Count++)
            {
                if (lineLength + str[Count].Length < Wraplength)
                {
                    returnText = returnText + " " + str[Count];
                    lineLength += str[Count].Length;
                }
                else
                {
                    lineLength = str[Count].Length;
                    returnText = returnText + "\r\n" + str[Count];
                }
            }
            return returnText;
        }

        /// <summary>
        /// Sets Gradient color for JavaScript
        /// </summary>
        /// <param name="col1">RGB Color to start from</param>
        /// <param name="col2">RGB Color to end with</param>
        /// <param name="colname">null if used with SVG</param>
        /// <returns></returns>
        public static GradientColors GradientColor(string col1, string col2, string colname)
        {
            return new GradientColors(col1, col2, colname);
        }
    }
}
