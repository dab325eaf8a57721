/*
 * Tests for General's helpers and the collection lookups: the per-shape JavaScript array lines
 * with their chart bounds, word wrapping, lookup by UID, and connection removal. Each test uses
 * TwoChildChart or builds bare shapes.
 */
using System;
using System.Text.RegularExpressions;
using HierarchicalChartLib;
using Xunit;

namespace HierarchicalChartLib.Tests
{
	public class GeneralTests
	{
		[Fact]
		public void GetNodeValuesWritesOneLinePerShapeAndWidensTheBounds()
		{
			GraphAbstract graph = SvgTests.TwoChildChart();
			// A negative X forces getNodeValues to widen the left bound. The expected -15 is -5
			// less a 10-unit margin.
			graph.Shapes[1].X = -5;
			string lines = General.getNodeValues(graph);

			Assert.Equal(3, Regex.Matches(lines, @"^myshapes\[\d+\]  = new Array", RegexOptions.Multiline).Count);
			// The root's line lists its own id, then its children's ids joined by '@'.
			Assert.Contains("myshapes[0]  = new Array ( \"G0\", \"G1@G2\", \"30\", \"20\"", lines);
			Assert.Equal(-15, graph.ChartLeft);
			// The right bound is the rightmost child's edge plus 10, and the bottom bound is the
			// children's bottom.
			Assert.Equal(graph.Shapes[2].Right + 10, graph.ChartWidth);
			Assert.Equal(graph.Shapes[1].Bottom, graph.ChartHeight);
		}

		[Fact]
		public void WrapTextBreaksBeforeTheWordThatReachesTheLength()
		{
			// Traced: "aa bb" stays on the first line with a leading space. Then "ccc" and
			// "longword" each start a new line, and a word longer than the limit is not split.
			Assert.Equal(" aa bb\r\nccc\r\nlongword", General.wrapText("aa bb ccc longword", 5));
		}

		[Fact]
		public void ShapeCollectionFindsByUid()
		{
			GraphAbstract graph = SvgTests.TwoChildChart();
			ShapeBase child = graph.Shapes[2];

			Assert.Same(child, graph.Shapes[child.UID.ToString()]);
			// An unknown UID returns null rather than throwing.
			Assert.Null(graph.Shapes[Guid.NewGuid().ToString()]);
		}

		[Fact]
		public void RemoveTakesTheFirstConnectionBetweenTwoShapesEitherWay()
		{
			ShapeBase one = new ShapeBase(), two = new ShapeBase();
			Connection first = new Connection(one, two), second = new Connection(one, two);
			ConnectionCollection connections = new ConnectionCollection();
			connections.Add(first);
			connections.Add(second);

			// Arguments given in reverse order still match. Only the first matching connection is
			// removed per call.
			connections.Remove(two, one);
			Assert.Same(second, Assert.Single(connections));
			connections.Remove(one, two);
			Assert.Empty(connections);
		}
	}
}
