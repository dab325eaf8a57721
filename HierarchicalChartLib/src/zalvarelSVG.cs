/*
 * Builds an SVG chart as an XmlDocument from a GraphAbstract: a root parsed from a string with a
 * script of chart globals, a defs block of linear gradients, a scaled group with border, elbow
 * connector lines and one nested svg per shape, then hover popups and a pan/zoom toolbar at root
 * level. Each static Insert helper creates one SVG-namespace element, sets attributes through
 * InsertAttribute and appends it to a parent of the same document. Ids such as "POPUP"+id, id+"L1"
 * and "1MK"+id tie elements to the handler calls written into event attributes.
 */
using System;
using System.Globalization;
using System.Xml;

namespace HierarchicalChartLib
{
	public abstract class zalvarelSVG
	{
		/// <summary>
		/// Every element is created in this namespace; one created without it beneath the root's
		/// default xmlns would be serialized with xmlns="" and leave the SVG namespace.
		/// </summary>
		public const string sXMLNamespace = "http://www.w3.org/2000/svg";
		/// <summary>
		/// Coordinates are written with a point whatever the culture, with at least one decimal and
		/// at most three, so 12 becomes "12.0" and 3.14159 becomes "3.142".
		/// </summary>
		private const string sDecimalFormat="######0.0##";

		/// <summary>
		/// Same as the full overload with isExpandable true, so shapes with children get +/-
		/// markers.
		/// </summary>
		public static XmlDocument CreateHierarchicalChart(System.Collections.ArrayList Colors, GraphAbstract GraphAbs, double Scale, bool fittoscreen, bool collapsibleview)
		{
			return CreateHierarchicalChart(Colors,GraphAbs,Scale,fittoscreen,collapsibleview,true);
		}


