/*
 * Tests for building a chart tree and laying it out. Add links each child the same way the chart
 * page does, and the SVG tests reuse ThreeLevelChart and Add. Each test builds a small tree and
 * checks the resulting state: parent links, resetting the root, DrawChart positions, hidden last
 * levels, vertical stacking and Fit sizing.
 */
using HierarchicalChartLib;
using Xunit;

namespace HierarchicalChartLib.Tests
{
	public class ChartTests
	{
		/// <summary>
		/// root -> A -> A1, A2, linked as ChartPage links them: shapes and connections in the
		/// same order, LevelCount the deepest level.
		/// </summary>
		internal static GraphAbstract ThreeLevelChart()
		{
			GraphAbstract graph = new GraphAbstract();
			graph.Root = new ShapeBase();
			Add(graph, graph.Root, "A");
			// After Root is set, the root is Shapes[0], so Shapes[1] is A. A1 and A2 both hang
			// under A.
			Add(graph, graph.Shapes[1], "A1");
			Add(graph, graph.Shapes[1], "A2");
			return graph;
		}

		internal static ShapeBase Add(GraphAbstract graph, ShapeBase parent, string text)
		{
			ShapeBase child = parent.AddChild(text);
			// The Id is taken from the count before the add, so ids follow the insertion order:
			// root G0, A G1, A1 G2, A2 G3.
			child.Id = "G" + graph.Shapes.Count;
			graph.Shapes.Add(child);
			// The root has no connection, so each connection sits one index below its shape in
			// Shapes.
			graph.Connections.Add(child.shapeconnection);
			// Children of the root are level 0, so LevelCount ends at 1 for ThreeLevelChart. It
			// only ever rises.
			if(graph.LevelCount < child.Level)
				graph.LevelCount = child.Level;
			return child;
		}

		[Fact]
		public void AddChildLinksTheChildToItsParentOnly()
		{
			ShapeBase root = new ShapeBase();
			// The surrounding CR/LF pairs are expected to be trimmed, leaving "A".
			ShapeBase byText = root.AddChild("\r\nA\r\n");
			ShapeBase byShape = root.AddChild(new ShapeBase());

			foreach(ShapeBase child in new ShapeBase[] { byText, byShape })
			{
				Assert.Equal(0, child.Level);
				Assert.Same(root, child.ParentNode);
				// A connection runs From the child To the parent, never the reverse.
				Assert.Same(child, child.shapeconnection.From);
				Assert.Same(root, child.shapeconnection.To);
			}
			Assert.Equal("A", byText.Text);
			Assert.Null(root.ParentNode);
			// The level grows by one per generation below the root's children.
			Assert.Equal(1, byText.AddChild("B").Level);
		}

		[Fact]
		public void SettingTheRootStartsAFreshChart()
		{
			GraphAbstract graph = ThreeLevelChart();
			ShapeBase root = new ShapeBase();
			// Assigning Root is expected to clear the shapes and connections of the earlier tree,
			// and to give the new root Id G0.
			graph.Root = root;

			Assert.Equal("G0", root.Id);
			Assert.Same(root, Assert.Single(graph.Shapes));
			Assert.Empty(graph.Connections);
		}

		[Fact]
		public void DrawChartPutsChildrenBelowAndCentresTheParent()
		{
			GraphAbstract graph = SvgTests.TwoChildChart();
			ShapeBase root = graph.Root;
			ShapeBase first = root.ChildNodes[0], last = root.ChildNodes[1];

			// Children are expected 20 units below the parent's bottom edge.
			Assert.Equal(root.Bottom + 20, first.Y);
			Assert.Equal(root.Bottom + 20, last.Y);
			Assert.True(first.Right < last.Left);
			Assert.Equal((first.X + first.Width / 2 + last.X + last.Width / 2) / 2, root.X + root.Width / 2);
		}

		[Fact]
		public void DrawChartSkipsTheChildrenThatHideLastLevelNodesHid()
		{
			GraphAbstract graph = ThreeLevelChart();
			ShapeBase a = graph.Shapes[1];
			// Collapsing the last level hides A1 and A2, so DrawChart must skip them.
			ShapeBase.HideLastLevelNodes(graph);
			ShapeBase.DrawChart(graph.Root, false, 10, 10);

			Assert.False(a.Expanded);
			Assert.False(graph.Shapes[2].Visible);
			// A is the only visible node at its level, so it lands at the start x of 10.
			Assert.Equal(10, a.X);
			// A hidden child keeps its default Y of 0, because it is never placed.
			Assert.Equal(0, graph.Shapes[2].Y);
		}

		[Fact]
		public void OrderByVerticalStacksTheLastLevelInAColumn()
		{
			GraphAbstract graph = ThreeLevelChart();
			ShapeBase.DrawChart(graph.Root, false, 10, 10, true, graph.LevelCount);
			ShapeBase.OrderByVertical(graph);
			ShapeBase a = graph.Shapes[1];

			for(int i = 0; i < 2; i++)
			{
				ShapeBase child = a.ChildNodes[i];
				Assert.Equal(a.X + 30, child.X);
				// Worked trace: i=0 gives a.Y+a.Height+20; i=1 gives a.Y+a.Height+15+40, that is
				// +55.
				Assert.Equal(a.Y + a.Height + i * 15 + 20 * (i + 1), child.Y);
				Assert.True(child.shapeconnection.isVertical);
			}
		}

		[Fact]
		public void FitSizesTheBoxToItsTextAndLinks()
		{
			ShapeBase narrow = new ShapeBase(), wide = new ShapeBase();
			narrow.Text = "A\r\nB";
			wide.Text = "A MUCH WIDER LINE\r\nB";
			// Both boxes have the same two text lines. The 10-unit link is expected to lift wide's
			// height from 25 to 45.
			wide.Links.Add(new ShapeLink("mail.gif", "", "", 0, 0, 10, 10));
			narrow.Fit();
			wide.Fit();

			Assert.True(wide.Width > narrow.Width);
			Assert.Equal(25, narrow.Height);
			Assert.Equal(45, wide.Height);
		}
	}
}
