/*
 * Emits a month calendar that runs in the browser: a header with month and year fields between
 * previous and next image buttons, a row of weekday abbreviations in the chosen language, and a
 * grid of 37 named date buttons. No dates are computed on the server; the markup and the queued
 * onload entry call CCalendar_* JavaScript functions by name and pass the control ID. OnPreRender
 * runs first in the page lifecycle: it registers the script files and queues a CCalendar_onload
 * call carrying the ID and the two update handler strings. Render then writes inline name
 * assignments for the language and the markup. The ID links both phases, since every element name,
 * the table id and the onload key are built from it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using TorsaVel.Lib;
using System.Data.SqlClient;

namespace TorsaVel.Lib.Controls {
	/// <summary>
	/// ToolboxData is the tag a designer inserts when the control is dropped on a page, with {0}
	/// replaced by the registered tag prefix. All settings below are plain fields that are read
	/// only while the page renders, so a change made after Render has run does not reach that
	/// response.
	/// </summary>
	[
	DefaultProperty("Text"),
	ToolboxData("<{0}:CCalendar runat=server></{0}:CCalendar>")
	]
	public class CCalendar : ControlBase {
		/// <summary>
		/// Pixel counts kept as bare text, because RenderCalendar appends "px" itself; a value such
		/// as "80px" would produce "80pxpx" in the style. This one sizes the month input in the
		/// header, default 80.
		/// </summary>
		private string _monthWidth;
		/// <summary>
		/// Sizes the year input in the header, default 40, with the same bare-number rule.
		/// </summary>
		private string _yearWidth;
		/// <summary>
		/// Sizes every one of the 37 date buttons alike, default 35; their height is fixed at 25px
		/// in the markup and does not follow this value.
		/// </summary>
		private string _cellWidth;

		/// <summary>
		/// JavaScript source text, not a server event. It is only forwarded, escaped, into the
		/// client CCalendar_onload call built in OnPreRender.
		/// </summary>
		private string _onDateUpdate;
		/// <summary>
		/// Same as _onDateUpdate, but it fills the third argument of the onload call.
		/// </summary>
		private string _onMonthUpdate;

		/// <summary>
		/// Width and Height are given ints, which Unit converts implicitly to pixel units, so the
		/// default box is 200 by 200 px. Language is left unset here; RenderCalendar fills it in if
		/// it is still null.
		/// </summary>
		public CCalendar() : base () {
			_width			=	200;
			_height			=	200;
			_monthWidth		=	"80";
			_yearWidth		=	"40";
			_cellWidth		=	"35";
		}

		/// <summary>
		/// Stores the raw value in _id and does not pass it to the base ID. That raw value is used
		/// verbatim in element names, the table id, the onclick arguments and the onload key, so
		/// two calendars with the same ID would produce the same names and the same onload key.
		/// </summary>
		public override string ID {
			set {
				_id			=	value;
			}
			get {
				return(_id);
			}
		}

		/// <summary>
		/// Kept in _hidden; neither render method in this class reads the field directly.
		/// </summary>
		public bool Hidden {
			set {
				_hidden		=	value;
			}
			get {
				return(_hidden);
			}
		}

		/// <summary>
		/// Overrides the base Width with the local _width field. The constructor default is 200 px,
		/// and RenderCalendar does not read the field itself.
		/// </summary>
		public override Unit Width {
			set {
				_width			=	value;
			}
			get {
				return(_width);
			}
		}

		/// <summary>
		/// Local height, default 200 px, handled the same way as Width.
		/// </summary>
		public override Unit Height {
			set {
				_height			=	value;
			}
			get {
				return(_height);
			}
		}

		/// <summary>
		/// RenderCalendar matches this against exactly "English", "French", "Spanish", "Italian"
		/// and "German", with case-sensitive comparison. Null becomes "English" and is written
		/// back, so after a render the getter returns "English". Any other text, for example
		/// "english", matches no case: the weekday headers come out empty and no name assignments
		/// are written.
		/// </summary>
		public string Language {
			set {
				_language		=	value;
			}
			get {
				return(_language);
			}
		}

		/// <summary>
		/// Only stored. The holiday script registered in OnPreRender is always the United States
		/// one, whatever this holds.
		/// </summary>
		public string Nationality {
			set {
				_nationality		=	value;
			}
			get {
				return(_nationality);
			}
		}

		public string MonthWidth {
			set {
				_monthWidth		=	value;
			}
			get {
				return(_monthWidth);
			}
		}

		public string YearWidth {
			set {
				_yearWidth		=	value;
			}
			get {
				return(_yearWidth);
			}
		}

		/// <summary>
		/// A single value styles all 37 date buttons.
		/// </summary>
		public string CellWidth {
			set {
				_cellWidth		=	value;
			}
			get {
				return(_cellWidth);
			}
		}

		/// <summary>
		/// Despite the On prefix this is script text for the browser. Set it before OnPreRender,
		/// because that is when its value is copied into the onload entry.
		/// </summary>
		public string OnDateUpdate {
			set {
				_onDateUpdate		=	value;
			}
			get {
				return(_onDateUpdate);
			}
		}

		/// <summary>
		/// Script text for month changes, copied in OnPreRender in the same way as OnDateUpdate.
		/// </summary>
		public string OnMonthUpdate {
			set {
				_onMonthUpdate		=	value;
			}
			get {
				return(_onMonthUpdate);
			}
		}

		/// <summary>
		/// Base output is written first and the calendar markup follows. RenderCalendar takes no
		/// writer argument and writes through the member named output.
		/// </summary>
		protected override void Render(HtmlTextWriter output) {
			base.Render(output);

			RenderCalendar();
		}

		/// <summary>
		/// ASP.NET runs OnPreRender before Render, so the script registrations and the onload entry
		/// are set up before any markup is written.
		/// </summary>
		protected override void OnPreRender(EventArgs e) {
			base.OnPreRender(e);

			// The names are registered in this order: shared helpers first, then the calendar
			// script, then its holiday and name data. The holiday and name entries are fixed to
			// "United States" and "English" whatever Language and Nationality hold.
			Rendering.StartupLibJsFile("CCommon");
			Rendering.StartupLibJsFile("CHtmlElement");
			Rendering.StartupLibJsFile("CCalendar");
			Rendering.StartupLibJsFile("CCalendar.Holidays/United States");
			Rendering.StartupLibJsFile("CCalendar.Names/English");

			// Builds one JavaScript statement that appends to the CCalendar_onloads array, because
			// assigning at index length adds at the end. With two calendars on a page, their
			// entries queue in the order their OnPreRender runs.
			string scriptString				=	"";
			// The entry is itself a single-quoted string, and inside it the handlers sit in
			// double-quoted arguments. That gives two levels of quoting, which is why each handler
			// goes through getJSstring twice. For the ID cal1 the stored text begins
			// CCalendar_onload("cal1", and ends with the two handlers. In the verbatim strings
			// each doubled quote becomes one quote.
			scriptString					=	scriptString + @"CCalendar_onloads[CCalendar_onloads.length] = 'CCalendar_onload(""" + _id + @""", """ + getJSstring(getJSstring(_onDateUpdate)) + @""", """ + getJSstring(getJSstring(_onMonthUpdate)) + @""");'; ";
			// Ends the statement with CRLF so that whatever script follows starts on its own line.
			scriptString					=	scriptString + "\r\n";

			// The key is built from the ID, e.g. "cal1_onload", so each calendar queues under its
			// own key and two controls with the same ID share one.
			Rendering.EndingJsCode(_id + "_onload", scriptString);
		}

		/// <summary>
		/// Writes two things in sequence: an inline script with the localized globals, then the
		/// nested tables. Month and day names go to the browser as script assignments, while the
		/// weekday abbreviations are baked into the header cells through d0 to d6.
		/// </summary>
		private void RenderCalendar() {
			output.WriteLine(@"");

			output.WriteLine(@"<script language='javascript'>");

			// Assigns a page-global variable, so every calendar on the page rewrites the same
			// global; the last one written wins.
			output.WriteLine(@"ctrlImagePath = '" + ctrlImagePath + @"';");

			// Header labels for the seven columns, d0 in the leftmost column. In every branch d0
			// is the Sunday abbreviation, so the grid runs Sunday to Saturday. They stay empty
			// when Language matches no case.
			string d0			=	"";
			string d1			=	"";
			string d2			=	"";
			string d3			=	"";
			string d4			=	"";
			string d5			=	"";
			string d6			=	"";
			// This default is stored in the field itself, not in a local copy.
			if (_language == null)
				_language		=	"English";

			switch (_language) {
				// English writes no Month or Day assignments and only sets the header
				// abbreviations, so those script globals are left as they already are in the page.
				case "English":
					// address table
					d0		=	"Sun";
					d1		=	"Mon";
					d2		=	"Tue";
					d3		=	"Wed";
					d4		=	"Thu";
					d5		=	"Fri";
					d6		=	"Sat";

					break;

				// Each non-English branch writes twelve MonthNNName globals numbered 01 to 12 and
				// seven DayNNOfWeekEx globals numbered 01 to 07, with Day01 as Sunday to match d0.
				// The accented characters are written as they are, so the response encoding must
				// be able to carry them.
				case "French":
					// names
					output.WriteLine(@"Month01Name = 'Janvier';");
					output.WriteLine(@"Month02Name = 'Février';");
					output.WriteLine(@"Month03Name = 'Mars';");
					output.WriteLine(@"Month04Name = 'Avril';");
					output.WriteLine(@"Month05Name = 'Mai';");
					output.WriteLine(@"Month06Name = 'Juin';");
					output.WriteLine(@"Month07Name = 'Juillet';");
					output.WriteLine(@"Month08Name = 'Août';");
					output.WriteLine(@"Month09Name = 'Septembre';");
					output.WriteLine(@"Month10Name = 'Octobre';");
					output.WriteLine(@"Month11Name = 'Novembre';");
					output.WriteLine(@"Month12Name = 'Décembre';");

					output.WriteLine(@"Day01OfWeekEx = 'Dimanche';");
					output.WriteLine(@"Day02OfWeekEx = 'Lundi';");
					output.WriteLine(@"Day03OfWeekEx = 'Mardi';");
					output.WriteLine(@"Day04OfWeekEx = 'Mercredi';");
					output.WriteLine(@"Day05OfWeekEx = 'Jeudi';");
					output.WriteLine(@"Day06OfWeekEx = 'Vendredi';");
					output.WriteLine(@"Day07OfWeekEx = 'Samedi';");

					// address table
					d0		=	"Dim";
					d1		=	"Lun";
					d2		=	"Mar";
					d3		=	"Mer";
					d4		=	"Jeu";
					d5		=	"Ven";
					d6		=	"Sam";

					break;

				// Spanish follows the same pattern: twelve month globals, seven weekday globals,
				// then the header abbreviations.
				case "Spanish":
					// names
					output.WriteLine(@"Month01Name = 'Enero';");
					output.WriteLine(@"Month02Name = 'Febrero';");
					output.WriteLine(@"Month03Name = 'Marzo';");
					output.WriteLine(@"Month04Name = 'Abril';");
					output.WriteLine(@"Month05Name = 'Mayo';");
					output.WriteLine(@"Month06Name = 'Junio';");
					output.WriteLine(@"Month07Name = 'Julio';");
					output.WriteLine(@"Month08Name = 'Agosto';");
					output.WriteLine(@"Month09Name = 'Septiembre';");
					output.WriteLine(@"Month10Name = 'Octubre';");
					output.WriteLine(@"Month11Name = 'Noviembre';");
					output.WriteLine(@"Month12Name = 'Diciembre';");

					output.WriteLine(@"Day01OfWeekEx = 'Domingo';");
					output.WriteLine(@"Day02OfWeekEx = 'Lunes';");
					output.WriteLine(@"Day03OfWeekEx = 'Martes';");
					output.WriteLine(@"Day04OfWeekEx = 'Miércoles';");
					output.WriteLine(@"Day05OfWeekEx = 'Jueves';");
					output.WriteLine(@"Day06OfWeekEx = 'Viernes';");
					output.WriteLine(@"Day07OfWeekEx = 'Sábado';");

					// address table
					d0		=	"Dom";
					d1		=	"Lun";
					d2		=	"Mar";
					d3		=	"Mie";
					d4		=	"Jue";
					d5		=	"Vie";
					d6		=	"Sáb";

					break;

				// Italian follows the same pattern.
				case "Italian":
					// names
					output.WriteLine(@"Month01Name = 'Gennaio';");
					output.WriteLine(@"Month02Name = 'Febbraio';");
					output.WriteLine(@"Month03Name = 'Marzo';");
					output.WriteLine(@"Month04Name = 'Aprile';");
					output.WriteLine(@"Month05Name = 'Maggio';");
					output.WriteLine(@"Month06Name = 'Giugno';");
					output.WriteLine(@"Month07Name = 'Luglio';");
					output.WriteLine(@"Month08Name = 'Agosto';");
					output.WriteLine(@"Month09Name = 'Settembre';");
					output.WriteLine(@"Month10Name = 'Ottobre';");
					output.WriteLine(@"Month11Name = 'Novembre';");
					output.WriteLine(@"Month12Name = 'Dicembre';");

					output.WriteLine(@"Day01OfWeekEx = 'Domenica';");
					output.WriteLine(@"Day02OfWeekEx = 'Lunedí';");
					output.WriteLine(@"Day03OfWeekEx = 'Martedí';");
					output.WriteLine(@"Day04OfWeekEx = 'Mercoledí';");
					output.WriteLine(@"Day05OfWeekEx = 'Giovedí';");
					output.WriteLine(@"Day06OfWeekEx = 'Venerdí';");
					output.WriteLine(@"Day07OfWeekEx = 'Sabato';");

					// address table
					d0		=	"Dom";
					d1		=	"Lun";
					d2		=	"Mar";
					d3		=	"Mer";
					d4		=	"Gio";
					d5		=	"Ven";
					d6		=	"Sab";

					break;

				// German follows the same pattern.
				case "German":
					// names
					output.WriteLine(@"Month01Name = 'Januar';");
					output.WriteLine(@"Month02Name = 'Februar';");
					output.WriteLine(@"Month03Name = 'März';");
					output.WriteLine(@"Month04Name = 'April';");
					output.WriteLine(@"Month05Name = 'Mai';");
					output.WriteLine(@"Month06Name = 'Juni';");
					output.WriteLine(@"Month07Name = 'Juli';");
					output.WriteLine(@"Month08Name = 'August';");
					output.WriteLine(@"Month09Name = 'September';");
					output.WriteLine(@"Month10Name = 'Oktober';");
					output.WriteLine(@"Month11Name = 'November';");
					output.WriteLine(@"Month12Name = 'Dezember';");

					output.WriteLine(@"Day01OfWeekEx = 'Sonntag';");
					output.WriteLine(@"Day02OfWeekEx = 'Montag';");
					output.WriteLine(@"Day03OfWeekEx = 'Dienstag';");
					output.WriteLine(@"Day04OfWeekEx = 'Mittwoch';");
					output.WriteLine(@"Day05OfWeekEx = 'Donnerstag';");
					output.WriteLine(@"Day06OfWeekEx = 'Freitag';");
					output.WriteLine(@"Day07OfWeekEx = 'Samstag';");

					// address table
					d0		=	"Son";
					d1		=	"Mon";
					d2		=	"Die";
					d3		=	"Mit";
					d4		=	"Don";
					d5		=	"Fre";
					d6		=	"Sam";

					break;
			}

			// Closes the inline script before any markup, so the name globals are assigned as soon
			// as the browser reaches this point in the page.
			output.WriteLine(@"</script>");

			output.WriteLine(@"");

			// The helper results are pasted in unchanged. getDim must return ready-made attribute
			// text, and the other three must return CSS declarations that fit inside the
			// single-quoted style attribute.
			output.WriteLine(@"<div border='1' cellpadding='0' cellspacing='0' "+getDim()+" style='"+getStylePosition()+getStyleVisibility()+getZindex()+@"' >");

			// The table id is the raw control ID; the inner inputs are found by names built from
			// the same ID.
			output.WriteLine(@"<table id='"+_id+"' border='1' cellpadding='0' cellspacing='0' style='border-collapse: collapse;' >");
    		output.WriteLine(@"<tr>");
     		// The header cell uses an absolute image path, unlike the buttons inside it, which
     		// take their image folder from iPath.
     		output.WriteLine(@"<td align='middle' width='100%' align='center' bgcolor='#4271AD' height='15%' background='/TorsaVel.Lib/Controls/Images/app_frame_10.gif' >");
     		output.WriteLine(@"<font face='Arial'>");
			// One line writes the whole header: back image, month input, forward image, back
			// image, year input, forward image. Each image's onclick passes the ID as a string,
			// e.g. onclick='CCalendar_previousMonth("cal1")'. The inputs are named cal1_month and
			// cal1_year and have no value here, so their text is left for the client script to
			// fill. Both back arrows share one image, and so do both forward arrows.
			output.WriteLine(@"<img onclick='CCalendar_previousMonth(""" + _id + @""")' border='0' src='" + iPath + "button_reverse2.gif' style='cursor: pointer; '></font><input type='button' name='" + _id + @"_month' style='color: #FFFF00; font-family: Verdana; font-size: 8pt; border: 0px solid #4271AD; background-color: transparent; font-weight:bold; font-style:italic; height:14px; vertical-align: middle; width:" + _monthWidth + @"px'><font face='Arial'><img onclick='CCalendar_nextMonth(""" + _id + @""")' border='0' src='" + iPath + @"button_forward2.gif' style='cursor: pointer; '><img onclick='CCalendar_previousYear(""" + _id + @""")' border='0' src='" + iPath + "button_reverse2.gif' style='cursor: pointer; '></font><input type='button' name='" + _id + @"_year' style='color: #FFFF00; font-family: Verdana; font-size: 8pt; border: 0px solid #4271AD; background-color: transparent; font-weight:bold; height:14px; vertical-align: middle; width:" + _yearWidth + @"px'><font face='Arial'><img onclick='CCalendar_nextYear(""" + _id + @""")' border='0' src='" + iPath + "button_forward2.gif' style='cursor: pointer; '></font></td>");
			output.WriteLine(@"</tr>");

   			output.WriteLine(@"<tr>");
   			output.WriteLine(@"<td valign='bottom'  height='100%' >");
    		// The inner borderless table fills the lower cell and holds the weekday row and the
    		// date grid.
    		output.WriteLine(@"<table border='0' cellpadding='0' cellspacing='0' style='border-collapse: collapse' width='100%' height='100%'>");
      		output.WriteLine(@"<tr>");
        	// Seven header cells at 14% each take 98% of the width, and d0 to d6 are placed left
        	// to right.
        	output.WriteLine(@"<th bgcolor='#CC3300' style='font-family: Verdana; font-size: 8pt; color: #FFFFFF' width='14%'>");
          	output.WriteLine(@"<span style='font-weight: 400'>"+d0+"</span></th>");
        	output.WriteLine(@"<th bgcolor='#CC3300' style='font-family: Verdana; font-size: 8pt; color: #FFFFFF' width='14%'>");
          	output.WriteLine(@"<span style='font-weight: 400'>"+d1+"</span></th>");
        	output.WriteLine(@"<th bgcolor='#CC3300' style='font-family: Verdana; font-size: 8pt; color: #FFFFFF' width='14%'>");
          	output.WriteLine(@"<span style='font-weight: 400'>"+d2+"</span></th>");
        	output.WriteLine(@"<th bgcolor='#CC3300' style='font-family: Verdana; font-size: 8pt; color: #FFFFFF' width='14%'>");
          	output.WriteLine(@"<span style='font-weight: 400'>"+d3+"</span></th>");
        	output.WriteLine(@"<th bgcolor='#CC3300' style='font-family: Verdana; font-size: 8pt; color: #FFFFFF' width='14%'>");
          	output.WriteLine(@"<span style='font-weight: 400'>"+d4+"</span></th>");
        	output.WriteLine(@"<th bgcolor='#CC3300' style='font-family: Verdana; font-size: 8pt; color: #FFFFFF' width='14%'>");
          	output.WriteLine(@"<span style='font-weight: 400'>"+d5+"</span></th>");
        	output.WriteLine(@"<th bgcolor='#CC3300' style='font-family: Verdana; font-size: 8pt; color: #FFFFFF' width='14%'>");
          	output.WriteLine(@"<span style='font-weight: 400'>"+d6+"</span></th>");
      		output.WriteLine(@"</tr>");

      		// First week row, slots 0 to 6. In an inline handler, value resolves to the clicked
      		// button's own value property, so each click reports whatever label the client wrote
      		// onto that button.
      		output.WriteLine(@"<tr>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center'>");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_0'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_1'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_2'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_3'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_4'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_5'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_6'></td>");
      		output.WriteLine(@"</tr>");

      		// The slot index continues across rows as 7 × row + column. For example, row 1
      		// (counting from 0), column 3 gives slot 10.
      		output.WriteLine(@"<tr>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center'>");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_7'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_8'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_9'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_10'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_11'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_12'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_13'></td>");
      		output.WriteLine(@"</tr>");

      		// Slots 14 to 20.
      		output.WriteLine(@"<tr>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_14'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_15'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_16'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_17'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_18'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_19'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_20'></td>");
      		output.WriteLine(@"</tr>");

      		// Slots 21 to 27.
      		output.WriteLine(@"<tr>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_21'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_22'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_23'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_24'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_25'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_26'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_27'></td>");
      		output.WriteLine(@"</tr>");

      		// Slots 28 to 34.
      		output.WriteLine(@"<tr>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_28'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_29'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_30'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_31'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_32'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_33'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_34'></td>");
      		output.WriteLine(@"</tr>");

      		// Only slots 35 and 36 are buttons here, and the last five cells are fixed blanks.
      		// Thirty-seven slots is the most a month can need: a 31-day month starting in the
      		// Saturday column has 6 leading slots, and its days then run from slot 6 to slot 36.
      		output.WriteLine(@"<tr>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_35'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
          	output.WriteLine(@"<input onclick='CCalendar_selected_date(""" + _id + @""", value)' type='button' style='color: #008080; font-family: Verdana; font-size: 8pt; border: 1px solid #FFFFFF; background-color: #FFFFFF; width:" + _cellWidth + @"px; height:25px' name='" + _id + "_date_36'></td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
        	output.WriteLine(@"&nbsp;</td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
        	output.WriteLine(@"&nbsp;</td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
        	output.WriteLine(@"&nbsp;</td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
        	output.WriteLine(@"&nbsp;</td>");
        	output.WriteLine(@"<td bgcolor='#FFFFFF' align='center' >");
        	output.WriteLine(@"&nbsp;</td>");
      		output.WriteLine(@"</tr>");

    		// Closes the inner table and its cell, then the outer row and table, in nesting order.
    		output.WriteLine(@"</table></td>");
  			output.WriteLine(@"</tr>");
			output.WriteLine(@"</table>");

			// Closes the outer positioning div, so the whole calendar sits in that one box.
			output.WriteLine(@"</div>");

			output.WriteLine(@"");
		}
	}
}