		/// <summary>
		/// Elements are appended in paint order, so later ones draw over earlier ones: gradients,
		/// border, lines, shapes, then popups and toolbar outside the scaled group.
		/// </summary>
		public static XmlDocument CreateHierarchicalChart(System.Collections.ArrayList Colors, GraphAbstract GraphAbs, double Scale, bool fittoscreen,bool collapsibleview,bool isExpandable)
		{
			// RetrieveBaseSVG parses a string that already holds the root svg and its
			// global-variable script, so Basenode below is that root.
			XmlDocument xmldoc = RetrieveBaseSVG(GraphAbs,fittoscreen,collapsibleview,Scale);

			XmlElement Basenode = xmldoc["svg"];
			ShapeCollection shapes = GraphAbs.Shapes;
			//------------------------------------------------------------------------------
			XmlElement defNode = createDefs(Basenode);

			int Count;
			// createDefs with no reference node appends, so defs follows the script; each entry
			// becomes a linearGradient whose id is its colorname, later referenced by url(#name)
			// fills. Every item must be a GradientColors or the cast throws.
			for(Count = 0; Count < Colors.Count; Count ++)
				InsertGradient(defNode,(GradientColors)Colors[Count]);


			
			//------------------------------------------------------------------------------
			
			XmlElement graphnode = InsertGroup(Basenode,"graph","translate(0,0) scale(" + Scale.ToString(CultureInfo.InvariantCulture) + ")","SwitchDragMode(evt,1);","SwitchDragMode(evt,0);");
			// Draws box enclosing the entire graph
			InsertRect(graphnode,"border" ,GraphAbs.ChartLeft,GraphAbs.ChartTop,GraphAbs.ChartWidth + 10 ,GraphAbs.ChartHeight + 10,"fill:white; stroke:#707070; stroke-width:1");

			//DrawConnections
			int ConnectionCount;
			// Connection k takes its visibility from shapes[k+1], so Shapes needs at least
			// Connections.Count+1 entries; each connection's segments are named after From.Id.
			for(ConnectionCount = 0; ConnectionCount < GraphAbs.Connections.Count; ConnectionCount ++)
			{
				Connection conn = GraphAbs.Connections[ConnectionCount];
				if(!conn.isVertical)
				{
				
					// Elbow bend points sit at the height halfway between From.Top and To.Bottom:
					// with From.Top 200 and To.Bottom 100 both d and e are at y 150, d under
					// From's horizontal centre and e under To's.
					System.Drawing.PointF d = new System.Drawing.PointF(conn.From.Left + conn.From.Width /2, conn.From.Top - (conn.From.Top - conn.To.Bottom) /2);
					System.Drawing.PointF e = new System.Drawing.PointF(conn.To.Left + conn.To.Width /2, conn.From.Top - (conn.From.Top - conn.To.Bottom)/2);

					// Three segments: Start to d, across to e, and End to e, with ids From.Id plus
					// L1, L2 and L3.
					InsertLine(graphnode,conn.Start.X,conn.Start.Y,d.X,d.Y,"stroke:#707070; stroke-width:1",conn.From.Id + "L" + "1",GraphAbs.Shapes[ConnectionCount+1].Visible);
					InsertLine(graphnode,d.X,d.Y,e.X,e.Y,"stroke:#707070; stroke-width:1",conn.From.Id + "L" + "2",GraphAbs.Shapes[ConnectionCount+1].Visible);
					InsertLine(graphnode,conn.End.X,conn.End.Y,e.X,e.Y,"stroke:#707070; stroke-width:1",conn.From.Id + "L" + "3",GraphAbs.Shapes[ConnectionCount+1].Visible);
				}
				else
				{
					// Start
					System.Drawing.PointF d = new System.Drawing.PointF(conn.To.Left + 20,conn.To.Top + conn.To.Height);
					// Vertical layout: a spine runs down from 20 units inside To's left edge at
					// To's bottom, then a branch at From's mid-height reaches From's left edge;
					// To.Left 100, bottom 80, From.Left 140, Top 120, Height 40 give (120,80) to
					// (120,140) to (140,140).
					System.Drawing.PointF e = new System.Drawing.PointF(conn.From.Left - 20,conn.From.Top + conn.From.Height/2);

					InsertLine(graphnode,d.X,d.Y,d.X,e.Y,"stroke:#707070; stroke-width:1",conn.From.Id + "L" + "1",GraphAbs.Shapes[ConnectionCount+1].Visible);
					InsertLine(graphnode,d.X,e.Y,conn.From.Left, e.Y,"stroke:#707070; stroke-width:1",conn.From.Id + "L" + "2",GraphAbs.Shapes[ConnectionCount+1].Visible);
				}
			}


			//Creating POPUP to store title
			System.Drawing.Bitmap image = new System.Drawing.Bitmap(1,1);
			// A 1x1 bitmap supplies a Graphics only for MeasureString, so popup widths follow text
			// measured in 35-point Arial.
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image);
			System.Drawing.Font myfont = new System.Drawing.Font("Arial",35);
			for(int i = 0; i < shapes.Count; i++)
				if(shapes[i].TextDetail.Trim() != "")
				{
					// Width comes from measuring the trimmed detail text; height gives 40 units
					// per CRLF-separated line plus 10, matching InsertText's 40-unit spacing for
					// sizes above 20, so three lines give 130.
					System.Drawing.Size sizes = System.Drawing.Size.Round(graphics.MeasureString(shapes[i].TextDetail.Trim(),myfont));
					int width = sizes.Width;
					int height = System.Text.RegularExpressions.Regex.Split(shapes[i].TextDetail,"\r\n").Length * 40 + 10;

					// Popups go straight under the root rather than the scaled graph group, hidden
					// at first, 2 units right of the shape and 61 above its vertical middle, with
					// the id that AssignPopup's handlers name.
					XmlElement popupnode = InsertSVG(Basenode,"POPUP"+shapes[i].Id ,shapes[i].Left + shapes[i].Width + 2 ,shapes[i].Top + shapes[i].Height/2 -61,false);
					InsertRectGradient(popupnode,"",0,0,width,height,8,8,shapes[i].GradientColor);
					InsertText(popupnode,"",shapes[i].TextDetail,5,30,shapes[i].TextAlign,"1.8em",width,35,"font-family:Arial;font-size:30;");

				}
			myfont.Dispose();
			graphics.Dispose();
			image.Dispose();

