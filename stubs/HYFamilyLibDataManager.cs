// Stand-in for the maker's family-library manager, which no registry serves: a small working
// replacement over SQLite holding only the members the project calls. A library is the database
// FamilyLib/<version>/<subject>.db under the application's folder, made from FamilyLib.sql, and
// the family files it names lie beside it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Mono.Data.Sqlite;

namespace HYFamilyLibDataManager
{
    public enum SubjectType
    {
        HVAC,
        Plumbing
    }

    public enum CheckType
    {
        NoCheck
    }

    public class FamilyLibDatabase
    {
        private readonly string file;

        private FamilyLibDatabase(string file)
        {
            this.file = file;
            CategoryTable = new CategoryTable(this);
            FamilyTable = new FamilyTable(this);
            TypeTable = new TypeTable(this);
        }

        public static FamilyLibDatabase GetSqliteDB(SubjectType subjectType, string versionNumber)
        {
            return new FamilyLibDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "FamilyLib", versionNumber, subjectType + ".db"));
        }

        public CategoryTable CategoryTable { get; private set; }
        public FamilyTable FamilyTable { get; private set; }
        public TypeTable TypeTable { get; private set; }

        internal string Folder
        {
            get { return Path.GetDirectoryName(file); }
        }

        internal DataTable Query(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                DataTable table = new DataTable();
                new SqliteDataAdapter(command).Fill(table);
                return table;
            }
        }

        internal List<DbCategory> Categories(string where, params object[] values)
        {
            return Query("SELECT Id, Name FROM Categories WHERE " + where + " ORDER BY Id", values).Rows
                .Cast<DataRow>().Select(r => new DbCategory(this, (long)r["Id"], r["Name"].ToString())).ToList();
        }

        internal List<DbFamily> Families(string where, params object[] values)
        {
            return Query("SELECT Id, Name, KeyName, FileName FROM Families WHERE " + where + " ORDER BY Id", values).Rows
                .Cast<DataRow>().Select(r => new DbFamily(this, (long)r["Id"], r["Name"].ToString(),
                    r["KeyName"].ToString(), r["FileName"].ToString())).ToList();
        }
    }

    public class CategoryTable
    {
        private readonly FamilyLibDatabase db;

        internal CategoryTable(FamilyLibDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// The top-level category of that name, or null.
        /// </summary>
        public DbCategory this[string name]
        {
            get { return db.Categories("ParentId IS NULL AND Name = @p0", name).FirstOrDefault(); }
        }
    }

    public class FamilyTable
    {
        private readonly FamilyLibDatabase db;

        internal FamilyTable(FamilyLibDatabase db)
        {
            this.db = db;
        }

        public DbFamily this[string name]
        {
            get { return db.Families("Name = @p0", name).FirstOrDefault(); }
        }
    }

    public class TypeTable
    {
        private readonly FamilyLibDatabase db;

        internal TypeTable(FamilyLibDatabase db)
        {
            this.db = db;
        }

        public DbFamilySymbol this[DbFamily family, string typeName]
        {
            get
            {
                DataTable types = db.Query("SELECT Id FROM Types WHERE FamilyId = @p0 AND Name = @p1", family.Id, typeName);
                if (types.Rows.Count == 0)
                {
                    return null;
                }
                List<DbParameter> parameters = db.Query("SELECT Name, Value FROM TypeParams WHERE TypeId = @p0 ORDER BY Id",
                    types.Rows[0]["Id"]).Rows.Cast<DataRow>()
                    .Select(r => new DbParameter(r["Name"].ToString(), r["Value"].ToString())).ToList();
                return new DbFamilySymbol(family, typeName, parameters);
            }
        }

        /// <summary>
        /// One row per type of the family: its Name, then a column per parameter.
        /// </summary>
        public DataTable DataTable(DbFamily family)
        {
            DataTable table = new DataTable(family.Name);
            table.Columns.Add("Name");
            foreach (string typeName in family.Symbols)
            {
                DataRow row = table.Rows.Add(typeName);
                foreach (DbParameter param in this[family, typeName].Params)
                {
                    if (!table.Columns.Contains(param.Name))
                    {
                        table.Columns.Add(param.Name);
                    }
                    row[param.Name] = param.Value;
                }
            }
            return table;
        }
    }

    public class DbCategory
    {
        private readonly FamilyLibDatabase db;
        private readonly long id;

        internal DbCategory(FamilyLibDatabase db, long id, string name)
        {
            this.db = db;
            this.id = id;
            Name = name;
        }

        public string Name { get; private set; }

        public DbCategory this[string childName]
        {
            get { return db.Categories("ParentId = @p0 AND Name = @p1", id, childName).FirstOrDefault(); }
        }

        public List<DbCategory> GetAllChildren(bool allLevels)
        {
            List<DbCategory> children = db.Categories("ParentId = @p0", id);
            return allLevels ? children.Concat(children.SelectMany(c => c.GetAllChildren(true))).ToList() : children;
        }

        public List<DbFamily> GetAllFamilies(bool allLevels, CheckType checkType)
        {
            List<DbFamily> families = db.Families("CategoryId = @p0", id);
            return allLevels ? families.Concat(GetAllChildren(true).SelectMany(c => c.GetAllFamilies(false, checkType))).ToList() : families;
        }
    }

    public class DbFamily
    {
        internal DbFamily(FamilyLibDatabase db, long id, string name, string keyName, string fileName)
        {
            Database = db;
            Id = id;
            Name = name;
            KeyName = keyName;
            FileName = fileName;
        }

        public string Name { get; private set; }
        public string KeyName { get; private set; }
        internal FamilyLibDatabase Database { get; private set; }
        internal long Id { get; private set; }
        internal string FileName { get; private set; }

        /// <summary>
        /// The names of the family's types, in stored order.
        /// </summary>
        public List<string> Symbols
        {
            get
            {
                return Database.Query("SELECT Name FROM Types WHERE FamilyId = @p0 ORDER BY Id", Id).Rows
                    .Cast<DataRow>().Select(r => r["Name"].ToString()).ToList();
            }
        }
    }

    public class DbFamilySymbol
    {
        private readonly DbFamily family;

        internal DbFamilySymbol(DbFamily family, string name, List<DbParameter> parameters)
        {
            this.family = family;
            Name = name;
            Params = parameters;
        }

        public string Name { get; private set; }
        public List<DbParameter> Params { get; private set; }

        /// <summary>
        /// The model's type of this name, loading the family's file within the caller's open
        /// transaction when the family is not in the model yet.
        /// </summary>
        public FamilySymbol Create(Document doc)
        {
            string familyName = Path.GetFileNameWithoutExtension(family.FileName);
            Family loaded = new FilteredElementCollector(doc).OfClass(typeof(Family)).ToElements()
                .Cast<Family>().FirstOrDefault(f => f.Name == familyName);
            if (loaded == null && !doc.LoadFamily(Path.Combine(family.Database.Folder, family.FileName), out loaded))
            {
                return null;
            }
            return loaded.GetFamilySymbolIds().Select(doc.GetElement).Cast<FamilySymbol>()
                .FirstOrDefault(s => s.Name == Name);
        }
    }

    public class DbParameter
    {
        internal DbParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class DBFamilyListItem
    {
        public DBFamilyListItem(string name, string keyName, DbFamily family)
        {
            Name = name;
            KeyName = keyName;
            Family = family;
        }

        public string Name { get; private set; }
        public string KeyName { get; private set; }
        public DbFamily Family { get; private set; }
    }
}
