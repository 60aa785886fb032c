// TorsaVel.Lib: the delimiters of CStorage's tables and journals (write_JS_Datatable, extract_JS_DataSet):
// \u001A between values, \u001B between lines, \u001C between journals.
var delim1A = '\u001A';
var delim1B = '\u001B';
var delim1C = '\u001C';