			//------------------------------------------------------------------------------
			for(int i = 0; i < shapes.Count; i++)
			{
				string Label = shapes[i].Text;
				int width = shapes[i].Width;
				int height = shapes[i].Height;
					

				// Same test that decided whether a POPUP element exists, so hover handlers only
				// name popups that were created.
				bool IsPopup = shapes[i].TextDetail.Trim() != "";
				
					

				// Each shape is a nested svg placed at its Left and Top, so everything inside uses
				// shape-local coordinates from (0,0).
				XmlElement shapenode = InsertSVG(graphnode,shapes[i].Id,shapes[i].Left,shapes[i].Top,shapes[i].Visible);
					
				XmlElement boxrect = InsertRectGradient(shapenode,"",0, 0,width,height,8,8,shapes[i].GradientColor);
					
				AssignPopup(boxrect,shapes[i].Id.ToString(),IsPopup);

				// With links and AddBackgroundColorForLinks, a white rounded rect then a gradient
				// band are layered over the box; for height 60 the white spans y 10 to 58.5 and
				// the band y 5 to 43, leaving a white strip from 43 to 58.5.
				if(shapes[i].Links.Count > 0 && GraphAbs.AddBackgroundColorForLinks)
				{
					InsertRect(shapenode,"",1,10,width-1,height-11.5,8,8,"fill:white");

					XmlElement bandrect = InsertRectGradient(shapenode,0,5,width,height-22,shapes[i].GradientColor);
						
					AssignPopup(bandrect,shapes[i].Id.ToString(),IsPopup);
				}
				if(Label != "")
				{
					// nSize 10 gives 10-unit line spacing in InsertText, starting at (5,10).
					XmlElement bodytext = InsertText(shapenode,"" ,Label,5.0,10,shapes[i].TextAlign,"1em",width,10,"font-family:Arial;font-size:10;");
						
					AssignPopup(bodytext,shapes[i].Id.ToString(),IsPopup);
				}
					
				foreach(ShapeText stext in shapes[i].shapetext)
				{
					string Style = "font-family:Arial; text-anchor:" + stext.Align + "; font-size:14;";
						
					XmlElement texts;
					// Middle text is placed at half its Width, other alignments at its own X; the
					// alignment enum's name is what goes into text-anchor above.
					if(stext.Align	== TextAlign.Middle)
						texts = InsertTextBox(shapenode,"" ,stext.Text,stext.Width/2,stext.Y,Style);
					else
						texts = InsertTextBox(shapenode,"" ,stext.Text,stext.X,stext.Y,Style);

					AssignPopup(texts,shapes[i].Id.ToString(),IsPopup);

					if(stext.Tooltip.Trim() != "")
						InsertTooltip(texts,stext.Tooltip);
				}


				if(shapes[i].childNodes.Count > 0)
				{
					// Both markers are written with opposite visibility: + shows when the shape is
					// collapsed and visible, - when expanded and visible, neither when hidden;
					// their ids and the showHideNode mousedown call carry the shape id.
					if(isExpandable)
					{
						XmlElement HyperLink = InsertHyperLink (shapenode,"showHideNode('" + shapes[i].Id.ToString() + "');");
						InsertTextBox(HyperLink,"1MK" + shapes[i].Id.ToString() ,"+",width/2-2,height+10,"font-family:Arial; text-anchor:center; font-size:15;", !shapes[i].Expanded && shapes[i].Visible);
						InsertTextBox(HyperLink,"2MK" + shapes[i].Id.ToString() ,"-",width/2-3,height+10,"font-family:Arial; text-anchor:center; font-size:15;", shapes[i].Expanded && shapes[i].Visible);
 
					}
					
				}
				// Create links

				Int32 linkcount = shapes[i].Links.Count;
				for(int j=0;j < linkcount;j++)
				{
					ShapeLink link = shapes[i].Links[j];
					XmlElement linkimagenode;
						
					// A link with a Script is an image inside an a element whose xlink:href is the
					// script; otherwise rX of -1 means a plain image, and any other rX a rounded
					// rect filled with the gradient named by link.Color.
					if(link.Script.Trim() != "")
					{
						XmlElement linknode =InsertLink(shapenode,link.Script );
						linkimagenode = InsertImage(linknode,link.X,link.Y,link.Height,link.Width,link.ImageUrl,"");
					}
					else
						if(link.rX == -1)
							linkimagenode = InsertImage(shapenode,link.X,link.Y,link.Height,link.Width,link.ImageUrl,"");
						else
							linkimagenode =InsertRectGradient(shapenode,"",link.X,link.Y,link.Width,link.Height,link.rX,link.rY,link.Color );
					if(link.Tooltip.Trim() != "" )
						InsertTooltip(linkimagenode,link.Tooltip );
				}
			}

				// Insert the toolbar
			InsertToolbar(Basenode);

			return xmldoc;
		}

	 	
		//------------------------------------------------------------------
		private static void AssignPopup(XmlElement node,string ShapeId, bool popup)
		{
			// Only shapes with a popup get hover handlers; both pass the same POPUP id.
			if(popup)
			{
				InsertAttribute(node,"onmouseover","javascript:handleOver('POPUP"+ ShapeId +"',evt)");
				InsertAttribute(node,"onmouseout","javascript:handleOut('POPUP"+ ShapeId +"',evt)");
			}
		}

