-- SpaceFamily.db: the tables whose names the readers fix. Family tables that callers name
-- (typeName, tableName) are their own data and are added beside these.
CREATE TABLE EquipmentCoil (Id INTEGER PRIMARY KEY, Name TEXT, Image TEXT, Form TEXT, Systeme TEXT,
    EquipKind TEXT, Model TEXT, Cooling TEXT, Heat TEXT, FamilyFile TEXT, Note TEXT);
CREATE TABLE Ware (Id INTEGER PRIMARY KEY, Name TEXT, Image TEXT, Preview2D TEXT, Category INTEGER,
    FamilyFile TEXT, Note TEXT);
CREATE TABLE Furniture (Id INTEGER PRIMARY KEY, Name TEXT, Image TEXT, Preview2D TEXT, Category INTEGER,
    FamilyFile TEXT, Note TEXT);
CREATE TABLE DLJ_IndoorUnit (SortNum INTEGER, Classify TEXT, Class TEXT, Type TEXT, Model TEXT,
    ColdCapability REAL, HeatCapability REAL, ElectHeat TEXT, ColdPower REAL, HeatPower REAL,
    MaxAirVolume REAL, MaxPress TEXT, Length INTEGER, Width INTEGER, Height INTEGER,
    PanelLength INTEGER, PanelWidth INTEGER, PanelHeight INTEGER, GasPipeDia REAL, LiquidPipeDia REAL,
    CondenPipeDia REAL, Voltage INTEGER, Weight REAL, Price TEXT, Noise TEXT, Note TEXT,
    PreviewSymbol TEXT, PreviewReal TEXT, FamilyFile TEXT, BackUpPara1 TEXT, BackUpPara2 TEXT);
CREATE TABLE DLJ_OutDoorUnit (SortNum INTEGER, Classify TEXT, Class TEXT, Type TEXT, Model TEXT,
    ColdCapability REAL, HeatCapability REAL, ColdPower REAL, HeatPower REAL, MaxConnCount INTEGER,
    Length INTEGER, Width INTEGER, Height INTEGER, GasPipeDia REAL, LiquidPipeDia REAL,
    RefrigerantType TEXT, RefrigerantKG REAL, Voltage INTEGER, Weight REAL, Price TEXT, Noise TEXT,
    Note TEXT, PreviewSymbol TEXT, PreviewReal TEXT, FamilyFile TEXT, BackUpPara1 TEXT, BackUpPara2 TEXT);
