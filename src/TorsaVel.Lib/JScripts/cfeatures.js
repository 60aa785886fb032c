// TorsaVel.Lib: CFeatures' client side. Each test that is on writes Passed or Failed into
// Testing_<Name>_score and shows its table (in silent mode only a failed one); the Resolve link stays
// only on failure.
var CFeatures_onloads = CCommon_onloads();

function CFeatures_onload(id, silent, testPopup, testCookies, testPageCache)
{
	if (testPopup) CFeatures_score('PopupWindow', CFeatures_popup(), silent);
	if (testCookies) CFeatures_score('Cookies', CFeatures_cookies(), silent);
	if (testPageCache) CFeatures_score('PageCache', CFeatures_pageCache(), silent);
}

function CFeatures_score(name, passed, silent)
{
	document.getElementById('Testing_' + name + '_score').innerHTML = passed ? 'Passed' : 'Failed';
	if (passed)
		document.getElementById('Testing_' + name + '_link').innerHTML = '&nbsp;';
	CTable_show('Testing_' + name, !(passed && silent));
}

function CFeatures_popup()
{
	var popup = window.open('', 'CFeatures_popup', 'width=50,height=50');
	if (popup == null || popup.closed)
		return false;
	popup.close();
	return true;
}

function CFeatures_cookies()
{
	document.cookie = 'CFeatures_test=1; path=/';
	var passed = document.cookie.indexOf('CFeatures_test=1') != -1;
	document.cookie = 'CFeatures_test=; path=/; expires=Thu, 01 Jan 1970 00:00:00 GMT';
	return passed;
}

// the page is asked for again: caching is off when the answer forbids keeping it
function CFeatures_pageCache()
{
	var request = new XMLHttpRequest();
	request.open('HEAD', location.href, false);
	request.send(null);
	var cacheControl = (request.getResponseHeader('Cache-Control') || '') + (request.getResponseHeader('Pragma') || '');
	return /no-cache|no-store/i.test(cacheControl);
}