		/// <summary>
		/// The toolbar group sits at root level at (600,10), so the graph group's scale does not
		/// apply; the inner group shifts by (-80,-20) so buttons are placed from the panel rect's
		/// top-left corner.
		/// </summary>
		public static XmlElement InsertToolbar(XmlElement oBaseNode)
		{
			
			// Creating the Panel
			XmlElement panel = InsertGroup(oBaseNode,"toolbar","translate(600,10)","",""); 
			InsertRect(panel,"",-80,-20,160,25,"fill:#E3E3E3; stroke:#707070; stroke-width:0.2");

			XmlElement parentpanel = InsertGroup(panel,"","translate(-80,-20)","","");

			//down
			XmlElement downbutton = Insertpolygon(parentpanel,"fill:#C8C8C8; stroke:#707070; stroke-width:.2","12,5 5,20 20,20","javascript:PanSvg(0,136);","",0);
			InsertTooltip(downbutton,"Move Down");
			//up
			XmlElement upbutton = Insertpolygon(parentpanel,"fill:#C8C8C8; stroke:#707070; stroke-width:.2","21,5 36,5 28,20","javascript:PanSvg(0,-136);","",0);
			InsertTooltip(upbutton,"Move Up");
			//left
			XmlElement leftbutton = Insertpolygon(parentpanel,"fill:#C8C8C8; stroke:#707070; stroke-width:.2","50,5 36,14 50,20","javascript:PanSvg(136,0);","",0);
			InsertTooltip(leftbutton,"Move Left");
			//right
			XmlElement rightbutton = Insertpolygon(parentpanel,"fill:#C8C8C8; stroke:#707070; stroke-width:.2","55,5 55,20 69,14","javascript:PanSvg(-136,0);","",0);
			InsertTooltip(rightbutton,"Move Right");

			//Center Screen
			XmlElement centerbutton = InsertImage(parentpanel,75,5,16,16,"svgfiles/center.png","javascript:CenterScreen();");
			InsertTooltip(centerbutton,"Center Screen");
			//Fit to Screen
			XmlElement fittoscreenbutton = InsertImage(parentpanel,95,5,16,16,"svgfiles/fittoscreen.png","javascript:FitToScreen();");
			InsertTooltip(fittoscreenbutton,"Fit to Screen");
			//zoom in
			XmlElement zoominbutton = InsertImage(parentpanel,115,5,16,16,"svgfiles/zout.jpg","javascript:ZoomIn(1.1);");
			InsertTooltip(zoominbutton,"Zoom In");
			//zoom out
			XmlElement zoomoutbutton = InsertImage(parentpanel,135,5,16,16,"svgfiles/zin.jpg","javascript:ZoomOut(1.1);");
			InsertTooltip(zoomoutbutton,"Zoom Out");
			
			
			// Script references are appended to the root after the toolbar through xlink:href.
			InsertScriptLink(oBaseNode,"svgfiles/svg.js");
			InsertScriptLink(oBaseNode,"svgfiles/Title.js");
			
			return panel; 
		}

		/// <summary>
		/// Builds the whole root as one string and parses it: XML declaration, root svg with a
		/// 1000-by-1000 viewBox and mousemove/load handlers, and a script holding chart bounds and
		/// options as globals.
		/// </summary>
		private static XmlDocument RetrieveBaseSVG(GraphAbstract graphabs,bool FitToScreen,bool collapsibleview,double Scale)
		{
			XmlDocument xmldoc = new XmlDocument();
				
			string strDoc = "<?xml version=\"1.0\" standalone=\"yes\"?>"; 

			string myshapes = General.getNodeValues(graphabs);
			// Bounds add the same 10 as the border rect, so ChartWidth 500 gives iRightmostX 510;
			// booleans are lowercased to true/false and scale uses the invariant culture, so 1.5
			// stays 1.5, not 1,5.
			myshapes = "var iRightmostX = " + Convert.ToString(graphabs.ChartWidth + 10) + "; \r\n var iLeftmostX = " + graphabs.ChartLeft + ";\r\n var iTopmostY = " + graphabs.ChartTop + ";\r\n var iBottommostY = " + (graphabs.ChartHeight + 10) + ";\r\n var bFitToScreen = " + FitToScreen.ToString().ToLower() + ";\r\n var scale = " + Scale.ToString(CultureInfo.InvariantCulture) + ";\r\n var collapsibleview = " + collapsibleview.ToString().ToLower() + ";\r\n" + myshapes;
			// CDATA keeps the generated script, including General.getNodeValues' output after the
			// globals, out of XML parsing, so characters such as < and & need no escaping.
			myshapes = "<script><![CDATA[\r\nvar myshapes = new Array();\r\n" + myshapes + "]]></script>";
			strDoc += "<svg width='100%' height='100%' xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' viewBox='0 0 1000 1000' zoomAndPan='disable' enableZoomAndPanControls='false' onmousemove='Drag(evt);' onload='LoadHandler(evt);'> \r\n" + myshapes + "</svg>";
			// LoadXml throws XmlException if the assembled string is not well-formed.
			xmldoc.LoadXml(strDoc);		
			
			return xmldoc;

		}

		public static XmlDocument RetrieveBaseSVG()
		{
			XmlDocument xmldoc = new XmlDocument();
			
			string strDoc = "<?xml version=\"1.0\" standalone=\"yes\"?>";

			strDoc += "<svg width='100%' height='100%' xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' viewBox='0 0 1000 1000' zoomAndPan='disable' enableZoomAndPanControls='false' onmousemove='Drag(evt);' onload='LoadHandler(evt);'> \r\n</svg>";

			xmldoc.LoadXml(strDoc);		
			
			return xmldoc;

		}

