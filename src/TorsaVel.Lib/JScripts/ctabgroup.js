// TorsaVel.Lib: CTabGroup's client side. A tab group's DScript fills CTabGroup_preloads with CTab items;
// CTabGroupRendering(), called right after it inside the div that CTabGroup opens, draws the tab strip
// and the panel there.
var CTabGroup_preloads = [];

function CTab(title, action, toolTip, height, text)
{
	this.title = title;
	this.action = action;
	this.toolTip = toolTip;
	this.height = height;
	this.text = text;
}

function CTabGroupRendering(height, width, action)
{
	var scripts = document.getElementsByTagName('script');
	var host = scripts[scripts.length - 1].parentNode;
	var tabs = CTabGroup_preloads.slice(0);
	var strip = CHtmlElement_create('div', 'tab_strip', host);
	var panel = CHtmlElement_create('div', 'tab_panel', host);
	panel.style.width = width;
	panel.style.height = height;

	function show(index)
	{
		for (var i = 0; i < tabs.length; i++)
			strip.childNodes[i].className = (i == index) ? 'tab tab_selected' : 'tab';
		panel.innerHTML = tabs[index].text;
	}

	for (var i = 0; i < tabs.length; i++)
	{
		var tab = CHtmlElement_create('span', 'tab', strip, tabs[i].title);
		tab.title = tabs[i].toolTip;
		tab.style.minHeight = tabs[i].height;
		tab.onclick = (function (index)
		{
			return function ()
			{
				show(index);
				CCommon_run(tabs[index].action, tabs[index]);
				CCommon_run(action, tabs[index]);
			};
		})(i);
	}
	if (tabs.length > 0)
		show(0);
}
