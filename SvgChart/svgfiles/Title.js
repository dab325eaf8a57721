// The chart's detail popups: the POPUP<id> box that zalvarelSVG puts at the document root shows
// beside the pointer while it is over the box's label. ViewPoint comes from svg.js.

function handleOver(popupId, evt)
{
	var popup = document.getElementById(popupId);
	var point = ViewPoint(evt);
	popup.setAttribute("x", point.x + 10);
	popup.setAttribute("y", point.y + 10);
	popup.setAttribute("visibility", "visible");
}

function handleOut(popupId, evt)
{
	document.getElementById(popupId).setAttribute("visibility", "hidden");
}