		public static XmlAttribute InsertAttribute(XmlElement oTargetNode,string sAttributeName,string sAttributeValue) 
		{ 
			// The attribute has no namespace; SetNamedItem replaces an existing attribute of the
			// same name, so a second call overwrites rather than duplicates.
			XmlNode attrnode = oTargetNode.OwnerDocument.CreateNode(XmlNodeType.Attribute, sAttributeName, ""); 
			attrnode.Value = sAttributeValue; 
			oTargetNode.Attributes.SetNamedItem(attrnode); 
			return (XmlAttribute)attrnode; 
		}

		/// <summary>
		/// An a element with no href: its action is the onmousedown script.
		/// </summary>
		public static XmlElement InsertHyperLink(XmlElement oParentNode,string sEvent)
		{ 
			XmlElement anode = oParentNode.OwnerDocument.CreateElement("a",sXMLNamespace); 
			InsertAttribute(anode,"onmousedown",sEvent); 
			oParentNode.AppendChild(anode); 
			return anode; 
		}

		/// <summary>
		/// Unlike InsertHyperLink, the value becomes the element's xlink:href.
		/// </summary>
		public static XmlElement InsertLink(XmlElement oParentNode,string sEvent)
		{ 
			XmlElement anode = oParentNode.OwnerDocument.CreateElement("a",sXMLNamespace); 
			InsertLinkAttribute(anode,sEvent);
			oParentNode.AppendChild(anode); 
			return anode; 
		} 

		public static XmlAttribute InsertLinkAttribute(XmlElement oTargetNode,string sAttributeValue) 
		{  
			
			// Uses the xlink prefix and namespace declared on the root, so it serializes as
			// xlink:href without a new declaration.
			XmlAttribute attrnode = oTargetNode.OwnerDocument.CreateAttribute("xlink","href","http://www.w3.org/1999/xlink"); 
			attrnode.Value = sAttributeValue; 
			oTargetNode.Attributes.Append(attrnode); 
			return attrnode; 
		}

		public static XmlElement InsertGroup(XmlElement oParentNode,string sID){ 
			return InsertGroup(oParentNode,sID,"","","");
		
		}

		/// <summary>
		/// Empty strings skip the matching attribute, so the two-argument overload yields a g with
		/// at most an id.
		/// </summary>
		public static XmlElement InsertGroup(XmlElement oParentNode,string sID,string transform,string onmousedown,string onmouseup)
		{
			XmlElement gnode = oParentNode.OwnerDocument.CreateElement("g",sXMLNamespace);
			if(sID!="") InsertAttribute(gnode,"id",sID);
			if(transform!="") InsertAttribute(gnode,"transform",transform);
			if(onmousedown!="") InsertAttribute(gnode,"onmousedown",onmousedown);
			if(onmouseup!="") InsertAttribute(gnode,"onmouseup",onmouseup);
			oParentNode.AppendChild(gnode);
			return gnode;
		}

		public static XmlElement InsertScript(XmlElement oParentNode)
		{
			XmlElement scriptnode = oParentNode.OwnerDocument.CreateElement("script",sXMLNamespace);
			oParentNode.AppendChild(scriptnode);
			return scriptnode;
		}

		public static XmlCDataSection InsertCDataSection(XmlElement oParentNode, XmlDocument xmldoc, string Script)
		{
			// The section is created from xmldoc, which must be the parent's owner document;
			// otherwise AppendChild throws ArgumentException.
			XmlCDataSection scriptnode = xmldoc.CreateCDataSection(Script);
			oParentNode.AppendChild(scriptnode);
			return scriptnode;
		}
		
		public static XmlElement InsertScriptLink(XmlElement oParentNode, string sValue)
		{
			XmlElement scriptnode = oParentNode.OwnerDocument.CreateElement("script",sXMLNamespace);
			InsertLinkAttribute(scriptnode,sValue);
			oParentNode.AppendChild(scriptnode);
			return scriptnode;
		}

		public static XmlElement InsertTextBox(XmlElement oParentNode,string sId,string sText,double fX,double fY,string sStyle)
		{	return InsertTextBox(oParentNode,sId,sText,fX,fY,sStyle,true);	}
		
