// TorsaVel.Lib: CCalendar's client side. The month's days fill the cells <id>_date_0..36 from the weekday
// of the 1st; today and holidays (CCalendar_holidays, from the nationality's script) are marked.
var CCalendar_onloads = CCommon_onloads();
var CCalendar_calendars = {};

function CCalendar_onload(id, onDateUpdate, onMonthUpdate)
{
	var today = new Date();
	CCalendar_calendars[id] = { id: id, year: today.getFullYear(), month: today.getMonth(), selectedDate: null,
		onDateUpdate: onDateUpdate, onMonthUpdate: onMonthUpdate };
	CCalendar_show(id);
}

function CCalendar_show(id)
{
	var calendar = CCalendar_calendars[id];
	var first = new Date(calendar.year, calendar.month, 1).getDay();
	var days = new Date(calendar.year, calendar.month + 1, 0).getDate();
	var holidays = CCalendar_holidays(calendar.year, calendar.month);
	var today = new Date();

	CHtmlElement_get(id + '_month').value = window['Month' + (calendar.month < 9 ? '0' : '') + (calendar.month + 1) + 'Name'];
	CHtmlElement_get(id + '_year').value = calendar.year;

	for (var i = 0; i <= 36; i++)
	{
		var cell = CHtmlElement_get(id + '_date_' + i);
		var day = i - first + 1;
		var date = new Date(calendar.year, calendar.month, day);
		var isDay = day >= 1 && day <= days;
		var isToday = isDay && date.toDateString() == today.toDateString();
		var isSelected = isDay && calendar.selectedDate != null && date.getTime() == calendar.selectedDate.getTime();

		cell.value = isDay ? day : '';
		cell.title = (isDay && holidays[day]) ? holidays[day] : '';
		cell.className = isToday ? 'ccalendar_today' : (cell.title ? 'ccalendar_holiday' : '');
		cell.style.color = cell.title ? '#CC3300' : '#008080';
		cell.style.fontWeight = cell.title ? 'bold' : '';
		cell.style.borderColor = isToday ? '#CC3300' : '#FFFFFF';
		cell.style.backgroundColor = isSelected ? '#C8C8FF' : '#FFFFFF';
	}
}

function CCalendar_move(id, months)
{
	var calendar = CCalendar_calendars[id];
	var moved = new Date(calendar.year, calendar.month + months, 1);
	calendar.year = moved.getFullYear();
	calendar.month = moved.getMonth();
	CCalendar_show(id);
	CCommon_run(calendar.onMonthUpdate, calendar);
}

function CCalendar_previousMonth(id) { CCalendar_move(id, -1); }
function CCalendar_nextMonth(id) { CCalendar_move(id, 1); }
function CCalendar_previousYear(id) { CCalendar_move(id, -12); }
function CCalendar_nextYear(id) { CCalendar_move(id, 12); }

function CCalendar_selected_date(id, value)
{
	if (value == '')
		return;
	var calendar = CCalendar_calendars[id];
	calendar.selectedDate = new Date(calendar.year, calendar.month, parseInt(value));
	CCalendar_show(id);
	CCommon_run(calendar.onDateUpdate, calendar);
}
