using System.Collections;
using System.Globalization;
using System.Xml;
using HierarchicalChartLib;
using Xunit;

namespace HierarchicalChartLib.Tests
{
	public class SvgTests
	{
		/// <summary>
		/// A root with two children, linked, laid out and rendered the way ChartPage does it.
		/// </summary>
		internal static GraphAbstract TwoChildChart()
		{
			GraphAbstract graph = new GraphAbstract();
			ShapeBase root = new ShapeBase();
			root.Text = "ROOT";
			root.Width = 60;
			root.Height = 30;
			graph.Root = root;
			for(int i = 1; i <= 2; i++)
			{
				ShapeBase child = root.AddChild("CHILD " + i);
				child.Id = "G" + i;
				child.Width = 40;
				child.Height = 30;
				graph.Shapes.Add(child);
				graph.Connections.Add(child.shapeconnection);
			}
			ShapeBase.DrawChart(root, false, 10, 10);
			return graph;
		}

		internal static XmlDocument Render(GraphAbstract graph, bool isExpandable)
		{
			return zalvarelSVG.CreateHierarchicalChart(new ArrayList(), graph, 1, true, false, isExpandable);
		}

		internal static XmlNodeList Select(XmlDocument svg, string xpath)
		{
			XmlNamespaceManager ns = new XmlNamespaceManager(svg.NameTable);
			ns.AddNamespace("s", zalvarelSVG.sXMLNamespace);
			ns.AddNamespace("xlink", "http://www.w3.org/1999/xlink");
			return svg.SelectNodes(xpath, ns);
		}

		static double Attr(XmlDocument svg, string id, string name)
		{
			XmlElement line = (XmlElement)Select(svg, "//s:line[@id='" + id + "']")[0];
			return double.Parse(line.GetAttribute(name), CultureInfo.InvariantCulture);
		}

		[Fact]
		public void ElbowConnectorsRunFromChildAndParentCentresToTheBend()
		{
			GraphAbstract graph = TwoChildChart();
			XmlDocument svg = Render(graph, true);
			ShapeBase root = graph.Root;

			foreach(ShapeBase child in root.ChildNodes)
			{
				double bendY = Attr(svg, child.Id + "L1", "y2");
				Assert.Equal(child.X + child.Width / 2, Attr(svg, child.Id + "L1", "x1"));
				Assert.Equal(child.Y + child.Height / 2, Attr(svg, child.Id + "L1", "y1"));
				Assert.Equal(child.X + child.Width / 2, Attr(svg, child.Id + "L1", "x2"));
				Assert.Equal(root.X + root.Width / 2, Attr(svg, child.Id + "L3", "x1"));
				Assert.Equal(root.Y + root.Height / 2, Attr(svg, child.Id + "L3", "y1"));
				Assert.Equal(root.X + root.Width / 2, Attr(svg, child.Id + "L3", "x2"));
				Assert.Equal(bendY, Attr(svg, child.Id + "L3", "y2"));
			}
		}
	}
}