		/// <summary>
		/// Coordinates use sDecimalFormat; visibility is written only when hidden, and InnerText
		/// escapes markup in sText.
		/// </summary>
		public static XmlElement InsertTextBox(XmlElement oParentNode,string sId,string sText,double fX,double fY,string sStyle,bool visible)
		{
			XmlElement tnode = oParentNode.OwnerDocument.CreateElement("text",sXMLNamespace);
			InsertAttribute(tnode,"x",fX.ToString(sDecimalFormat, CultureInfo.InvariantCulture));
			InsertAttribute(tnode,"y",fY.ToString(sDecimalFormat, CultureInfo.InvariantCulture));
			InsertAttribute(tnode,"style",sStyle);
			if(sId!="") InsertAttribute(tnode,"id",sId);
			if(!visible) InsertAttribute(tnode,"visibility","hidden");
			tnode.InnerText=sText;
			oParentNode.AppendChild(tnode);
			return tnode;
		}
		
		public static XmlElement InsertText(XmlElement oParentNode,string sId,string sText,
			double fX, double fY,string sAlignment,string VerticalSpacing, int nwidth, int nSize, string sStyle)
		{
			XmlElement tnode = oParentNode.OwnerDocument.CreateElement("text",sXMLNamespace);
			InsertAttribute(tnode,"style",sStyle);
            // Only CRLF starts a new tspan line; a lone LF stays inside its line.
            string[] stringlist=System.Text.RegularExpressions.Regex.Split(sText,"\r\n");
			
			double yoffset = fY;
			
            double filler;
			
            // Line spacing from nSize: above 20 gives 40, exactly 20 gives 25, anything smaller
            // 10; with fY 30 and nSize 35 lines land at y 30, 70 and 110.
            if(nSize > 20) 
			{
				filler = 40;  
			}
			else if(nSize == 20)
			{
				filler = 25;
			}
			else
				filler = 10;

            for(int i = 0; i < stringlist.Length;i++) 
			{
				string[] substringlist = System.Text.RegularExpressions.Regex.Split(stringlist[i],"\t"); 
				// MIDDLE in any letter case centres at fX plus half nwidth, by integer division:
				// nwidth 75 puts it at fX + 37.
				if(sAlignment.ToUpper() == "MIDDLE")
                    insertspanText(tnode,substringlist[0].Trim(),fX + (nwidth / 2),yoffset,sAlignment, VerticalSpacing);
				else
					insertspanText(tnode,substringlist[0].Trim(),fX,yoffset,sAlignment,VerticalSpacing);

				// A line with exactly one tab gets the text after the tab right-aligned at
				// nwidth-5 on the same y; with more tabs only the first piece is written.
				if(substringlist.Length == 2)
					insertspanText(tnode,substringlist[1].Trim(),nwidth-5,yoffset,"end",VerticalSpacing);
				
				yoffset +=filler;
			}
			InsertAttribute(tnode,"text-anchor","start");

			oParentNode.AppendChild(tnode);
			return tnode;
		}
		
		public static XmlElement insertspanText(XmlElement oParentNode,string sText,double fX,double fY,string sAlignment, string VerticalSpacing)
		{ 
			XmlElement tspannode = oParentNode.OwnerDocument.CreateElement("tspan",sXMLNamespace);
			InsertAttribute(tspannode,"x",fX.ToString(sDecimalFormat, CultureInfo.InvariantCulture)); 
			// A positive fY sets an absolute y; zero or negative falls back to dy of
			// VerticalSpacing, relative to the previous line.
			if(fY > 0)
				InsertAttribute(tspannode,"y",fY.ToString(sDecimalFormat, CultureInfo.InvariantCulture));
			else
				InsertAttribute(tspannode,"dy",VerticalSpacing);
		
			// Horizontal Alignment control
			InsertAttribute(tspannode,"text-anchor",sAlignment);
			
			tspannode.InnerText=sText; 
			oParentNode.AppendChild(tspannode);
			return tspannode;
		}

		public static XmlElement Insertpolygon(XmlElement oParentNode,string style,string points,string onmousedown,string sId,double opacity)
		{		
			XmlElement pgon = oParentNode.OwnerDocument.CreateElement("polygon",sXMLNamespace);
			InsertAttribute(pgon,"style",style); 
			InsertAttribute(pgon,"points",points);
			// onmousedown is always written, even when empty; fill-opacity only for opacity above
			// 0.
			InsertAttribute(pgon,"onmousedown",onmousedown); 
			if(sId != "")
				InsertAttribute(pgon,"id",sId);
			
			if(opacity > 0)
				InsertAttribute(pgon,"fill-opacity",opacity.ToString(CultureInfo.InvariantCulture));

			oParentNode.AppendChild(pgon);
			return pgon;
		}

