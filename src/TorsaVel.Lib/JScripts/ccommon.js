// TorsaVel.Lib: code the control scripts share.
// Each control script keeps its onload calls in an array <Name>_onloads, which the startup lines at
// the end of the form fill; on window load every entry is evaluated, in order.
var CCommon_onloadLists = [];

function CCommon_onloads()
{
	var onloads = [];
	CCommon_onloadLists[CCommon_onloadLists.length] = onloads;
	return onloads;
}

// runs a page author's script code with "this" bound to the given object
function CCommon_run(code, self)
{
	if (code)
		return new Function(code).call(self);
}

window.addEventListener('load', function ()
{
	for (var i = 0; i < CCommon_onloadLists.length; i++)
		for (var k = 0; k < CCommon_onloadLists[i].length; k++)
			eval(CCommon_onloadLists[i][k]);
});
