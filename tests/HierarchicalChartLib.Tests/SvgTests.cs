/*
 * Tests the SVG that zalvarelSVG produces. The charts come from the ChartTests and TwoChildChart
 * builders, are rendered through CreateHierarchicalChart, and are inspected with namespace-aware
 * XPath. The tests check connector geometry against shape positions, and check the gradients,
 * popups, link images, captions and expand markers. They also check that numbers keep a decimal
 * point under a comma culture and that InsertMarker creates elements in the SVG namespace.
 */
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
		/// A root with two children, linked and laid out the way ChartPage does it.
		/// </summary>
		internal static GraphAbstract TwoChildChart()
		{
			GraphAbstract graph = new GraphAbstract();
			ShapeBase root = new ShapeBase();
			root.Text = "ROOT";
			// The sizes must be set before DrawChart, which computes the positions from them.
			root.Width = 20;
			root.Height = 30;
			graph.Root = root;
			for(int i = 1; i <= 2; i++)
			{
				ShapeBase child = ChartTests.Add(graph, root, "CHILD " + i);
				child.Width = 40;
				child.Height = 30;
			}
			// Lays the tree out starting from 10,10, so the assertions can compare against real
			// coordinates.
			ShapeBase.DrawChart(root, false, 10, 10);
			return graph;
		}

		internal static XmlDocument Render(GraphAbstract graph, bool isExpandable)
		{
			// Passes no gradients and a scale of 1. Only isExpandable varies between callers.
			return zalvarelSVG.CreateHierarchicalChart(new ArrayList(), graph, 1, true, false, isExpandable);
		}

		internal static XmlNodeList Select(XmlDocument svg, string xpath)
		{
			XmlNamespaceManager ns = new XmlNamespaceManager(svg.NameTable);
			// SVG elements live in a namespace, so XPath needs a prefix for them; an unprefixed
			// name would match nothing.
			ns.AddNamespace("s", zalvarelSVG.sXMLNamespace);
			// The xlink prefix is needed to query href attributes.
			ns.AddNamespace("xlink", "http://www.w3.org/1999/xlink");
			return svg.SelectNodes(xpath, ns);
		}

		static double Attr(XmlDocument svg, string id, string name)
		{
			// If no line has this id, the indexer yields null and GetAttribute throws, failing the
			// test.
			XmlElement line = (XmlElement)Select(svg, "//s:line[@id='" + id + "']")[0];
			// The output writes numbers with a point, so parsing uses the invariant culture.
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
				// Each elbow connector is three lines with ids of the child's Id plus L1, L2 or
				// L3. L1 drops vertically from the child's centre to the bend, and L3 drops from
				// the parent's centre to the same bend y.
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

		[Fact]
		public void ChartHoldsGradientsStrokedConnectorsPopupsLinksCaptionsAndMarkers()
		{
			GraphAbstract graph = TwoChildChart();
			ShapeBase root = graph.Root;
			root.TextDetail = "THE BOSS";
			root.Links.Add(new ShapeLink("mail.gif", "", "Mail", 1, 2, 10, 12));
			root.Links.Add(new ShapeLink("call.gif", "call()", "", 3, 4, 10, 10));
			// An image name that matches a gradient id, given extra size arguments, is expected to
			// render as a rect filled with that gradient.
			root.Links.Add(new ShapeLink("COLOR1", "", "", 5, 6, 2, 2, 30, 10));
			root.shapetext.Add(new ShapeText(7, 8, 40, TextAlign.Start, "CAPTION", "Tip"));
			ArrayList colors = new ArrayList();
			colors.Add(new GradientColors("255,255,255", "0,0,255", "COLOR1"));
			colors.Add(new GradientColors("255,255,255", "0,255,0", "COLOR2"));
			XmlDocument svg = zalvarelSVG.CreateHierarchicalChart(colors, graph, 1, true, false);

			Assert.Equal(2, Select(svg, "//s:defs/s:linearGradient[@id='COLOR1' or @id='COLOR2']").Count);
			XmlNodeList lines = Select(svg, "//s:line[starts-with(@id,'G1L') or starts-with(@id,'G2L')]");
			// Three lines per child, two children.
			Assert.Equal(6, lines.Count);
			foreach(XmlElement line in lines)
				Assert.Contains("stroke:", line.GetAttribute("style"));
			// Only the root has TextDetail, so only it gets a popup. The popup is a hidden nested
			// svg directly under the outer svg.
			Assert.Equal(1, Select(svg, "/s:svg/s:svg[@id='POPUPG0' and @visibility='hidden']").Count);
			Assert.Equal(0, Select(svg, "//s:svg[@id='POPUPG1' or @id='POPUPG2']").Count);

			Assert.Equal(1, Select(svg, "//s:svg[@id='G0']/s:image[@xlink:href='mail.gif' and @width='10' and @height='12' and s:title='Mail']").Count);
			Assert.Equal(1, Select(svg, "//s:svg[@id='G0']/s:a[@xlink:href='call()']/s:image[@xlink:href='call.gif']").Count);
			Assert.Equal(1, Select(svg, "//s:svg[@id='G0']/s:rect[@x='5.0' and @width='30.0' and @height='10.0' and @style='fill:url(#COLOR1)']").Count);
			Assert.Equal(1, Select(svg, "//s:svg[@id='G0']/s:text[@x='7.0' and starts-with(.,'CAPTION') and s:title='Tip']").Count);
			// The two expand markers appear inside links only when isExpandable is true; the
			// render below omits them.
			Assert.Equal(2, Select(svg, "//s:svg[@id='G0']/s:a/s:text[@id='1MKG0' or @id='2MKG0']").Count);

			Assert.Equal(0, Select(Render(graph, false), "//s:text[@id='1MKG0' or @id='2MKG0']").Count);
		}

		[Fact]
		public void NumbersAreWrittenWithAPointUnderACommaCulture()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// German formatting uses a decimal comma, which would corrupt the transform and the
			// attribute values if the output followed the current culture.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				XmlDocument svg = zalvarelSVG.CreateHierarchicalChart(new ArrayList(), TwoChildChart(), 2.3, true, false);

				Assert.Equal("translate(0,0) scale(2.3)", ((XmlElement)Select(svg, "//s:g[@id='graph']")[0]).GetAttribute("transform"));
				Assert.Contains("var scale = 2.3;", svg.DocumentElement.InnerText);
				Assert.Matches(@"^\d+\.0$", ((XmlElement)Select(svg, "//s:line")[0]).GetAttribute("x1"));
			}
			finally
			{
				// Restores the culture so that later tests on this thread are unaffected.
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void VerticalConnectorsRunFromTheParentsSideToTheChildsLeft()
		{
			GraphAbstract graph = ChartTests.ThreeLevelChart();
			ShapeBase.DrawChart(graph.Root, false, 10, 10, true, graph.LevelCount);
			ShapeBase.OrderByVertical(graph);
			XmlDocument svg = Render(graph, true);
			ShapeBase a = graph.Shapes[1], child = graph.Shapes[3];

			// A vertical connector starts 20 units right of the parent's left edge, at its bottom.
			// It runs to the child's vertical middle, L2 ends at the child's left edge, and no L3
			// is drawn.
			Assert.Equal(a.Left + 20, Attr(svg, "G3L1", "x1"));
			Assert.Equal(a.Bottom, Attr(svg, "G3L1", "y1"));
			Assert.Equal(child.Top + child.Height / 2, Attr(svg, "G3L1", "y2"));
			Assert.Equal(child.Left, Attr(svg, "G3L2", "x2"));
			Assert.Equal(0, Select(svg, "//s:line[@id='G3L3']").Count);
		}

		[Fact]
		public void InsertMarkerCreatesSvgElements()
		{
			XmlDocument svg = zalvarelSVG.RetrieveBaseSVG();
			XmlElement marker = zalvarelSVG.InsertMarker(svg.DocumentElement, null);

			Assert.Equal(zalvarelSVG.sXMLNamespace, marker.NamespaceURI);
			Assert.Equal(zalvarelSVG.sXMLNamespace, marker.FirstChild.NamespaceURI);
		}
	}
}