		public static XmlElement InsertGradient(XmlElement oParentNode,GradientColors gradientColor)
		{
			// x runs 0% to 100% at constant y, so color1 shades into color2 left to right across
			// the filled shape.
			XmlElement gradientelem =oParentNode.OwnerDocument.CreateElement("linearGradient",sXMLNamespace);
			InsertAttribute(gradientelem,"id",gradientColor.colorname);
			InsertAttribute(gradientelem,"x1","0%");
			InsertAttribute(gradientelem,"y1","0%");
			InsertAttribute(gradientelem,"x2","100%");
			InsertAttribute(gradientelem,"y2","0%");
			createGradientStop(gradientelem,"0%",gradientColor.color1);
			createGradientStop(gradientelem,"100%",gradientColor.color2);

			oParentNode.AppendChild(gradientelem);

			return gradientelem;
		}

		public static XmlElement createGradientStop(XmlElement oParentNode,string offset,string color)
		{
			XmlElement gnode = oParentNode.OwnerDocument.CreateElement("stop",sXMLNamespace);
			InsertAttribute(gnode,"offset",offset);
			// color is placed inside rgb(), so it must be a component list: "255,0,0" gives
			// stop-color:rgb(255,0,0).
			InsertAttribute(gnode,"style","stop-color:rgb(" + color + ");stop-opacity:1");
			oParentNode.AppendChild(gnode);
			return gnode;
		}

		public static XmlElement InsertTooltip(XmlElement oParentNode,string tooltip) 
		{ 
			XmlElement tnode = oParentNode.OwnerDocument.CreateElement("title",sXMLNamespace); 
			tnode.InnerText = tooltip; 
			oParentNode.AppendChild(tnode);
			return tnode;		 
		}

		public static XmlElement InsertImage(XmlElement oParentNode, int x, int y, int height ,int width,string imgurl, string onmousedown)
		{
			// Integer coordinates use default ToString; height comes before width in the
			// parameters, and the image source goes in xlink:href.
			XmlElement inode = oParentNode.OwnerDocument.CreateElement("image",sXMLNamespace);
			InsertAttribute(inode,"x",x.ToString()); 
			InsertAttribute(inode,"y",y.ToString()); 
			InsertAttribute(inode,"height",height.ToString()); 
			InsertAttribute(inode,"width",width.ToString()); 
			if(onmousedown != "")
				InsertAttribute(inode,"onmousedown",onmousedown);
			InsertLinkAttribute(inode,imgurl);
			oParentNode.AppendChild(inode); 
			return inode;
		}

		//------------------------------------------------------------------
		public static XmlElement InsertSVG(XmlElement oParentNode,string ShapeId, int X, int Y,bool visible)
		{
			// Width and height of 100% make the nested viewport as large as its parent's rather
			// than the shape's box; visibility is always written explicitly.
			XmlElement svgnode = oParentNode.OwnerDocument.CreateElement("svg",sXMLNamespace);
			InsertAttribute(svgnode,"id",ShapeId); 
			InsertAttribute(svgnode,"x",X.ToString()); 
			InsertAttribute(svgnode,"y",Y.ToString()); 
			InsertAttribute(svgnode,"height","100%"); 
			InsertAttribute(svgnode,"width","100%"); 
			
			if(visible)
				InsertAttribute(svgnode,"visibility","visible");
			else
				InsertAttribute(svgnode,"visibility","hidden");

			oParentNode.AppendChild(svgnode); 
			return svgnode;
		}
		//------------------------------------------------------------------
		public static XmlElement InsertAnimate(XmlElement oParentNode,string name,bool isOver)
		{
			XmlElement animatenode = oParentNode.OwnerDocument.CreateElement("animate",sXMLNamespace);
			// Starts on the named element's mouseover or mouseout, switches visibility over 0.1s,
			// and freeze keeps the end value.
			InsertAttribute(animatenode,"begin",name + (isOver?".mouseover":".mouseout"));
			InsertAttribute(animatenode,"dur","0.1s"); 
			InsertAttribute(animatenode,"attributeName","visibility"); 

			if(isOver)
			{
				InsertAttribute(animatenode,"from"," hidden"); 
				InsertAttribute(animatenode,"to","visible"); 
			}
			else
			{
				InsertAttribute(animatenode,"from","visible"); 
				InsertAttribute(animatenode,"to"," hidden"); 
			}
			
			InsertAttribute(animatenode,"fill","freeze");
			oParentNode.AppendChild(animatenode); 
			return animatenode;
		}

		//------------------------------------------------------------------
		public static XmlElement createDefs(XmlElement oParentNode,XmlElement refobj)
		{
			XmlElement defs = oParentNode.OwnerDocument.CreateElement("defs",sXMLNamespace); 
			// InsertBefore with a null reference appends, so the one-argument overload puts defs
			// last.
			oParentNode.InsertBefore(defs,refobj); 
			return defs; 
		}
		public static XmlElement createDefs(XmlElement oParentNode){ 
			return createDefs(oParentNode,null);
		}

