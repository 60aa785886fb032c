-- TorsaVel.Lib: CStorage's tables. dscript keeps a sql_id and a datecode for each SqlString;
-- domain's row 0 is read and written by testUserInstance and write_enabled_test.
create table dscript (sql_id bigint primary key, datecode bigint, sqlstring nvarchar(4000));
create table domain (domain_id int primary key, datecode bigint);
insert into domain values (0, 0);
