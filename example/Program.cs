/*
 * Makes sure the SQLite database exists, prints every indoor and outdoor unit the reader returns,
 * and, given two arguments, looks up one family type in a new in-memory Revit document. Schema
 * creation has to happen first, because the reader's queries run against that file.
 */
using System;
using System.IO;
using Autodesk.Revit.DB;
using Mono.Data.Sqlite;
using WelviVio.DataModel;
using WelviVio.LIB;

// The part the add-in plays: usage is Example.exe [table id].
class Program
{
    static void Main(string[] args)
    {
        // As the installer would: a database that is absent is made from the shipped schema.
        string db = Path.Combine(Product.DataLocation, COMMON_QT.DB_NAME);
        // The schema script runs only when the file is absent, so data already in an existing
        // database is kept on later runs.
        if (!File.Exists(db))
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + db))
            {
                connection.Open();
                new SqliteCommand(File.ReadAllText(Path.Combine(Product.DataLocation, "SpaceFamily.sql")), connection).ExecuteNonQuery();
            }
        }

        SpaceFamilyDataReader reader = new SpaceFamilyDataReader();
        Console.WriteLine("Indoor units:");
        foreach (DLJ_IndoorUnit unit in reader.GetIndoorUnit())
        {
            Console.WriteLine("  {0} {1} {2}: cooling {3} kW, heating {4} kW", unit.Factory, unit.Type, unit.Model, unit.ColdCapability, unit.HeatCapability);
        }
        Console.WriteLine("Outdoor units:");
        foreach (DLJ_OutDoorUnit unit in reader.GetOutdoorUnit())
        {
            Console.WriteLine("  {0} {1} {2}: cooling {3} kW, up to {4} indoor units", unit.Factory, unit.Type, unit.Model, unit.ColdCapability, unit.MaxConnCount);
        }

        // args[0] is the table name and args[1] the numeric id; int.Parse throws on a non-numeric
        // id. For example, "Example.exe DLJ_IndoorUnit 3" asks for row 3 of that table.
        if (args.Length == 2)
        {
            // The version "2018" matches RevitVersion.Version.
            Document doc = new Document("2018");
            FamilySymbol symbol = reader.GetFamilySymbolById(int.Parse(args[1]), args[0], "", doc);
            Console.WriteLine(symbol == null
                ? string.Format("{0} {1}: no family type found or loaded", args[0], args[1])
                : string.Format("{0} {1}: family {2}, type {3}", args[0], args[1], symbol.Family.Name, symbol.Name));
        }
    }
}
