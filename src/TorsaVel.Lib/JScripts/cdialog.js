// TorsaVel.Lib: CDialog's client side. The dialog is dragged by its header row; the close image runs
// OnPreClose, CDialog_onclose and OnClose.
var CDialog_onloads = CCommon_onloads();

function CDialog_onload(id)
{
	var header = document.getElementById(id + '_header');
	header.style.cursor = 'move';
	CDrag_attach(header, document.getElementById(id));
}

function CDialog_onclose(id)
{
	CTable_show(id, false);
}
