// TorsaVel.Lib: the table that a CStorage DScript fills: columns and each row are values joined by delim1A.
// CStorage's DScripts load in the head of the form, before cstorage.js: until it runs, they find
// CStorage_onloads null and leave the table alone.
var CStorage_onloads = null;

function CDataTable()
{
	this.sql_id = 0;
	this.datecode = '';
	this.columns = '';
	this.rows = [];
}
