// The chart's client script: fit, centre, zoom, pan and drag the group id="graph", and collapse
// or expand a branch. The inline script that zalvarelSVG writes before it declares the chart's
// bounds (iLeftmostX, iRightmostX, iTopmostY, iBottommostY), bFitToScreen, the graph's scale and
// myshapes, one entry per box: id, child ids joined by "@", height, width, x, y, visible,
// expanded, level.

// The view is the root's 1000x1000 viewBox.
var viewSize = 1000;
// The graph's transform is translate(translateX,translateY) scale(scale), as the C# writes it.
var translateX = 0;
var translateY = 0;
var dragging = false;
var dragX = 0;
var dragY = 0;

function SetTransform()
{
	document.getElementById("graph").setAttribute("transform",
		"translate(" + translateX + "," + translateY + ") scale(" + scale + ")");
}

// The pointer's position in view units.
function ViewPoint(evt)
{
	var root = document.documentElement;
	var point = root.createSVGPoint();
	point.x = evt.clientX;
	point.y = evt.clientY;
	return point.matrixTransform(root.getScreenCTM().inverse());
}

function LoadHandler(evt)
{
	if(bFitToScreen)
		FitToScreen();
}

function FitToScreen()
{
	scale = Math.min(viewSize / (iRightmostX - iLeftmostX), viewSize / (iBottommostY - iTopmostY));
	CenterScreen();
}

function CenterScreen()
{
	translateX = viewSize / 2 - scale * (iLeftmostX + iRightmostX) / 2;
	translateY = viewSize / 2 - scale * (iTopmostY + iBottommostY) / 2;
	SetTransform();
}

// Scales by factor, the point at the middle of the view staying in place.
function ZoomIn(factor)
{
	translateX = viewSize / 2 - (viewSize / 2 - translateX) * factor;
	translateY = viewSize / 2 - (viewSize / 2 - translateY) * factor;
	scale *= factor;
	SetTransform();
}

function ZoomOut(factor)
{
	ZoomIn(1 / factor);
}

function PanSvg(dx, dy)
{
	translateX += dx;
	translateY += dy;
	SetTransform();
}

// mode 1 on the graph's mousedown, 0 on its mouseup.
function SwitchDragMode(evt, mode)
{
	dragging = mode == 1;
	var point = ViewPoint(evt);
	dragX = point.x;
	dragY = point.y;
}

function Drag(evt)
{
	if(!dragging)
		return;
	var point = ViewPoint(evt);
	PanSvg(point.x - dragX, point.y - dragY);
	dragX = point.x;
	dragY = point.y;
}

function FindShape(id)
{
	for(var i = 0; i < myshapes.length; i++)
		if(myshapes[i][0] == id)
			return myshapes[i];
	return null;
}

function SetVisibility(id, visible)
{
	var element = document.getElementById(id);
	if(element)
		element.setAttribute("visibility", visible ? "visible" : "hidden");
}

// Shows or hides a box, its connector lines and its +/- markers (an element marked visible
// shows through a hidden ancestor), and below it the children of an expanded box.
function ShowShape(shape, visible)
{
	var expanded = shape[7] == "true";
	shape[6] = String(visible);
	SetVisibility(shape[0], visible);
	for(var line = 1; line <= 3; line++)
		SetVisibility(shape[0] + "L" + line, visible);
	SetVisibility("1MK" + shape[0], visible && !expanded);
	SetVisibility("2MK" + shape[0], visible && expanded);
	var children = shape[1] == "" ? [] : shape[1].split("@");
	for(var i = 0; i < children.length; i++)
		ShowShape(FindShape(children[i]), visible && expanded);
}

// The -/+ marker under a box: collapses the branch, or expands it again.
function showHideNode(id)
{
	var shape = FindShape(id);
	shape[7] = String(shape[7] != "true");
	ShowShape(shape, true);
}
