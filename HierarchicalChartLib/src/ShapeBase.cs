/*
 * Models a chart node whose bounds live in a Rectangle, with a parent, a level, children and the
 * Connection to its parent, all set by AddChild. Fit sizes a node from its text. DrawChart places
 * a subtree recursively, children before parents, and each returned width pushes the next sibling
 * to the right. OrderByVertical and HideLastLevelNodes then restack or hide the children of nodes
 * at level LevelCount-1.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace HierarchicalChartLib
{
	/// <summary>
	/// Summary description for ShapeBase.
	/// </summary>
	public class ShapeBase:Entity
	{
		protected string text=string.Empty;
		protected string textDetail=string.Empty;
		protected string textAlign=string.Empty;
		protected string id="";
		protected bool isRoot=false;
		public Rectangle rectangle;
		public GraphAbstract graphAbstract;
		public ShapeCollection childNodes=new ShapeCollection();
		public ShapeLinkCollection Links = new ShapeLinkCollection();
		public ShapeTextCollection shapetext = new ShapeTextCollection();
		public string Id
		{
			get{return id;}
			set{id=value;}
		}
		public ShapeCollection ChildNodes
		{
			get{ return childNodes;}
			set{ childNodes = value;}
		}

		public bool IsRoot
		{
			get	{return isRoot;}
			set { isRoot= value;}
		}
		public string Title = "";
		public string NodeName = "";
		protected ShapeBase parentNode=null;
		/// <summary>
		/// Starts at -1, so a node never passed to AddChild is at level -1 and its children are at
		/// 0.
		/// </summary>
		protected int level=-1;

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public bool Expanded
		{
			get { return expanded; }
			set { expanded = value; }
		}

		public Connection shapeconnection 
		{
			get {return connection;}
		}

		public int Level
		{
			get {return level;}
		}

		public int Width
		{
			get	{return rectangle.Width;}
			set	{rectangle.Width=value;}
		}

		public int Height
		{
			get	{return rectangle.Height;}
			set	{rectangle.Height=value;}
		}
		public string Text
		{
			get	{return text;}
			set	{text=value;}
		}

		public string TextDetail
		{
			get	{return textDetail;}
			set	{textDetail = value;}
		}
		public string TextAlign
		{
			get { return textAlign; }
			set { textAlign = value; }
		}

		protected int y;
		protected int x;

		public int X
		{
			get
			{ 
				return rectangle.X;
			}
			// Moves the rectangle by the difference from the current X, which lands it at value; X
			// reads the rectangle, not the x field.
			set
			{
				x = value;
				Point p = new Point(value-rectangle.X,0);
				Move(p);
			}
		}
		public int Y
		{
			get	{return rectangle.Y;}
			set
			{
				y = value;
				Point p = new Point(0,value-rectangle.Y);
				Move(p);
			}
		}
		
		protected Connection connection=null;
		protected string gradientColor="";
		protected bool expanded=false;
		protected bool visible=false;

		public string GradientColor
		{
			get { return gradientColor; }
			set { gradientColor = value; }
		}

		private void Move(Point p)
		{
			rectangle.X+=p.X;
			rectangle.Y+=p.Y;
		}

		public ShapeBase ParentNode
		{
			get {return parentNode;}
		}

		public int Left
		{
			get {return rectangle.Left;}
		}

		public int Right
		{
			get {return rectangle.Right;}
		}

		public int Bottom
		{
			get {return rectangle.Bottom;}
		}

		public int Top
		{
			get {return rectangle.Top;}
		}
		public string NodeType="";
		
		
		
		public ShapeBase()
		{      
			Visible = true;
			Expanded = true;
		}

		/// <summary>
		/// Measures the text in 10-point Arial on a throwaway 1x1 bitmap.
		/// </summary>
		public void Fit()
		{

			Bitmap bmp = new System.Drawing.Bitmap(1, 1);
			Graphics objGraphics = Graphics.FromImage(bmp);										
			System.Drawing.Font fnt = new Font("Arial",10);
			System.Drawing.Size sz = System.Drawing.Size.Round(objGraphics.MeasureString(text,fnt));
			fnt.Dispose();
			objGraphics.Dispose();
			bmp.Dispose();

			if(childNodes.Count>0)
				rectangle.Width = sz.Width + childNodes.Count.ToString().Length*5 + 5;
			else
				rectangle.Width = sz.Width;
            // The final width is the measured width less a truncated quarter, plus 10: 80 px gives
            // 80 - 20 + 10 = 70.
            rectangle.Width = sz.Width - (int)(sz.Width * 0.25) + 10;
			String[] str =Regex.Split(text, "\r\n");
			// Ten pixels per CRLF-separated line plus 5, so two lines give 25; links add another
			// 20.
			rectangle.Height = (str.Length)* 10 + 5;

			if(Links.Count >0)
				rectangle.Height = rectangle.Height + 20;
		}
	
		/// <summary>
		/// Builds a 50x15 child one level down with a Connection from the child to this node; only
		/// childNodes receives it, not GraphAbstract.Shapes.
		/// </summary>
		public ShapeBase AddChild(string text)
		{
			text = text.Trim("\r\n".ToCharArray());
			SimpleRectangle rect = new SimpleRectangle();
			rect.Width = 50;
			rect.Height = 15;
			rect.Text = text;
			rect.IsRoot = false;
			rect.parentNode = this;
			rect.level = level+1;
			rect.visible = true;
			rect.expanded = true;
            rect.Id = "G";
	
			childNodes.Add(rect);
			Connection con = new Connection(rect,this);
			rect.connection = con;
			return rect;
		}

		public ShapeBase AddChild(ShapeBase shape)
		{
			shape.IsRoot = false;
			shape.parentNode = this;
			shape.level = level + 1;
			shape.visible = true;
			shape.expanded = true;
			childNodes.Add(shape);
			Connection con = new Connection(shape, this);
			shape.connection = con;
			return shape;
		}

		public static int DrawChart(ShapeBase containerNode, bool first, int shiftLeft, int shiftTop)
		{
			return DrawChart(containerNode,first,shiftLeft,shiftTop,false,0);
		}

		/// <summary>
		/// Places each visible child one row down at shiftLeft plus the widths already used and
		/// sums their returned widths. It then positions this node over its children and returns
		/// the subtree width.
		/// </summary>
		public static int DrawChart(ShapeBase containerNode, bool first,int shiftLeft, int shiftTop
			, bool isVertical,int Levels)
		{
			bool subInitialPoint=false;
			int subNodesWidth=0;
			int NewLevelShiftTop=2;
			int lineheight=4;
			int OldLevelShiftTop =2;
			int ShiftLeft = 0;
			int VerticalShiftTop = 0;

			for(int i=0; i<containerNode.childNodes.Count; i++)
			{
				subInitialPoint = i == 0;
				if(!containerNode.childNodes[i].visible)
					continue;

				// OldLevelShiftTop stays 2, so for any non-negative height the next row begins
				// height + 20 below this node's top.
				if(OldLevelShiftTop - containerNode.Height < 10)
					NewLevelShiftTop = containerNode.Height + 20;
				
			
				ShiftLeft = DrawChart(containerNode.childNodes[i], subInitialPoint, shiftLeft+subNodesWidth, shiftTop + NewLevelShiftTop,isVertical,Levels);
				subNodesWidth += ShiftLeft;
			}

			if(subNodesWidth>0 && containerNode.expanded)
				subNodesWidth = Math.Max(subNodesWidth+(containerNode.Width - subNodesWidth)/2,subNodesWidth);
			
			// A leaf, or a node whose children are all hidden, takes its own width plus 4.
			if(subNodesWidth==0)
				subNodesWidth = containerNode.Width + lineheight;

			// In vertical mode a node at level Levels-1 keeps one column: the first child's width,
			// or its own width, plus 34.
			if(isVertical && containerNode.Level == Levels-1 && subNodesWidth > 0)
			{
				if(containerNode.childNodes.Count>0)
					subNodesWidth = containerNode.childNodes[0].Width + lineheight+30;
				else
					subNodesWidth = containerNode.Width + lineheight+30;
			}

			VerticalShiftTop = shiftTop;

			if(containerNode.childNodes.Count>0 && containerNode.expanded)
			{
				if(containerNode.childNodes.Count==1)
					ShiftLeft = containerNode.childNodes[0].X + containerNode.childNodes[0].Width/2 - containerNode.Width/2;
				else
				{
					// Centres the node between the first and last child centres: 20 and 220 with a
					// width of 60 give 20 + 70 = 90, which puts the node's centre at 120.
					float x1 = containerNode.childNodes[0].X + containerNode.childNodes[0].Width/2;
					float x2 = containerNode.childNodes[containerNode.childNodes.Count-1].X + containerNode.childNodes[containerNode.childNodes.Count-1].Width/2;
					ShiftLeft = Convert.ToInt32(Math.Max(x1+(x2-x1-containerNode.Width)/2,x1));
				}
			}
			else
				ShiftLeft = shiftLeft;


			containerNode.rectangle.X = ShiftLeft;
			containerNode.rectangle.Y = VerticalShiftTop;

			return subNodesWidth;
		}


		/// <summary>
		/// Stacks the children of each level LevelCount-1 node in a column 30 px right of it,
		/// starting 20 below its bottom and 20 px apart when heights match, and flags their
		/// connections vertical. A later DrawChart would move them again.
		/// </summary>
		public static void OrderByVertical(GraphAbstract GAbs)
		{
			for(int count=0;count<GAbs.Shapes.Count;count++)
			{
				ShapeBase shp = GAbs.Shapes[count];

				if(shp.Level == GAbs.LevelCount-1)
				{
					shp.expanded = true;
					ShapeCollection Childnodes = shp.childNodes;
					for(int subCount=0;subCount<Childnodes.Count;subCount++)
					{
					
						Childnodes[subCount].Visible = true;
						Childnodes[subCount].expanded = true;
						Childnodes[subCount].rectangle.X = shp.rectangle.X + 30;
						Childnodes[subCount].rectangle.Y = shp.rectangle.Y + shp.Height
							+ subCount * Childnodes[subCount].Height + 20*(subCount+1);
						Childnodes[subCount].connection.isVertical = true;
					}
				}
			}
		}
		/// <summary>
		/// Collapses each level LevelCount-1 node and hides its children; DrawChart then skips
		/// those hidden subtrees entirely.
		/// </summary>
		public static void HideLastLevelNodes(GraphAbstract GAbs)
		{
			for(int count=0;count<GAbs.Shapes.Count;count++)
			{
				ShapeBase shp = GAbs.Shapes[count];

				if(shp.Level == GAbs.LevelCount-1)
				{
					shp.expanded=false;
					ShapeCollection Childnodes = shp.childNodes;

					for(int subCount=0;subCount<Childnodes.Count;subCount++)
					{
						Childnodes[subCount].Visible = false;
						Childnodes[subCount].expanded = false;
					}
				}
			}
		}
	}
}