		//------------------------------------------------------------------
		public static XmlElement InsertLine(XmlElement oParentNode,double fX1,double fY1, double fX2, double fY2, string sStyle, string Id,bool visible)
		{		
			XmlElement line = oParentNode.OwnerDocument.CreateElement("line",sXMLNamespace); 
			InsertAttribute(line,"x1",fX1.ToString(sDecimalFormat, CultureInfo.InvariantCulture)); 
			InsertAttribute(line,"y1",fY1.ToString(sDecimalFormat, CultureInfo.InvariantCulture)); 
			InsertAttribute(line,"x2",fX2.ToString(sDecimalFormat, CultureInfo.InvariantCulture)); 
			InsertAttribute(line,"y2",fY2.ToString(sDecimalFormat, CultureInfo.InvariantCulture)); 
			InsertAttribute(line,"visibility",(visible)?"visible":"hidden"); 
			InsertAttribute(line,"id",Id);
			InsertAttribute(line,"style",sStyle); 

			oParentNode.AppendChild(line);
			return line;
		}

		public static XmlElement InsertRectGradient(XmlElement oParentNode,double fX,double fY,double fWidth,double fHeight,string sStyle) {
				
			// sStyle is a gradient id, not a style: it becomes fill:url(#id) pointing at a
			// linearGradient in defs.
			return InsertRect(oParentNode,"",fX,fY,fWidth,fHeight,"fill:url(#" + sStyle +  ")");
		}
		public static XmlElement InsertRectGradient(XmlElement oParentNode,string sId,double fX,double fY,double fWidth,double fHeight,int rX, int rY, string sStyle) {
	
			return InsertRect(oParentNode,sId,fX,fY,fWidth,fHeight,rX,rY,"fill:url(#" + sStyle +  ")");
		}
		public static XmlElement InsertRect(XmlElement oParentNode,string sId,double fX,double fY,double fWidth,double fHeight,int rX, int rY, string sStyle) {
		
			XmlElement rect = InsertRect(oParentNode,sId,fX,fY,fWidth,fHeight,sStyle);
			InsertAttribute(rect,"rx",rX.ToString());
			InsertAttribute(rect,"ry",rY.ToString());
			return rect;
		}

		public static XmlElement InsertRect(XmlElement oParentNode,string Id,double fX,double fY,double fWidth,double fHeight,string Style){
		
			return InsertRect(oParentNode,Id,fX,fY,fWidth,fHeight,Style,null);
		}
		
		//------------------------------------------------------------------
		public static XmlElement InsertRect(XmlElement oParentNode,string Id,double fX,double fY,double fWidth,double fHeight,string Style,XmlElement refPreviousObj)
		{
			XmlElement rect = oParentNode.OwnerDocument.CreateElement("rect",sXMLNamespace); 
			if(Id != "") InsertAttribute(rect,"id",Id);
			InsertAttribute(rect,"x",fX.ToString(sDecimalFormat, CultureInfo.InvariantCulture));
			InsertAttribute(rect,"y",fY.ToString(sDecimalFormat, CultureInfo.InvariantCulture));
			InsertAttribute(rect,"width",fWidth.ToString(sDecimalFormat, CultureInfo.InvariantCulture));
			InsertAttribute(rect,"height",fHeight.ToString(sDecimalFormat, CultureInfo.InvariantCulture));
			InsertAttribute(rect,"style",Style); 

			oParentNode.InsertBefore(rect,refPreviousObj);
			return  rect;
		}

		//------------------------------------------------------------------
		public static XmlElement InsertMarker(XmlElement oParentNode, XmlElement RefObject)
		{       

			// Arrowhead with fixed id endArrow: refX 10, refY 5 puts the tip of the 10-by-10 box
			// on the line end, orient auto turns it along the line, and strokeWidth units scale it
			// with the stroke.
			XmlElement marker = oParentNode.OwnerDocument.CreateElement("marker",sXMLNamespace); 
			InsertAttribute(marker,"id","endArrow");
			InsertAttribute( marker, "viewBox", "0 0 10 10" ); 
			InsertAttribute( marker, "refX", "10" ); 
			InsertAttribute( marker, "refY", "5" ); 
			InsertAttribute( marker, "markerUnits", "strokeWidth" ); 
			InsertAttribute( marker, "orient", "auto" ); 
			InsertAttribute( marker, "markerWidth", "25" ); 
			InsertAttribute( marker, "markerHeight", "15" ); 

			XmlElement pLine = oParentNode.OwnerDocument.CreateElement("polyline",sXMLNamespace); 
			InsertAttribute(pLine, "points", "0,0 10,5 0,10 1,5");
			InsertAttribute(pLine, "fill", "#808080");
			marker.AppendChild(pLine); 		

			oParentNode.InsertBefore(marker,RefObject);
			return marker;
		}
	}

}
