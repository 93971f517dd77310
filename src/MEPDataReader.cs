/*
 * Binds the family library reader to fixed subjects and reads pump and MEP data from SQLite files
 * under the product data folder. Two small readers return table schemas from these files by name.
 * The pump reader also finds a pump family type in a Revit document, returning a matching type
 * already present in the given category, or otherwise loading the family file from the product
 * family folder and returning its first type.
 */
using HYFamilyLibDataManager;
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using WelviVio.Revit;
using WelviVio.LIB;
using System.Data;
using System.IO;

namespace WelviVio.DataModel
{
    public class HVACDataReader : FamilyDataReader
    {
        /// <summary>
        /// Fixes the subject to HVAC; the Revit version still comes from doc.
        /// </summary>
        public HVACDataReader(Document doc)
            : base(SubjectType.HVAC, doc)
        {
        }
    }

    public class PlumbingDataReader : FamilyDataReader
    {
        public PlumbingDataReader(Document doc)
        : base(SubjectType.Plumbing, doc)
        {
        }
    }

    #region 读取水泵数据
    /// <summary>
    /// 数据库访问
    /// </summary>
    public class HYMEPDatasourceReader
    {
        private SQLiteDataBaseHelper hy_dbhelper;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public HYMEPDatasourceReader()
        {
            // The database file name is fixed and resolved under Product.DataLocation each time a
            // reader is constructed.
            hy_dbhelper = new SQLiteDataBaseHelper(Path.Combine(Product.DataLocation, "DataMEP.db"));
        }
        #endregion

        #region 读取水泵表
        /// <summary>
        /// 读取水泵表
        /// </summary>
        /// <param name="sTableName"></param>
        /// <returns></returns>
        public DataTable GetPumpDataTable(string sTableName)
        {
            // Returns whatever GetTableSchema gives, null included.
            DataTable _myTable = hy_dbhelper.GetTableSchema(sTableName);
            if (_myTable != null)
            {
                return _myTable;
            }
            return null;
        }
        #endregion


    }
    #endregion

    public class HYPumpDataReader
    {
        readonly string strExtMainTableName;
        SQLiteDataBaseHelper hy_dbhelper;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public HYPumpDataReader()
        {

            // Name of the manufacturer table read by GetFactoryTable.
            strExtMainTableName = "Main";
            hy_dbhelper = new SQLiteDataBaseHelper(Path.Combine(Product.DataLocation, "Pump.db"));
        }
        #endregion

        #region 读取厂家表
        /// <summary>
        /// 读取厂家表
        /// </summary>
        /// <returns></returns>
        public DataTable GetFactoryTable()
        {
            DataTable _myTable = hy_dbhelper.GetTableSchema(strExtMainTableName);
            if (_myTable != null)
            {
                return _myTable;
            }

            return null;
        }
        #endregion
        #region 读取水泵表
        /// <summary>
        /// 读取水泵表
        /// </summary>
        /// <param name="sTableName"></param>
        /// <returns></returns>
        public DataTable GetPumpDataTable(string sTableName)
        {
            DataTable _myTable = hy_dbhelper.GetTableSchema(sTableName);
            if (_myTable != null)
            {
                return _myTable;
            }
            return null;
        }
        #endregion

        #region 根据族名称和family， 获取水泵族的子项链接
        /// <summary>
        /// 根据族名称和family， 获取水泵族的子项链接
        /// </summary>
        /// <param name="familyName"></param>
        /// <param name="tableName"></param>
        /// <param name="doc"></param>
        /// <param name="builtInCategory"></param>
        /// <returns></returns>
        public FamilySymbol GetFamilySymbolByFamilyNameInSub(string familyName,
            string tableName, Document doc, BuiltInCategory builtInCategory)
        {
            FamilySymbol rsFamilySymbol = null;
            // The file path uses the full familyName, while the match below uses only its prefix;
            // for "X-Y" the file ends in "X-Y" but existing families named "X" are matched.
            string path = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), tableName, familyName);
            Family family = null;
            SubTransaction subT = null;
            try
            {
                // A type already in the document wins, and the first match in filter order is
                // returned without opening any transaction.
                foreach (Element e in HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCategory))
                {
                    FamilySymbol symbol = e as FamilySymbol;
                    // The family name is taken as the text before the first "-", or the whole name
                    // when it has none.
                    if (symbol.Family.Name == familyName.Split('-')[0])
                    {
                        return symbol;
                    }
                }
                // Loading runs in a SubTransaction, so the caller must already have a transaction
                // open on doc; any exception is swallowed and leaves family null.
                subT = new SubTransaction(doc);
                subT.Start();
                doc.LoadFamily(path, out family);
                subT.Commit();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Reached as Started only when something failed between Start and Commit, in which
                // case the partial load is rolled back.
                if (subT != null && subT.GetStatus() == TransactionStatus.Started)
                {
                    subT.RollBack();
                }
            }

            if (family != null)
            {
                // Returns the first type of the loaded family, or null when loading did not
                // produce a family.
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(family))
                {
                    rsFamilySymbol = fs;
                    break;
                }
            }
            return rsFamilySymbol;
        }
        #endregion

        #region 根据族名称和family， 获取水泵族的子项链接
        /// <summary>
        /// 根据族名称和family， 获取水泵族的子项链接
        /// </summary>
        /// <param name="familyName"></param>
        /// <param name="tableName"></param>
        /// <param name="doc"></param>
        /// <param name="builtInCategory"></param>
        /// <returns></returns>
        public FamilySymbol GetFamilySymbolByFamilyNameInTran(string familyName,
            string tableName, Document doc, BuiltInCategory builtInCategory)
        {
            FamilySymbol rsFamilySymbol = null;
            string path = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), tableName, familyName);
            Family family = null;
            Transaction transaction = null;
            try
            {
                foreach (Element e in HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCategory))
                {
                    FamilySymbol symbol = e as FamilySymbol;
                    if (symbol.Family.Name == familyName.Split('-')[0])
                    {
                        return symbol;
                    }
                }
                // Same lookup as the SubTransaction version, but it opens its own Transaction, so
                // it must be called when no transaction is already open on doc.
                transaction = new Transaction(doc, "need add");
                transaction.Start();
                doc.LoadFamily(path, out family);
                transaction.Commit();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (transaction != null && transaction.GetStatus() == TransactionStatus.Started)
                {
                    transaction.RollBack();
                }
            }

            if (family != null)
            {
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(family))
                {
                    rsFamilySymbol = fs;
                    break;
                }
            }
            return rsFamilySymbol;
        }
        #endregion
    }
}
