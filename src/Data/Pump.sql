-- Pump.db: Main lists the manufacturers, each with the name of the table of its pumps.
CREATE TABLE Main (Id INTEGER PRIMARY KEY, Factory TEXT NOT NULL, TableName TEXT NOT NULL);
