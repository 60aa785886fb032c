// TorsaVel.Lib: table helpers.

function CTable_show(id, visible)
{
	CHtmlElement_show(document.getElementById(id), visible);
}
