/*
 * Rebuilds the test fixtures before each test: it deletes the family folders and the .db files,
 * creates SQLite databases from the shipped .sql schemas plus the row scripts held here, and
 * writes the family files the readers load. The HVAC and plumbing library databases go under
 * FamilyLib\2018 beside the test binaries, the space, pump and MEP databases under
 * Product.DataLocation, and model family files under Product.FamilyLocation\2018 in one folder per
 * table. Count lets a test check how many elements a call added to a Document.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Mono.Data.Sqlite;
using WelviVio.LIB;
using WelviVio.Revit;

namespace WelviVio.DataModel.Tests
{
    /// <summary>
    /// Lays the databases and family files anew, where the readers look for them: the shipped
    /// schemas with the rows and tables of a caller.
    /// </summary>
    public static class TestData
    {
        /// <summary>
        /// Both library databases and the Elbow and Globe family files sit here; Reset deletes the
        /// parent FamilyLib folder, so everything below it is cleared.
        /// </summary>
        public static readonly string FamilyLib = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FamilyLib", "2018");

        /// <summary>
        /// Appended after SpaceFamily.sql, so Furniture, Ware, EquipmentCoil and the DLJ tables
        /// come from the shipped schema, while FireExtinguisher, WaterTank, WaterTankPara and
        /// SystemSymbol are created here. Some values serve edge cases: Category 0 and 1 for the
        /// filters, Chair's empty Note, the parentless SystemSymbol rows, the empty family file of
        /// Unnamed fan, and '' or '-' in numeric DLJ columns.
        /// </summary>
        const string SpaceFamilyRows = @"
INSERT INTO Furniture VALUES (11, 'Desk', 'desk.png', 'desk2d.png', 1, 'Desk.rfa', 'oak'),
    (12, 'Chair', 'chair.png', 'chair2d.png', 0, 'Chair.rfa', ''), (13, 'Sofa', 'sofa.png', 'sofa2d.png', 1, 'Sofa.rfa', '');
INSERT INTO Ware VALUES (1, 'Hook', 'hook.png', '', 0, 'Hook.rfa', ''), (2, 'Rail', 'rail.png', '', 0, 'Rail.rfa', ''),
    (3, 'Shelf', 'shelf.png', '', 0, 'Shelf.rfa', ''), (4, 'Bin', 'bin.png', '', 0, 'Bin.rfa', '');
INSERT INTO EquipmentCoil VALUES (1, 'FCU-01', 'fcu1.png', 'Ceiling', 'TwoPipe', 'Concealed', 'FP-68', '3.6', '5.4', 'FCU-01.rfa', 'quiet'),
    (2, 'FCU-02', 'fcu2.png', 'Floor', 'FourPipe', 'Exposed', 'FP-85', '4.5', '6.8', 'FCU-02.rfa', '');
CREATE TABLE FireExtinguisher (Style TEXT, TypeA TEXT, TypeB TEXT, Lenght TEXT, Width TEXT);
INSERT INTO FireExtinguisher VALUES ('MF/ABC3', '2A', '55B', '500', '180'), ('MF/ABC3', '1A', '21B', '450', '160'),
    ('MF/ABC5', '3A', '89B', '600', '200');
CREATE TABLE WaterTank (Id INTEGER PRIMARY KEY, Name TEXT, Image TEXT, FamilyFile TEXT);
INSERT INTO WaterTank VALUES (1, 'Steel tank', 'steel.png', 'SteelTank.rfa'), (2, 'SMC tank', 'smc.png', 'SmcTank.rfa');
CREATE TABLE WaterTankPara (Id INTEGER, Type TEXT, IPWidth TEXT, IPLength TEXT, IPHeight TEXT, Volume TEXT,
    Thickness TEXT, Weight TEXT, MAWidth TEXT, MALength TEXT, MAHeight TEXT, SeriesType TEXT, Status TEXT, StatusBit TEXT);
INSERT INTO WaterTankPara VALUES (1, 'A', '1000', '2000', '1500', '3', '4', '120', '1100', '2100', '1600', 'S1', 'ok', '1'),
    (1, 'B', '2000', '2000', '1500', '6', '4', '200', '2100', '2100', '1600', 'S2', 'ok', '1'),
    (2, 'C', '1000', '1000', '1000', '1', '3', '60', '1100', '1100', '1100', 'S1', 'old', '0');
CREATE TABLE SystemSymbol (Id INTEGER PRIMARY KEY, Name TEXT, ParentId INTEGER, FamilyFile TEXT);
INSERT INTO SystemSymbol VALUES (1, 'Valves', 0, NULL), (2, 'Fans', 0, NULL), (3, 'Gate valve', 1, 'GateValve.rfa'),
    (4, 'Check valve', 1, 'CheckValve.rfa'), (5, 'Axial fan', 2, 'AxialFan.rfa'), (6, 'Unnamed fan', 2, ''),
    (7, 'Gate valve detail', 3, 'Detail.rfa');
INSERT INTO DLJ_IndoorUnit VALUES (1, 'Acme', 'Cassette', 'Four-way', 'K-28', 2.8, 3.2, 1.5, 0.05, 0.06, 600, 30, 840, 840, 246,
    950, 950, 35, 9.52, 6.35, 25, 220, 24.5, 3800, '35dB', 'n', 'k28.png', 'k28.jpg', 'K-28.rfa', '', ''),
    (2, 'Borg', 'Duct', 'Slim', 'D-56', 5.6, 6.3, '', 0.1, 0.1, 900, '-', 1000, 700, 200,
    0, 0, 0, 12.7, 6.35, 25, 220, 30, '', '38dB', '', '', '', 'D-56.rfa', '', '');
INSERT INTO DLJ_OutDoorUnit VALUES (1, 'Acme', 'VRF', 'Mini', 'O-120', 12, 14, 3.5, 3.4, 6, 940, 340, 1210, 15.88, 9.52,
    'R410A', 3.9, 380, 96, 21000, '55dB', '', 'o120.png', 'o120.jpg', 'O-120.rfa', '', ''),
    (2, 'Borg', 'VRF', 'Maxi', 'O-450', 45, 50, 12, 11, 26, 1340, 765, 1690, 28.58, 15.88, 'R410A', 11.5, 380, 310, '-',
    '62dB', '', '', '', 'O-450.rfa', '', '');";

        /// <summary>
        /// Categories rows are Id, parent Id and name, with NULL for a root; Families rows are Id,
        /// category Id, name, key and file; Types belong to a family by its Id, and TypeParams to a
        /// type. Tee's first type has an empty name and Damper has no types.
        /// </summary>
        const string HvacRows = @"
INSERT INTO Categories VALUES (1, NULL, 'Ducts'), (2, 1, 'Elbows'), (3, 2, 'Rectangular'), (4, 3, 'Mitred'), (5, 1, 'Tees'),
    (6, NULL, 'Terminals'), (7, 5, 'Equal'), (8, 5, 'Reducing');
INSERT INTO Families VALUES (1, 1, 'Damper', 'DMP', 'Damper.rfa'), (2, 2, 'Elbow', 'ELB', 'Elbow.rfa'),
    (3, 3, 'RectElbow', 'REL', 'RectElbow.rfa'), (4, 4, 'MitredElbow', 'MEL', 'MitredElbow.rfa'), (5, 5, 'Tee', 'TEE', 'Tee.rfa'),
    (6, 5, 'Cross', 'CRS', 'Cross.rfa'), (7, 6, 'Diffuser', 'DIF', 'Diffuser.rfa'), (8, 6, 'Grille', 'GRL', 'Grille.rfa');
INSERT INTO Types VALUES (1, 2, 'R100'), (2, 2, 'R200'), (3, 5, ''), (4, 5, 'T50');
INSERT INTO TypeParams VALUES (1, 1, 'Width', '100'), (2, 1, 'Angle', '90'), (3, 2, 'Width', '200'), (4, 2, 'Angle', '90'),
    (5, 2, 'Material', 'Steel');";

        /// <summary>
        /// Run against a separate Plumbing.db with the same library schema; Globe is the only
        /// family with types, DN50 first.
        /// </summary>
        const string PlumbingRows = @"
INSERT INTO Categories VALUES (1, NULL, 'Valves'), (2, 1, 'Gate'), (3, NULL, 'Filters'), (4, NULL, 'Meters');
INSERT INTO Families VALUES (1, 1, 'Globe', 'GLB', 'Globe.rfa'), (2, 1, 'Butterfly', 'BFV', 'Butterfly.rfa'),
    (3, 2, 'Knife', 'KNF', 'Knife.rfa'), (4, 3, 'Strainer', 'STR', 'Strainer.rfa'), (5, 4, 'WaterMeter', 'WMT', 'WaterMeter.rfa');
INSERT INTO Types VALUES (1, 1, 'DN50'), (2, 1, 'DN80');";

        public static void Reset()
        {
            // Removing both family roots first clears files an earlier test wrote, such as
            // Pump.rfa.
            foreach (string folder in new[] { Product.FamilyLocation, Path.GetDirectoryName(FamilyLib) })
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
            // Only the .db files go, since the .sql schemas in the same folder are read below; a
            // database left in place would make the CREATE TABLE statements here fail and the
            // inserts repeat rows.
            foreach (string db in Directory.GetFiles(Product.DataLocation, "*.db"))
            {
                File.Delete(db);
            }
            Directory.CreateDirectory(FamilyLib);
            // One schema file serves both library databases, and each gets its own rows.
            string libSchema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FamilyLib.sql"));
            Run(Path.Combine(FamilyLib, "HVAC.db"), libSchema + HvacRows);
            Run(Path.Combine(FamilyLib, "Plumbing.db"), libSchema + PlumbingRows);
            Run(Data("SpaceFamily.db"), File.ReadAllText(Data("SpaceFamily.sql")) + SpaceFamilyRows);
            // Main maps each factory to its table; only Pump_Acme is created, so Borg has no
            // table.
            Run(Data("Pump.db"), File.ReadAllText(Data("Pump.sql")) + @"
INSERT INTO Main VALUES (1, 'Acme', 'Pump_Acme'), (2, 'Borg', 'Pump_Borg');
CREATE TABLE Pump_Acme (Model TEXT, Flow REAL, Head REAL);
INSERT INTO Pump_Acme VALUES ('IS65-50', 25, 20), ('IS80-65', 50, 32);");
            // DataMEP.db gets no shipped schema, only the PumpSeries table written here.
            Run(Data("DataMEP.db"), @"CREATE TABLE PumpSeries (Model TEXT, Flow REAL, Head REAL);
INSERT INTO PumpSeries VALUES ('ISG50', 12.5, 20), ('ISG65', 25, 32);");

            // Each family file is plain text: the category name on the first line and the type
            // names after it, the first one listed being the type the tests expect by default.
            FamilyFile(FamilyLib, "Elbow.rfa", "OST_MechanicalEquipment", "R100", "R200");
            FamilyFile(FamilyLib, "Globe.rfa", "OST_PipeAccessory", "DN50", "DN80");
            FamilyFile(ModelFamilies("Pump"), "Pump-IS65.rfa", "OST_MechanicalEquipment", "IS65-50", "IS65-40");
            foreach (string name in new[] { "Desk", "Chair", "Sofa" })
            {
                FamilyFile(ModelFamilies("Furniture"), name + ".rfa", "OST_Furniture", name + " small", name + " large");
            }
            foreach (string name in new[] { "Hook", "Rail", "Shelf", "Bin" })
            {
                FamilyFile(ModelFamilies("Ware"), name + ".rfa", "OST_GenericModel", name + " 1", name + " 2");
            }
            // Only FCU-01.rfa is written; FCU-02 has a row in EquipmentCoil but no file.
            FamilyFile(ModelFamilies("EquipmentCoil"), "FCU-01.rfa", "OST_MechanicalEquipment", "FP-68", "FP-85");
        }

        /// <summary>
        /// Path of a database or schema file in Product.DataLocation.
        /// </summary>
        public static string Data(string file)
        {
            return Path.Combine(Product.DataLocation, file);
        }

        /// <summary>
        /// Model family folders are one per table under version 2018, the layout the space and pump
        /// readers search for a version 2018 Document.
        /// </summary>
        public static string ModelFamilies(string table)
        {
            return Path.Combine(Product.FamilyLocation, "2018", table);
        }

        /// <summary>
        /// The whole script, with all its statements, runs through one ExecuteNonQuery; opening a
        /// connection to a file that does not exist creates the database.
        /// </summary>
        public static void Run(string db, string sql)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + db))
            {
                connection.Open();
                new SqliteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Counts the elements of class T in the document, so a test can see how many families a
        /// call loaded.
        /// </summary>
        public static int Count<T>(Document doc) where T : Element
        {
            return HYElementFilter.GetElementByClass(typeof(T), doc).Count;
        }

        static void FamilyFile(string folder, string file, string category, params string[] types)
        {
            // Creating the folder first lets files go into per-table folders that Reset has just
            // deleted.
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, file), new[] { category }.Concat(types));
        }
    }
}
