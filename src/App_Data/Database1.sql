CREATE TABLE "User" (Id integer PRIMARY KEY AUTOINCREMENT, first nvarchar, last nvarchar, email nvarchar, password nvarchar,
    birthday_month nvarchar, birthday_day nvarchar, birthday_year nvarchar, sex nvarchar, imageurl nvarchar);
CREATE TABLE Share (Id integer PRIMARY KEY AUTOINCREMENT, fid integer REFERENCES "User" (Id), text nvarchar, image nvarchar);
