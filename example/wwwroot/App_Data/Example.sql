-- The example page's table, which its CStorage keeps in step with open pages.
create table city (city_id int primary key, name nvarchar(50), visitors int);
insert into city values (1, 'Berlin', 10), (2, 'St. John''s', 20), (3, 'Vienna', 30);
