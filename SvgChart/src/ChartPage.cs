/*
 * Builds a fixed organisation chart as a tree of ShapeBase nodes on each page load, lays it out,
 * turns it into an SVG document with a palette of named gradients and writes that document
 * straight to the HTTP response. getshape creates each node, addshape links it under a parent and
 * records it in the shared GraphAbstract, and getGradientsColors supplies the gradients that nodes
 * refer to by name. Every node must be added before DrawChart runs, because the layout uses the
 * level count that addshape raises.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using HierarchicalChartLib;

namespace SvgChart
{
	public class ChartPage : Page
	{
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Load += new EventHandler(Page_Load);
		}

		/// <summary>
		/// Per-request chart model shared by Page_Load, getshape and addshape.
		/// </summary>
		private GraphAbstract graphabs=new GraphAbstract();
		private void Page_Load(object sender, EventArgs e)
		{	
			ShapeBase sbase  = getshape("CHAIRMAN","COLOR1");
			// The root is only set as Root and never passed to addshape, so it is not put in
			// Shapes or Connections and does not raise LevelCount.
			graphabs.Root = sbase;
			ShapeBase s1= getshape("CFO","COLOR2");
			addshape(graphabs.Root,s1);						
			ShapeBase s2= getshape("CEO","COLOR2");
			addshape(graphabs.Root,s2);			
			ShapeBase s3= getshape("FINANCIAL MANAGER 1","COLOR3");
			addshape(s1,s3);			
			ShapeBase s4= getshape("FINANCIAL MANAGER 2","COLOR3");
			addshape(s1,s4);			
			ShapeBase s5= getshape("PROJECT MANAGER 1","COLOR3");
			addshape(s2,s5);			
			ShapeBase s6= getshape("PROJECT MANAGER 2","COLOR3");
			addshape(s2,s6);			
			ShapeBase s7= getshape("PROJECT LEADER 1","COLOR4");
			addshape(s5,s7);			
			ShapeBase s8= getshape("PROJECT LEADER 2","COLOR4");
			addshape(s6,s8);
			ShapeBase s9= getshape("TEAM MEMBER 1","COLOR2");
			addshape(s7,s9);
			ShapeBase s10= getshape("TEAM MEMBER 2","COLOR2");
			addshape(s7,s10);
			ShapeBase s11= getshape("TEAM MEMBER 3","COLOR2");
			addshape(s7,s11);
			ShapeBase s12= getshape("TEAM MEMBER 4","COLOR2");
			addshape(s8,s12);
			ShapeBase s13= getshape("TEAM MEMBER 5","COLOR2");
			addshape(s8,s13);
			ShapeBase s14= getshape("TEAM MEMBER 6","COLOR2");
			addshape(s8,s14);			
			ShapeBase.DrawChart(graphabs.Root,false,10,10,false,graphabs.LevelCount);
			// The colour names given to getshape must match the names defined in
			// getGradientsColors.
			XmlDocument svg=zalvarelSVG.CreateHierarchicalChart(getGradientsColors(), graphabs,2.3,true,false);
						
			// With buffering on, the headers set after Save still go out ahead of the buffered
			// body; End then stops any further page processing.
			Response.BufferOutput = true;
			svg.Save(Response.OutputStream);
			Response.AppendHeader("Content-Disposition", "inline;filename=graphic.svgz");
			Response.ContentType = "image/svg+xml";
			Response.Flush();
			Response.End();
		}
		private ShapeBase getshape(string sText,string color)
		{
			ShapeBase newshape = new ShapeBase();
			// The id is built from the number of shapes already in the model.
			newshape.Id="G"+graphabs.Shapes.Count.ToString();
			newshape.TextDetail=sText;
			newshape.Text=sText;
			newshape.TextAlign="middle";
			newshape.GradientColor = color;
			newshape.Fit();
			// Height is set after Fit, so any height Fit assigns is replaced by 30.
			newshape.Height=30;
			
			newshape.Links.Add( new ShapeLink("svgfiles\\email.gif", "","Email",10,15,10,10));
			return newshape;
		}
		private void addshape(ShapeBase parent,ShapeBase node)
		{
			parent.AddChild(node);
			// Raise the chart's level count once linked, when AddChild has set the node's level,
			// so DrawChart below is given the deepest level that any node reaches.
			if(graphabs.LevelCount<node.Level)
				graphabs.LevelCount=node.Level;
			graphabs.Shapes.Add(node);
			graphabs.Connections.Add(node.shapeconnection);
		}
		private GradientColors getGradientColor(string col1,string col2,string colname)
		{
			return new GradientColors(col1,col2,colname);
		}
		private ArrayList getGradientsColors()
		{
			// Each entry runs from white to a second RGB colour and is named by the key that nodes
			// put in GradientColor.
			ArrayList gradcolors=new ArrayList();
			gradcolors.Add(getGradientColor("255,255,255","0,191,255","COLOR1"));
			gradcolors.Add(getGradientColor("255,255,255","65,105,225","COLOR2"));						
			gradcolors.Add(getGradientColor("255,255,255","119,241,67","COLOR3"));									
			gradcolors.Add(getGradientColor("255,255,255","255,255,204","COLOR4"));
			return gradcolors ;
		}
	}
}
