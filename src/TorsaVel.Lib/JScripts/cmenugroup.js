// TorsaVel.Lib: CMenuGroup's client side. A menu group's DScript fills CMenuGroup_preloads with CMenu
// items; CMenuGroupRendering(), called right after it inside the div that CMenuGroup opens, draws that
// group's menu bar there. Each group keeps its own copy of the items, since the next group's DScript
// refills the preloads.
var CMenuGroup_preloads = [];

function CMenu(title, action, toolTip, width, separator, indicatorType, indicatorValue, radioGroup)
{
	this.title = title;
	this.action = action;
	this.toolTip = toolTip;
	this.width = width;
	this.separator = separator;
	this.indicatorType = indicatorType;
	this.indicatorValue = indicatorValue;
	this.radioGroup = radioGroup;
	this.cMenuCol = [];
}

function CMenuGroupRendering()
{
	var scripts = document.getElementsByTagName('script');
	var bar = CHtmlElement_create('div', 'xmenu_bar', scripts[scripts.length - 1].parentNode);
	var group = { items: CMenuGroup_preloads.slice(0), open: [] };

	for (var i = 0; i < group.items.length; i++)
		CMenuGroup_title(group, bar, group.items[i]);

	document.addEventListener('click', function (event)
	{
		if (!bar.contains(event.target))
			CMenuGroup_close(group, 0);
	});
}

function CMenuGroup_title(group, bar, menu)
{
	var title = CHtmlElement_create('span', 'xmenu_title', bar, menu.title);
	title.title = menu.toolTip;
	title.style.width = menu.width + 'px';
	title.onclick = function ()
	{
		var open = group.open[0] && group.open[0].menu == menu;
		CMenuGroup_close(group, 0);
		if (menu.cMenuCol.length > 0 && !open)
			CMenuGroup_popup(group, menu, 0, bar, title.offsetLeft, title.offsetTop + title.offsetHeight);
		CCommon_run(menu.action, menu);
	};
}

// opens the sub items of menu as popup number level, at left/top within bar
function CMenuGroup_popup(group, menu, level, bar, left, top)
{
	var popup = CHtmlElement_create('div', 'xmenu_popup', bar);
	popup.style.left = left + 'px';
	popup.style.top = top + 'px';
	group.open[level] = { menu: menu, element: popup };

	for (var i = 0; i < menu.cMenuCol.length; i++)
		CMenuGroup_item(group, menu.cMenuCol[i], level, bar, popup);
}

function CMenuGroup_item(group, item, level, bar, popup)
{
	if (item.separator)
	{
		CHtmlElement_create('hr', 'xmenu_separator', popup).style.width = item.width + 'px';
		return;
	}

	var row = CHtmlElement_create('div', 'xmenu_item', popup);
	row.style.width = item.width + 'px';
	row.title = item.toolTip;
	var mark = CHtmlElement_create('span', 'xmenu_mark', row);
	CHtmlElement_create('span', null, row, item.title);
	if (item.cMenuCol.length > 0)
		CHtmlElement_create('span', 'xmenu_arrow', row, '\u25B8');
	CMenuGroup_mark(item, mark);

	function openSubItems()
	{
		var open = group.open[level + 1];
		if (open && open.menu == item) return;
		CMenuGroup_close(group, level + 1);
		if (item.cMenuCol.length > 0)
			CMenuGroup_popup(group, item, level + 1, bar, popup.offsetLeft + popup.offsetWidth, popup.offsetTop + row.offsetTop);
	}
	row.onmouseenter = openSubItems;
	row.onclick = function ()
	{
		if (item.cMenuCol.length > 0)
		{
			openSubItems();
			return;
		}
		if (item.indicatorType == 'Check')
			item.indicatorValue = !item.indicatorValue;
		else if (item.indicatorType == 'Radio')
		{
			CMenuGroup_each(group.items, function (other)
			{
				if (other.indicatorType == 'Radio' && other.radioGroup == item.radioGroup)
					other.indicatorValue = false;
			});
			item.indicatorValue = true;
		}
		CMenuGroup_close(group, 0);
		CCommon_run(item.action, item);
	};
}

function CMenuGroup_mark(item, mark)
{
	if (!item.indicatorValue)
		mark.innerHTML = '';
	else
		mark.innerHTML = (item.indicatorType == 'Check') ? '\u2713' : (item.indicatorType == 'Radio') ? '\u25CF' : '';
}

function CMenuGroup_each(items, action)
{
	for (var i = 0; i < items.length; i++)
	{
		action(items[i]);
		CMenuGroup_each(items[i].cMenuCol, action);
	}
}

// closes the popups from level on
function CMenuGroup_close(group, level)
{
	while (group.open.length > level)
		group.open.pop().element.remove();
}
