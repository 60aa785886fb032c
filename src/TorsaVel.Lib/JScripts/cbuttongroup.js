// TorsaVel.Lib: CDialogBtn's client side.
var CButtonGroup_onloads = CCommon_onloads();

function onload_CButtonGroup(id, onclick, hidden)
{
	var button = document.getElementById(id);
	if (hidden)
		CHtmlElement_show(button, false);
	button.onclick = function () { CCommon_run(onclick, button); };
}
