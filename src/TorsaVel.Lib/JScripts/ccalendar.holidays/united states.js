// TorsaVel.Lib: CCalendar's holidays, the US federal holidays. CCalendar_holidays(year, month) answers
// { day: name } for the month (0 = January).

// the day of the n-th weekday (0 = Sunday) of a month; n = -1 for the last one
function CCalendar_weekday(year, month, weekday, n)
{
	if (n < 0)
	{
		var last = new Date(year, month + 1, 0);
		return last.getDate() - (last.getDay() - weekday + 7) % 7;
	}
	var first = new Date(year, month, 1).getDay();
	return 1 + (weekday - first + 7) % 7 + (n - 1) * 7;
}

function CCalendar_holidays(year, month)
{
	var holidays = {};
	switch (month)
	{
		case 0:
			holidays[1] = "New Year's Day";
			holidays[CCalendar_weekday(year, 0, 1, 3)] = 'Martin Luther King Jr. Day';
			break;
		case 1: holidays[CCalendar_weekday(year, 1, 1, 3)] = "Washington's Birthday"; break;
		case 4: holidays[CCalendar_weekday(year, 4, 1, -1)] = 'Memorial Day'; break;
		case 5: holidays[19] = 'Juneteenth'; break;
		case 6: holidays[4] = 'Independence Day'; break;
		case 8: holidays[CCalendar_weekday(year, 8, 1, 1)] = 'Labor Day'; break;
		case 9: holidays[CCalendar_weekday(year, 9, 1, 2)] = 'Columbus Day'; break;
		case 10:
			holidays[11] = 'Veterans Day';
			holidays[CCalendar_weekday(year, 10, 4, 4)] = 'Thanksgiving Day';
			break;
		case 11: holidays[25] = 'Christmas Day'; break;
	}
	return holidays;
}
