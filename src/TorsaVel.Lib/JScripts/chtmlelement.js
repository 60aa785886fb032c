// TorsaVel.Lib: HTML element helpers.

// element by id, else by name (the calendar's cells and titles have names only)
function CHtmlElement_get(id)
{
	return document.getElementById(id) || document.getElementsByName(id)[0];
}

function CHtmlElement_create(tag, className, parent, text)
{
	var element = document.createElement(tag);
	if (className) element.className = className;
	if (text != null) element.appendChild(document.createTextNode(text));
	if (parent) parent.appendChild(element);
	return element;
}

function CHtmlElement_show(element, visible)
{
	element.style.visibility = visible ? 'visible' : 'hidden';
}
