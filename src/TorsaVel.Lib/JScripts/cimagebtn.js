// TorsaVel.Lib: CImageBtn's client side.
var CImageBtn_onloads = CCommon_onloads();

function onload_CImageBtn(id, onclick, enabled, hidden, imageMouseOver, imageMouseOut, imageDisabled, imageSelected, selected, tooltip)
{
	var button = document.getElementById(id);
	var imageOut = selected ? imageSelected : imageMouseOut;
	button.title = tooltip;
	if (hidden)
		CHtmlElement_show(button, false);
	if (!enabled)
	{
		CStylesheet_backgroundImage(button, imageDisabled);
		return;
	}
	CStylesheet_backgroundImage(button, imageOut);
	button.onmouseover = function ()
	{
		button.className = 'btn_selected_onmouseover';
		CStylesheet_backgroundImage(button, imageMouseOver);
	};
	button.onmouseout = function ()
	{
		button.className = 'btn_selected_onmouseout';
		CStylesheet_backgroundImage(button, imageOut);
	};
	button.onclick = function () { CCommon_run(onclick, button); };
}
