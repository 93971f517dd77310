-- Schema of a family library of the stand-in in HYFamilyLibDataManager.cs: the database
-- FamilyLib/<version>/<subject>.db, with the family files it names beside it.
CREATE TABLE Categories (Id INTEGER PRIMARY KEY, ParentId INTEGER REFERENCES Categories (Id), Name TEXT NOT NULL);
CREATE TABLE Families (Id INTEGER PRIMARY KEY, CategoryId INTEGER NOT NULL REFERENCES Categories (Id),
    Name TEXT NOT NULL, KeyName TEXT, FileName TEXT NOT NULL);
CREATE TABLE Types (Id INTEGER PRIMARY KEY, FamilyId INTEGER NOT NULL REFERENCES Families (Id), Name TEXT NOT NULL);
CREATE TABLE TypeParams (Id INTEGER PRIMARY KEY, TypeId INTEGER NOT NULL REFERENCES Types (Id), Name TEXT NOT NULL, Value TEXT);
