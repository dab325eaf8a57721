/*
 * Holds one chart: its shape and connection lists, its root and counters, and the bounding box
 * that General.getNodeValues widens as it walks the shapes.
 */
namespace HierarchicalChartLib
{
	/// <summary>
	/// Summary description for GraphAbstract.
	/// </summary>
	public class GraphAbstract
	{
		private string description = "No description";
		private ShapeBase root;
		private ShapeCollection shapes = new ShapeCollection();
		private ConnectionCollection connections = new ConnectionCollection();
		public bool AddBackgroundColorForLinks = true;
		public int LevelCount = 0;
		public int ShapeId = 0;
		public int ChartWidth=0;
		public int ChartHeight=0;
		public int ChartLeft=0 ;
		public int ChartTop=0;
		public ShapeBase Root 
		{
			get {return root;}
			// Setting a root resets the chart: the root gets the id G0, both lists are emptied,
			// ShapeId goes back to zero and the root becomes the only shape.
			set 
			{
				root = value;
				root.Id = "G0";
				Shapes.Clear();
				Connections.Clear();
				ShapeId = 0;
				Shapes.Add(value);
			}
		}

		public string Description 
		{
			get {return description;}
			set {description=value;}
		}

		public ShapeCollection Shapes 
		{
			get {return shapes;}
			set {shapes=value;}
		}

		public ConnectionCollection Connections 
		{
			get {return connections;}
			set {connections=value;}
		}
		public GraphAbstract()
		{
		}
	}
}
