// TorsaVel.Lib: CCalendar's English names.
var Month01Name = 'January', Month02Name = 'February', Month03Name = 'March', Month04Name = 'April';
var Month05Name = 'May', Month06Name = 'June', Month07Name = 'July', Month08Name = 'August';
var Month09Name = 'September', Month10Name = 'October', Month11Name = 'November', Month12Name = 'December';

var Day01OfWeekEx = 'Sunday', Day02OfWeekEx = 'Monday', Day03OfWeekEx = 'Tuesday', Day04OfWeekEx = 'Wednesday';
var Day05OfWeekEx = 'Thursday', Day06OfWeekEx = 'Friday', Day07OfWeekEx = 'Saturday';
