// TorsaVel.Lib: CComboBox's client side. The text box is txb<id>, the list lst<id>; the list's items are
// the page's own options.
var CComboBox_onloads = CCommon_onloads();
var CComboBox_boxes = {};

function CComboBox_onload(id, imagePath, maxListHeight)
{
	CComboBox_boxes[id] = { imagePath: imagePath, maxListHeight: parseInt(maxListHeight) || 0, closed: 0 };
}

function CComboBox_button_on(id, img)
{
	img.src = CComboBox_boxes[id].imagePath + 'ddlButton_on.gif';
}

function CComboBox_button_off(id, img)
{
	img.src = CComboBox_boxes[id].imagePath + 'ddlButton_off.gif';
}

function CComboBox_show(id, visible)
{
	var list = document.getElementById('lst' + id);
	var height = 0;
	if (visible)
	{
		height = list.options.length * 16 + 4;
		if (CComboBox_boxes[id].maxListHeight > 0)
			height = Math.min(height, CComboBox_boxes[id].maxListHeight);
	}
	list.size = Math.max(2, list.options.length);
	list.style.height = height + 'px';
	CHtmlElement_show(list, visible);
	if (visible)
		list.focus();
}

// the button opens or closes the list; a click on the button that blurred the open list only closes it
function CComboBox_click(id)
{
	var list = document.getElementById('lst' + id);
	if (list.style.visibility == 'visible')
		CComboBox_show(id, false);
	else if (new Date().getTime() - CComboBox_boxes[id].closed > 300)
		CComboBox_show(id, true);
}

function CComboBox_select(id)
{
	var list = document.getElementById('lst' + id);
	if (list.selectedIndex < 0)
		return;
	document.getElementById('txb' + id).value = list.options[list.selectedIndex].text;
	CComboBox_show(id, false);
}

function CComboBox_blur(id)
{
	if (document.getElementById('lst' + id).style.visibility == 'visible')
		CComboBox_boxes[id].closed = new Date().getTime();
	CComboBox_show(id, false);
}

// a click in the text box closes the list
function CComboBox_onchangeText(id)
{
	CComboBox_show(id, false);
}
