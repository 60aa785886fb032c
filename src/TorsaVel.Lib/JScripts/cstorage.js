// TorsaVel.Lib: CStorage's client side. When realtime, the datecode DScript is loaded afresh every interval;
// when its datecode differs from the table's, the table DScript is loaded afresh and onloadTable runs.
var CStorage_onloads = CCommon_onloads();
var CStorage_storages = {};

function onload_CStorage(id, path, datecodeScript, tableScript, realtime, interval, onloadTable)
{
	CStorage_storages[id] = { path: path, tableScript: tableScript, onloadTable: onloadTable };
	CStorage_ontable_loaded(id);
	if (realtime)
		setInterval(function () { CStorage_load(path + '/' + datecodeScript); }, interval);
}

function CStorage_load(url)
{
	var script = document.createElement('script');
	script.src = url + '?' + new Date().getTime();
	script.onload = script.onerror = function () { script.remove(); };
	document.body.appendChild(script);
}

function CStorage_datecode_comparator(id, datecode)
{
	if (datecode != window[id + '_dt'].datecode)
		CStorage_load(CStorage_storages[id].path + '/' + CStorage_storages[id].tableScript);
}

function CStorage_ontable_loaded(id)
{
	CCommon_run(CStorage_storages[id].onloadTable, window[id + '_dt']);
}
