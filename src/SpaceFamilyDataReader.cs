/*
 * Reads a SQLite family library and turns its rows into what the UI and the Revit commands use:
 * list items, tree views, typed parameter objects, or plain DataTables. Stored file names become
 * absolute paths under Product.FamilyLocation, grouped by Revit version and table name, or under
 * Product.FamilyImageLocation, grouped by table name. The SetInfoById overloads go the other way:
 * they build a column assignment list from edited ListItems and hand it to the helper to update
 * one row. The FamilySymbol methods first look in the Revit document for a family whose name
 * matches the stored file name without its extension. Only if none is found do they load the
 * family file inside a Transaction or SubTransaction and pick a type from it. A single database
 * helper, created in the constructor, is shared by every public method.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Data;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.Exceptions;

using System.Xml.XPath;

using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.Revit;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 房间族数据访问类
    /// </summary>
    public class SpaceFamilyDataReader
    {
        /// <summary>
        /// Created once in the constructor and never reassigned, so every read and update made
        /// through one instance goes to the same database file.
        /// </summary>
        private SQLiteDataBaseHelper _db = null;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SpaceFamilyDataReader()
        {
            // The database file is Product.DataLocation joined with COMMON_QT.DB_NAME; the path is
            // resolved here, when the instance is constructed, not on each query.
            _db = new SQLiteDataBaseHelper(Path.Combine(Product.DataLocation, COMMON_QT.DB_NAME));
        }
        #endregion

        #region GetAllNameAndImage2DByCategory
        /// <summary>
        /// 获取全部族信息
        /// </summary>
        /// <param name="type">族类型</param>
        /// <returns>全部族信息</returns>
        public TreeView GetAllNameAndImage2DByCategory(string typeName, int type = 0)
        {
            // Builds a flat TreeView with one root node per row and no children. The typeName and
            // the type filter (0 by default) go to the helper unchanged, so the row selection
            // happens there.
            TreeView tv = new TreeView();
            foreach (DataRow item in _db.GetAllNameAndImage2DByCategory(typeName, type).Rows)
            {
                TreeNode tn = new TreeNode(item[COMMON_QT.DB_FIELDS1_3].ToString());
                // The Tag holds a ListItem with the display name, an image path such as
                // <FamilyImageLocation>\Bed\b1.png for typeName "Bed" and stored value "b1.png",
                // and the DB_FIELDS1_6 cell passed as the raw object rather than as text, unlike
                // the list methods below.
                tn.Tag = new ListItem(item[COMMON_QT.DB_FIELDS1_3].ToString(),
                    Path.Combine(Product.FamilyImageLocation, typeName, item[COMMON_QT.DB_FIELDS1_4].ToString()), item[COMMON_QT.DB_FIELDS1_6]);
                tv.Nodes.Add(tn);
            }

            return tv;
        }
        #endregion

        #region GetFamilyFullPath
        /// <summary>
        /// 获取族绝对路径
        /// </summary>
        /// <param name="id"></param>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public string GetFamilyFullPath(int id, string typeName, string SymbolName, Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.BuiltInCategory builtInCate)
        {
            // Only the first returned row is used. A missing id gives null here, while
            // GetFamilyPathById gives an empty string for the same case.
            System.Data.DataTable dt = _db.GetInfoById(typeName, id);
            if (dt == null || dt.Rows.Count < 1)
            {
                return null;
            }
            string fileName = dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString();
            // Example: typeName "Sofa", stored file "Sofa.rfa" and a document of version V give
            // <FamilyLocation>\V\Sofa\Sofa.rfa, so the family folder follows the version of the
            // given document.
            return Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, fileName);
        }
        #endregion

        #region GetAllEquipmentCoilInfo
        /// <summary>
        /// 获取所有盘管机族的信息
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public List<EquipmentCoilParameter> GetAllEquipmentCoilInfo(Document doc)
        {
            List<EquipmentCoilParameter> list = new List<EquipmentCoilParameter>();
            // Reads the whole equipment coil table; each non-null row becomes one
            // EquipmentCoilParameter, kept in table order.
            DataTable dt = _db.GetTableSchema(COMMON_QT.Table_EquipmentCoilParameters);
            foreach (DataRow item in dt.Rows)
            {
                if (item != null)
                {
                    EquipmentCoilParameter parameter = new EquipmentCoilParameter(item[COMMON_QT.DB_FIELDS1_0].ToString(), item[COMMON_QT.DB_FIELDS1_3].ToString(),
                        item["Form"].ToString(), item["Systeme"].ToString(), item["EquipKind"].ToString(), item["Model"].ToString(),
                        item["Cooling"].ToString(), item["Heat"].ToString(), item[COMMON_QT.DB_FIELDS1_10].ToString(), item[COMMON_QT.DB_FIELDS1_12].ToString());
                    
                    // FamilyId repeats the DB_FIELDS1_0 value already given to the constructor,
                    // and the next two lines turn the stored image and family file names into
                    // absolute paths. The family path depends on the document's Revit version, the
                    // image path does not.
                    parameter.FamilyId = item[COMMON_QT.DB_FIELDS1_0].ToString();
                    parameter.Image = Path.Combine(Product.FamilyImageLocation, COMMON_QT.Table_EquipmentCoilParameters, item[COMMON_QT.DB_FIELDS1_4].ToString());
                    parameter.Family = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), COMMON_QT.Table_EquipmentCoilParameters, item[COMMON_QT.DB_FIELDS1_10].ToString());

                    list.Add(parameter);
                }
            }

            return list;
        }
        #endregion

        #region GetWares 获取五金表里的数据
        /// <summary>
        /// 获取五金表里的数据
        /// </summary>
        /// <returns>五金表</returns>
        public DataTable GetWares()
        {
            // Has no try block, so any failure from the helper reaches the caller, unlike
            // GetFurniture and GetDataTableByTableName.
            return _db.GetTableSchema(COMMON_QT.Table_Ware);
        }
        #endregion

        #region GetFurniture 获取家具表里的数据
        /// <summary>
        /// 获取家具表里的信息
        /// </summary>
        /// <returns>家具表</returns>
        public DataTable GetFurniture()
        {
            // Any exception while reading is turned into a configuration-file message box, and the
            // method returns null, so callers must check for null rather than catch.
            try
            {
                return _db.GetTableSchema(COMMON_QT.Table_Furniture);
            }
            catch
            {
                HYMessageBox.Show(COMMON_QT.Message_ErrorConfigurationFile);
                return null;
            }
        }
        #endregion

        #region GetDataTableByTableName 获取相应数据表里的信息
        /// <summary>
        /// 获取相应数据表里的信息
        /// </summary>
        /// <returns>数据表</returns>
        public DataTable GetDataTableByTableName(string tableName)
        {
            // Same pattern for any table name: on failure the user sees the configuration-file
            // message and the caller gets null.
            try
            {
                return _db.GetTableSchema(tableName);
            }
            catch
            {
                HYMessageBox.Show(COMMON_QT.Message_ErrorConfigurationFile);
                return null;
            }
        }
        #endregion

        #region GetAllNameAndImage 获取全部族名和图片路径
        /// <summary>
        /// 获取全部族者和图片路径
        /// </summary>
        /// <param name="type">族类型</param>
        /// <returns>全部族信息</returns>
        public List<ListItem> GetAllNameAndImage(string typeName)
        {
            // One ListItem per row from the helper's GetAllName: display name, absolute path of
            // the DB_FIELDS1_4 image under the typeName folder, and the DB_FIELDS1_6 value as
            // text.
            List<ListItem> list = new List<ListItem>();
            foreach (DataRow item in _db.GetAllName(typeName).Rows)
            {
                list.Add(new ListItem(item[COMMON_QT.DB_FIELDS1_3].ToString(), Path.Combine(
                         Product.FamilyImageLocation, typeName, item[COMMON_QT.DB_FIELDS1_4].ToString()), item[COMMON_QT.DB_FIELDS1_6].ToString()));
            }

            return list;
        }
        #endregion

        #region GetAllNameAndImage2D 获取全部平面图的族名和图片路径
        /// <summary>
        /// 获取全部平面图的族者和图片路径
        /// </summary>
        /// <param name="type">族类型</param>
        /// <returns>全部族信息</returns>
        public List<ListItem> GetAllNameAndImage2D(string typeName)
        {
            List<ListItem> list = new List<ListItem>();
            // Same as GetAllNameAndImage, except that the image path comes from the "Preview2D"
            // column instead of DB_FIELDS1_4.
            foreach (DataRow item in _db.GetAllName(typeName).Rows)
            {
                list.Add(new ListItem(item[COMMON_QT.DB_FIELDS1_3].ToString(), Path.Combine(
                         Product.FamilyImageLocation, typeName, item["Preview2D"].ToString()), item[COMMON_QT.DB_FIELDS1_6].ToString()));
            }

            return list;
        }
        #endregion

        #region GetFireExtinguisherData 获取灭火器族各参数
        /// <summary>
        /// 获取灭火器族各参数
        /// </summary>
        /// <param name="typeName">表名</param>
        /// <param name="style">型号</param>
        /// <returns>灭火器族类型列表</returns>
        public List<FireExtinguisherClass> GetFireExtinguisherData(string typeName, string style)
        {
            List<FireExtinguisherClass> data = new List<FireExtinguisherClass>();
            // Reads the whole table and filters in memory; nothing is sorted, so results keep the
            // table's row order.
            foreach (DataRow dr in _db.GetTableSchema(typeName).Rows)
            {
                // Exact, case-sensitive string match on the Style column; a style with no matching
                // rows gives an empty list, not null.
                if (dr["Style"].ToString() == style.ToString())
                {
                    data.Add(new FireExtinguisherClass(dr["Style"].ToString(), dr["TypeA"].ToString(),
                        dr["TypeB"].ToString(), dr["Lenght"].ToString(), dr["Width"].ToString()));
                }
            }
            return data;
        }
        #endregion

        #region GetAllNameAndImage 获取全部族名和图片路径
        /// <summary>
        /// 获取全部族者和图片路径
        /// </summary>
        /// <param name="type">族类型</param>
        /// <returns>全部族信息</returns>
        public List<ListItem> GetAllNameAndImage(string typeName, int type)
        {
            List<ListItem> list = new List<ListItem>();
            // Filters in memory after the helper returns names with their categories.
            foreach (DataRow item in _db.GetAllNameAndCategory(typeName).Rows)
            {
                // The Category cell is compared as text with type.ToString(), so type 2 matches a
                // stored "2" but not "02" or " 2".
                if (item["Category"].ToString() == type.ToString())
                {
                    list.Add(new ListItem(item[COMMON_QT.DB_FIELDS1_3].ToString(), Path.Combine(
                          Product.FamilyImageLocation, typeName, item[COMMON_QT.DB_FIELDS1_4].ToString()), item[COMMON_QT.DB_FIELDS1_6].ToString()));
                }
            }

            return list;
        }
        #endregion

        #region GetAllName 获取全部族者和图片路径
        /// <summary>
        /// 获取全部族者和图片路径
        /// </summary>
        /// <param name="type">族类型</param>
        /// <returns>全部族信息</returns>
        public List<ListItem> GetAllName(string typeName)
        {
            List<ListItem> list = new List<ListItem>();
            DataTable dt = _db.GetAllName(typeName);
            // num is a 1-based counter used as each item's value, so three rows give the values
            // "1", "2" and "3". A null table gives an empty list.
            int num = 1;
            if (dt != null)
            {
                foreach (DataRow item in dt.Rows)
                {
                    list.Add(new ListItem(item[COMMON_QT.DB_FIELDS1_3].ToString(), num.ToString(), item[COMMON_QT.DB_FIELDS1_6].ToString()));
                    num++;
                }
            }

            return list;
        }
        #endregion

        #region GetAllName 获取全部族者和图片路径
        /// <summary>
        /// 获取全部族者和图片路径
        /// </summary>
        /// <param name="type">族类型</param>
        /// <returns>全部族信息</returns>
        public List<ListItem> GetAllName(string typeName, int nCategory)
        {
            List<ListItem> list = new List<ListItem>();
            // Unlike the single-argument overload, this one expects a table from the helper and
            // walks it directly.
            DataTable dt = _db.GetAllNameAndCategory(typeName);
            int num = 1;
            foreach (DataRow item in dt.Rows)
            {
                // Convert.ToInt32 throws on Category text that is not an integer, and that
                // exception reaches the caller.
                if (nCategory == Convert.ToInt32(item["Category"].ToString()))
                {
                    list.Add(new ListItem(item[COMMON_QT.DB_FIELDS1_3].ToString(), num.ToString(), item[COMMON_QT.DB_FIELDS1_6].ToString()));
                }
                // The counter advances for every row, matching or not, so each value is the row's
                // position in the whole table. Rows with categories 1, 2, 1 and nCategory 1 give
                // the values "1" and "3".
                num++;
            }

            return list;
        }
        #endregion

        #region GetInfoById
        /// <param name="typeName">族类型</param>
        /// <param name="id">族信息编号</param>
        /// <returns>族信息</returns>
        public List<ListItem> GetInfoById(string typeName, int id)
        {
            List<ListItem> list = new List<ListItem>();
            // The result describes only the first returned row, as one ListItem per column holding
            // the column name, the cell text and the column's DataType. A missing id gives an
            // empty list.
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    string strValue = dt.Rows[0][dc.ColumnName].ToString();
                    // The DB_FIELDS1_10 cell becomes a full family path using the static
                    // RevitVersion.Version, because this overload has no document. The
                    // DB_FIELDS1_4 and DB_FIELDS1_11 cells become image paths, and all other
                    // columns keep their raw text.
                    if (dc.ColumnName == COMMON_QT.DB_FIELDS1_10)
                    {
                        strValue = Path.Combine(Product.FamilyLocation, RevitVersion.Version, typeName, dt.Rows[0][dc.ColumnName].ToString());
                    }
                    else if (dc.ColumnName == COMMON_QT.DB_FIELDS1_4 || dc.ColumnName == COMMON_QT.DB_FIELDS1_11)
                    {
                        strValue = Path.Combine(Product.FamilyImageLocation, typeName, dt.Rows[0][dc.ColumnName].ToString());
                    }

                    list.Add(new ListItem(dc.ColumnName, strValue, dc.DataType));
                }
            }

            return list;
        }
        #endregion

        #region GetInfoById
        /// <param name="id">族信息编号</param>
        /// <returns>族信息</returns>
        public List<ListItem> GetInfoById(int id)
        {
            List<ListItem> list = new List<ListItem>();
            // Looks up the id by scanning the whole equipment coil table rather than with a keyed
            // query.
            DataTable dt = _db.GetTableSchema(COMMON_QT.Table_EquipmentCoilParameters);
            if (dt == null || dt.Rows.Count < 1) { return list; }
            foreach (DataRow dr in dt.Rows)
            {
                // The DB_FIELDS1_0 cell is compared as text with id.ToString(), so id 7 matches
                // "7" but not "07".
                if (dr != null && dr[COMMON_QT.DB_FIELDS1_0].ToString() == id.ToString())
                {
                    foreach (DataColumn dc in dt.Columns)
                    {
                        string strValue = dr[dc.ColumnName].ToString();
                        if (dc.ColumnName == COMMON_QT.DB_FIELDS1_10)
                        {
                            strValue = Path.Combine(Product.FamilyLocation, RevitVersion.Version,
                                COMMON_QT.Table_EquipmentCoilParameters, dr[dc.ColumnName].ToString());
                        }
                        else if (dc.ColumnName == COMMON_QT.DB_FIELDS1_4 || dc.ColumnName == COMMON_QT.DB_FIELDS1_11)
                        {
                            strValue = Path.Combine(Product.FamilyImageLocation, COMMON_QT.Table_EquipmentCoilParameters,
                                dr[dc.ColumnName].ToString());
                        }

                        list.Add(new ListItem(dc.ColumnName, strValue, dc.DataType));
                    }

                    // Stops at the first matching row, so duplicate ids after it are ignored. With
                    // no match the list stays empty.
                    break;
                }
            }

            return list;
        }
        #endregion

        #region GetInfoById【根据族实例获取对应数据】
        /// <summary>
        /// 根据族实例获取该族实例的所有参数信息
        /// </summary>
        /// <param name="typeName">族类型</param>
        /// <param name="id">族信息编号</param>
        /// <param name="doc">项目</param>
        public List<ListItem> GetInfoById(string typeName, int id, Document doc)
        {
            List<ListItem> list = new List<ListItem>();
            // A null document returns an empty list before any database access, because the family
            // path below needs the document's version.
            if (doc == null)
            {
                return list;
            }
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    string strValue = dt.Rows[0][dc.ColumnName].ToString();
                    if (dc.ColumnName == COMMON_QT.DB_FIELDS1_10)
                    {
                        // Same rewriting as the two-argument overload, but the version folder
                        // comes from the given document instead of RevitVersion.Version.
                        strValue = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, dt.Rows[0][dc.ColumnName].ToString());
                    }
                    else if (dc.ColumnName == COMMON_QT.DB_FIELDS1_4 || dc.ColumnName == COMMON_QT.DB_FIELDS1_11)
                    {
                        strValue = Path.Combine(Product.FamilyImageLocation, typeName, dt.Rows[0][dc.ColumnName].ToString());
                    }
                    list.Add(new ListItem(dc.ColumnName, strValue, dc.DataType));
                }
            }
            return list;
        }
        #endregion

        #region SetInfoById 修改信息
        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="typeName">族类型</param>
        /// <param name="id">族信息编号</param>
        /// <returns>族信息</returns>
        public bool SetInfoById(string typeName, int id, List<ListItem> infos)
        {
            // Builds an assignment list such as "Name='Fan',Width=600" and passes it, with the
            // table and id, to the helper. The list holds only columns that exist in the row
            // returned for this id.
            string strSQL = "";
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    // Columns are visited in table order. For each column, the first info whose
                    // name matches case-insensitively and whose value is not empty supplies the
                    // value; later duplicates are skipped by the breaks.
                    foreach (ListItem info in infos)
                    {
                        // The column whose uppercased name equals COMMON_QT.DB_FIELDS1_23 is never
                        // written, whatever the infos contain.
                        if (dc.ColumnName.ToUpper() != COMMON_QT.DB_FIELDS1_23 && dc.ColumnName.ToUpper().Equals(info.Name.ToUpper()))
                        {
                            // A null or empty Value never clears a column; the search simply moves
                            // on to later infos with the same name.
                            if (!string.IsNullOrEmpty(info.Value))
                            {
                                // The value is quoted when the column is a string column or the
                                // text does not parse as a number, with apostrophes doubled:
                                // O'Neil becomes 'O''Neil'.
                                if (dc.DataType.Equals(typeof(string)) || !IsNumber(info.Value))
                                {
                                    strSQL += dc.ColumnName + "='" + info.Value.Replace("'", "''") + "'" + ",";
                                    break;
                                }
                                else
                                {
                                    // Numeric columns with numeric text are written unquoted, for
                                    // example Width=1.5.
                                    strSQL += dc.ColumnName + "=" + info.Value + ",";
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Removes the trailing comma: "A='x',B=2," becomes "A='x',B=2". If no column matched,
            // or the id was not found, an empty string still goes to the helper.
            if (!string.IsNullOrEmpty(strSQL)) { strSQL = strSQL.Substring(0, strSQL.Length - 1); }
            return _db.SetInfoById(typeName, id, strSQL);
        }
        #endregion

        #region SetInfoById 修改信息
        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="id">族信息编号</param>
        /// <returns>族信息</returns>
        public bool SetInfoById(int id, List<ListItem> infos)
        {
            string strSQL = "";
            // The equipment coil overload checks that the id exists before building anything; an
            // empty table or a missing id returns false without calling the helper.
            DataTable dt = _db.GetTableSchema(COMMON_QT.Table_EquipmentCoilParameters);
            if (dt == null || dt.Rows.Count < 1) { return false; }
            DataRow dr = null;
            foreach (DataRow row in dt.Rows)
            {
                // Same text comparison of DB_FIELDS1_0 with id.ToString() as in GetInfoById(int);
                // the first matching row is taken.
                if (row != null && row[COMMON_QT.DB_FIELDS1_0].ToString() == id.ToString())
                {
                    dr = row;
                    break;
                }
            }
            if (dr == null) { return false; }
            if (dt != null && dt.Rows.Count > 0)
            {
                // The assignment list is built from the table's columns exactly as in the overload
                // above, and the row found above serves only as the existence check.
                foreach (DataColumn dc in dt.Columns)
                {
                    foreach (ListItem info in infos)
                    {
                        if (dc.ColumnName.ToUpper() != COMMON_QT.DB_FIELDS1_23 && dc.ColumnName.ToUpper().Equals(info.Name.ToUpper()))
                        {
                            if (!string.IsNullOrEmpty(info.Value))
                            {
                                if (dc.DataType.Equals(typeof(string)) || !IsNumber(info.Value))
                                {
                                    strSQL += dc.ColumnName + "='" + info.Value.Replace("'", "''") + "'" + ",";
                                    break;
                                }
                                else
                                {
                                    strSQL += dc.ColumnName + "=" + info.Value + ",";
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(strSQL)) { strSQL = strSQL.Substring(0, strSQL.Length - 1); }
            // The update is always aimed at the equipment coil table, whatever the infos contain.
            return _db.SetInfoById(COMMON_QT.Table_EquipmentCoilParameters, id, strSQL);
        }

        /// <summary>
        /// 判断值是否为数字
        /// </summary>
        private static bool IsNumber(string value)
        {
            // NumberStyles.Float with the invariant culture accepts surrounding spaces, a sign, a
            // '.' decimal point and an exponent, but no thousands separator. So "1.5", "-2" and
            // "1e3" count as numbers, while "1,5" does not and is written quoted.
            double num;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out num);
        }
        #endregion

        #region GetFamilySymbolByName
        /// <summary>
        /// Finds the family file through a name lookup instead of an id; everything after that
        /// follows the same order as the id-based lookups.
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol GetFamilySymbolByNameSubTran(string name, string typeName, Document doc, Autodesk.Revit.DB.BuiltInCategory builtInCategory)
        {
            FamilySymbol symbol = null;
            DataTable dt = _db.GetInfoByName(typeName, name);
            if (dt == null || dt.Rows.Count < 1) { return symbol; }

            // The DB_FIELDS1_10 cell is the family file name; its part before the first '.' is
            // also the family name searched for below.
            string strFileName = dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString();
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, strFileName);
            Family retFamily = null;

            //写在Try里面有异常情况，本应当向下执行，结果退出Try，造成数据异常。2018.12.12
            SubTransaction t = null;
            try
            {
                // Searches the document's FamilySymbols of the given category for a family named
                // like the file without its extension; "Fan.rfa" is compared with "Fan".
                IList<Element> eles = HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCategory);
                foreach (var ele in eles)
                {
                    if (ele is FamilySymbol && (ele as FamilySymbol).Family.Name == strFileName.Substring(0, strFileName.IndexOf(".")))
                    {
                        symbol = ele as FamilySymbol;
                        // Returning here still runs the finally block, but t is still null, so
                        // nothing is rolled back and the first type found in the document is
                        // returned without loading.
                        return symbol;
                    }
                }

                // A SubTransaction can only start inside an open Transaction on the same document,
                // so this method is meant for callers that already hold one.
                t = new SubTransaction(doc);
                t.Start();
                doc.LoadFamily(strFile, out retFamily);
                // Any exception in the try is swallowed. The finally block rolls back the
                // sub-transaction only if it was started but not committed, for example when
                // LoadFamily threw.
                t.Commit();
            }
            catch (Exception)
            {
            }
            finally { if (t != null && t.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started) { t.RollBack(); } }
            if (retFamily != null)
            {
                // Takes the first type of the loaded family; if nothing was loaded, the method
                // returns null.
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    break;
                }
            }

            return symbol;
        }

        /// <summary>
        /// 获取族符号, 先从当前项目中获取，如果项目中没有，就从族库中获取
        /// </summary>
        /// <param name="id">族ID</param>
        /// <param name="typeName">族所在哪个表的名称</param>
        /// <param name="doc">项目</param>
        /// <returns>族符号</returns>
        public Autodesk.Revit.DB.FamilySymbol GetFamilySymbolByFamilyId(int id, string typeName, Document doc, SubTransaction subTran, Autodesk.Revit.DB.BuiltInCategory builtInCategory)
        {
            FamilySymbol symbol = null;
            // Resolves the id through its database row; a missing row returns null before the
            // document is touched.
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt == null || dt.Rows.Count < 1) { return symbol; }

            string strFileName = dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString();
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, strFileName);
            Family retFamily = null;
            try
            {
                IList<Element> eles = HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCategory);
                foreach (var ele in eles)
                {
                    // Types already in the document are checked first, and the first FamilySymbol
                    // whose family name equals the file name without its extension is returned.
                    if ((ele as FamilySymbol).Family.Name == strFileName.Substring(0, strFileName.IndexOf(".")))
                    {
                        return symbol = ele as FamilySymbol;
                    }
                }

                subTran = new SubTransaction(doc);
                subTran.Start();
                // The commit happens only for a non-empty path. Otherwise the sub-transaction
                // stays started, and the finally block rolls it back.
                if (!string.IsNullOrEmpty(strFile))
                {
                    doc.LoadFamily(strFile, out retFamily);
                    subTran.Commit();
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the debug output, so the caller sees a null symbol
                // rather than an exception.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally { if (subTran != null && subTran.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started) { subTran.RollBack(); } }

            if (retFamily != null)
            {
                // With a loaded family, the first type returned by RevitFamilyExtension.GetSymbols
                // is the result.
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    break;
                }
            }

            return symbol;
        }

        /// <summary>
        /// 获取族符号, 先从当前项目中获取，如果项目中没有，就从族库中获取
        /// </summary>
        /// <param name="id">族ID</param>
        /// <param name="typeName">族所在哪个表的名称</param>
        /// <param name="doc">项目</param>
        /// <returns>族符号</returns>
        public Autodesk.Revit.DB.FamilySymbol GetFamilySymbolById(int id, string typeName, Document doc, Autodesk.Revit.DB.BuiltInCategory builtInCategory)
        {
            FamilySymbol symbol = null;
            // Same lookup as GetFamilySymbolByFamilyId, but the load runs in its own Transaction.
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt == null || dt.Rows.Count < 1) { return symbol; }

            string strFileName = dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString();
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, strFileName);
            Family retFamily = null;
            Transaction t = null;
            try
            {
                IList<Element> eles = HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCategory);
                foreach (var ele in eles)
                {
                    if ((ele as FamilySymbol).Family.Name == strFileName.Substring(0, strFileName.IndexOf(".")))
                    {
                        return symbol = ele as FamilySymbol;
                    }
                }

                // A full Transaction, named by COMMON_QT.ACTION_EquipmentCoilSymbolCheck. Revit
                // refuses to start it while another transaction is open on the document, so the
                // call belongs outside any transaction; if Start throws, the catch hides it and
                // null is returned.
                t = new Transaction(doc, COMMON_QT.ACTION_EquipmentCoilSymbolCheck);
                t.Start();
                if (!string.IsNullOrEmpty(strFile))
                {
                    doc.LoadFamily(strFile, out retFamily);
                    // As in the sub-transaction version, an empty path skips the commit, and the
                    // finally block rolls the transaction back.
                    t.Commit();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally { if (t != null && t.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started) { t.RollBack(); } }

            if (retFamily != null)
            {
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    break;
                }
            }

            return symbol;
        }

        public FamilySymbol GetFamilySymbolById(int id, Document doc, Autodesk.Revit.DB.BuiltInCategory builtInCategory)
        {
            FamilySymbol symbol = null;
            // Equipment coil variant: finds the row by scanning the table for a DB_FIELDS1_0 text
            // equal to the id, as GetInfoById(int) does.
            DataTable dt = _db.GetTableSchema(COMMON_QT.Table_EquipmentCoilParameters);
            if (dt == null || dt.Rows.Count < 1) { return symbol; }
            DataRow dr = null;
            foreach (DataRow row in dt.Rows)
            {
                if (row != null && row[COMMON_QT.DB_FIELDS1_0].ToString() == id.ToString())
                {
                    dr = row;
                    break;
                }
            }
            if (dr == null) { return symbol; }
            string fileName = dr[COMMON_QT.DB_FIELDS1_10].ToString();
            // The family file is looked for under the equipment coil table's folder inside the
            // document's version folder.
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), COMMON_QT.Table_EquipmentCoilParameters, fileName);
            Family retFamily = null;
            Transaction t = null;
            try
            {
                IList<Element> eles = HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCategory);
                foreach (var ele in eles)
                {
                    // Families already in the document are matched by the file name up to its
                    // first '.', so a loaded family with that name is reused instead of reloaded.
                    if ((ele as FamilySymbol).Family.Name == fileName.Substring(0, fileName.IndexOf(".")))
                    {
                        return symbol = ele as FamilySymbol;
                    }
                }

                t = new Transaction(doc, COMMON_QT.ACTION_EquipmentCoilSymbolCheck);
                t.Start();
                // The load and commit run in a full Transaction with no empty-path check, and the
                // finally block rolls back if LoadFamily throws.
                doc.LoadFamily(strFile, out retFamily);
                t.Commit();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally { if (t != null && t.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started) { t.RollBack(); } }

            if (retFamily != null)
            {
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    break;
                }
            }

            return symbol;
        }
        /// <summary>
        /// 获取族符号, 先从当前项目中获取，如果项目中没有，就从族库中获取
        /// </summary>
        /// <param name="id">族ID</param>
        /// <param name="typeName">族所在哪个表的名称</param>
        /// <param name="doc">项目</param>
        /// <returns>族符号</returns>
        public Autodesk.Revit.DB.FamilySymbol GetFamilySymbolByIdSubTran(int id, string typeName, Document doc, Autodesk.Revit.DB.BuiltInCategory builtInCategory)
        {
            FamilySymbol symbol = null;
            // Same steps as GetFamilySymbolByFamilyId, but it creates its own SubTransaction, so
            // the caller only needs an open Transaction on the document.
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt == null || dt.Rows.Count < 1) { return symbol; }

            string strFileName = dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString();
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, strFileName);
            Family retFamily = null;
            SubTransaction t = null;
            try
            {
                IList<Element> eles = HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCategory);
                foreach (var ele in eles)
                {
                    // Returns the first type of a family already in the document whose name
                    // matches the file name without its extension.
                    if ((ele as FamilySymbol).Family.Name == strFileName.Substring(0, strFileName.IndexOf(".")))
                    {
                        return symbol = ele as FamilySymbol;
                    }
                }

                t = new SubTransaction(doc);
                t.Start();
                doc.LoadFamily(strFile, out retFamily);
                // Commits the family load, and the finally block rolls back a sub-transaction left
                // started by a failed load.
                t.Commit();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally { if (t != null && t.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started) { t.RollBack(); } }

            if (retFamily != null)
            {
                // Returns the first type of the newly loaded family, or null when loading failed.
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    break;
                }
            }

            return symbol;
        }

        /// <summary>
        /// Name-aware lookup. With a SymbolName it prefers the type of that name; with an empty
        /// SymbolName it behaves like the plain id lookups.
        /// </summary>
        public FamilySymbol GetFamilySymbolById(int id, string typeName, string SymbolName, Document doc, BuiltInCategory builtInCate)
        {
            FamilySymbol symbol = null;
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt == null || dt.Rows.Count < 1) { return symbol; }

            string strFileName = dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString();
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, strFileName);
            Family retFamily = null;
            bool bIsLoaded = false;
            Transaction t = null;
            try
            {
                IList<Element> eles = HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCate);
                foreach (var ele in eles)
                {
                    // Every type of the matching family updates symbol, so when no type has the
                    // wanted name, the last one seen wins. With loaded types A and B and
                    // SymbolName "C", B is returned.
                    if ((ele as FamilySymbol).Family.Name == strFileName.Substring(0, strFileName.IndexOf(".")))
                    {
                        bIsLoaded = true;
                        symbol = ele as FamilySymbol;
                        if (string.IsNullOrEmpty(SymbolName) || symbol.Name == SymbolName) { return symbol; }
                    }
                }
                // Once the family is in the document, it is never reloaded, even if no type
                // matched SymbolName.
                if (bIsLoaded)
                {
                    return symbol;
                }
                // The load runs in a full Transaction named by COMMON_QT.ACTION_FamilySymbolCheck,
                // so this overload must be called while no other transaction is open.
                t = new Transaction(doc, COMMON_QT.ACTION_FamilySymbolCheck);
                t.Start();
                doc.LoadFamily(strFile, out retFamily);
                t.Commit();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally { if (t != null && t.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started) { t.RollBack(); } }

            if (retFamily != null)
            {
                // After a load, the loop stops at the type named SymbolName, or at the first type
                // when SymbolName is empty. Otherwise it ends on the last type: with types A, B,
                // C, "B" gives B and "X" gives C.
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    if (string.IsNullOrEmpty(SymbolName)) { break; }
                    if (symbol.Name == SymbolName) { break; }
                }
            }

            return symbol;
        }

        public FamilySymbol GetFamilySymbolById(int id, string typeName, string SymbolName, Document doc)
        {
            // Same as the overload above, except that no category is given.
            FamilySymbol symbol = null;
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt == null || dt.Rows.Count < 1) { return symbol; }

            string strFileName = dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString();
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, strFileName);
            Family retFamily = null;
            bool bIsLoaded = false;
            Transaction t = null;
            try
            {
                // Searches every FamilySymbol in the document regardless of category, so a family
                // with the matching name in any category is reused.
                IList<Element> eles = HYElementFilter.GetElementByClass(typeof(FamilySymbol), doc);
                foreach (var ele in eles)
                {
                    // The first type whose family name matches is kept, and it is returned at once
                    // if its own name matches SymbolName or SymbolName is empty.
                    if ((ele as FamilySymbol).Family.Name == strFileName.Substring(0, strFileName.IndexOf(".")))
                    {
                        bIsLoaded = true;
                        symbol = ele as FamilySymbol;
                        if (string.IsNullOrEmpty(SymbolName) || symbol.Name == SymbolName) { return symbol; }
                    }
                }
                if (bIsLoaded)
                {
                    return symbol;
                }
                // Loads the family only when no family with that name was found anywhere in the
                // document.
                t = new Transaction(doc, COMMON_QT.ACTION_FamilySymbolCheck);
                t.Start();
                doc.LoadFamily(strFile, out retFamily);
                t.Commit();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally { if (t != null && t.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started) { t.RollBack(); } }

            if (retFamily != null)
            {
                // Same selection after loading: the type named SymbolName, else the first type
                // when SymbolName is empty, else the last type.
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    if (string.IsNullOrEmpty(SymbolName)) { break; }
                    if (symbol.Name == SymbolName) { break; }
                }
            }

            return symbol;
        }
        /// <summary>
        /// 获取族符号, 先从当前项目中获取，如果项目中没有，就从族库中获取
        /// </summary>
        /// <param name="id">族ID</param>
        /// <param name="typeName">族所在哪个表的名称</param>
        /// <param name="doc">项目</param>
        /// <returns>族符号</returns>
        public Autodesk.Revit.DB.FamilySymbol GetFamilySymbolByIdSubTran(int id, string typeName, string SymbolName, Document doc, Autodesk.Revit.DB.BuiltInCategory builtInCate)
        {
            // Sub-transaction form of the name-aware lookup, for callers that already hold an open
            // Transaction.
            FamilySymbol symbol = null;
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt == null || dt.Rows.Count < 1) { return symbol; }

            string strFileName = dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString();
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, strFileName);
            Family retFamily = null;
            bool bIsLoaded = false;
            SubTransaction t = null;
            try
            {
                IList<Element> eles = HYElementFilter.GetElementByCategory(doc, typeof(FamilySymbol), builtInCate);
                foreach (var ele in eles)
                {
                    // As in the Transaction form, the last type of a matching family is kept when
                    // none carries the wanted name.
                    if ((ele as FamilySymbol).Family.Name == strFileName.Substring(0, strFileName.IndexOf(".")))
                    {
                        bIsLoaded = true;
                        symbol = ele as FamilySymbol;
                        if (string.IsNullOrEmpty(SymbolName) || symbol.Name == SymbolName) { return symbol; }
                    }
                }

                // A family already present is never reloaded, so the load below happens only for
                // families missing from the document.
                if (bIsLoaded)
                {
                    return symbol;
                }

                // Starting this SubTransaction needs an open Transaction on doc; without one,
                // Start throws, the catch hides it, and null is returned.
                t = new SubTransaction(doc);
                t.Start();

                doc.LoadFamily(strFile, out retFamily);
                t.Commit();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
            finally { if (t != null && t.GetStatus() == Autodesk.Revit.DB.TransactionStatus.Started) { t.RollBack(); } }

            if (retFamily != null)
            {
                // The wanted type by name, or the first type when SymbolName is empty, or else the
                // last type of the loaded family.
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    if (string.IsNullOrEmpty(SymbolName)) { break; }
                    if (symbol.Name == SymbolName) { break; }
                }
            }

            return symbol;
        }
        /// <summary>
        /// 获取族实例, 如果在当前项目中已经加载，就直接使用，如果项目中没有加载，就从库中加载，再返回族实例
        /// </summary>
        /// <param name="id">族ID</param>
        /// <param name="typeName">族所在哪个表的名称</param>
        /// <param name="doc">项目</param>
        /// <returns>族实例</returns>
        private Autodesk.Revit.DB.FamilyInstance GetFamilyInstanceById_active(int id, string typeName, Document doc)
        {
            FamilyInstance component = null;
            FamilySymbol symbol = null;
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt == null || dt.Rows.Count < 1) { return component; }
            string strFile = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString());

            Family retFamily = null;
            if (doc.LoadFamily(strFile, out retFamily))
            {
                foreach (FamilySymbol fs in RevitFamilyExtension.GetSymbols(retFamily))
                {
                    symbol = fs;
                    break;
                }
            }

            if (symbol != null)
            {
                UnifiedModified.ActivateFamilySymbol(symbol);
                component = doc.Create.NewFamilyInstance(new XYZ(0, 0, 0), symbol, StructuralType.NonStructural);
            }

            return component;
        }
        #endregion

        #region GetFamilyNameById【ID获取族名称】
        /// <summary>
        /// 获取族名称
        /// </summary>
        /// <param name="id">族ID</param>
        /// <param name="typeName">族所在哪个表的名称</param>
        /// <returns></returns>
        public string GetFamilyNameById(int id, string typeName)
        {
            // The name comes from the DB_FIELDS1_3 cell of the first row; a missing id gives an
            // empty string, not null.
            string name = "";
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt != null && dt.Rows.Count > 0)
            {
                name = dt.Rows[0][COMMON_QT.DB_FIELDS1_3].ToString();
            }
            return name;
        }
        #endregion

        #region GetFamilyPathById【ID获取族路径】
        /// <summary>
        /// 获取族路径
        /// </summary>
        /// <param name="id">族ID</param>
        /// <param name="typeName">族所在哪个表的名称</param>
        /// <returns></returns>
        public string GetFamilyPathById(int id, string typeName, Document doc)
        {
            // Same path form as GetFamilyFullPath, but a missing id gives an empty string instead
            // of null.
            string path = "";
            DataTable dt = _db.GetInfoById(typeName, id);
            if (dt != null && dt.Rows.Count > 0)
            {
                path = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(doc), typeName, dt.Rows[0][COMMON_QT.DB_FIELDS1_10].ToString());
            }
            return path;
        }
        #endregion

        #region GetAllWaterTankFitting
        public List<WaterTankFitting> GetAllWaterTankFitting(string tableName)
        {
            // One WaterTankFitting per row of the named table, or an empty list when the table is
            // null or empty.
            List<WaterTankFitting> list = new List<WaterTankFitting>();

            DataTable dtWaterTankFitting = _db.GetTableSchema(tableName);

            if (dtWaterTankFitting != null && dtWaterTankFitting.Rows.Count > 0)
            {
                foreach (DataRow item in dtWaterTankFitting.Rows)
                {
                    // Only the image name becomes an absolute path here; the DB_FIELDS1_10 file
                    // name goes into the object as stored.
                    string strImageName = Path.Combine(Product.FamilyImageLocation, tableName, item[COMMON_QT.DB_FIELDS1_4].ToString());
                    list.Add(new WaterTankFitting(item[COMMON_QT.DB_FIELDS1_6].ToString(), item[COMMON_QT.DB_FIELDS1_3].ToString(), item[COMMON_QT.DB_FIELDS1_10].ToString(), strImageName));
                }
            }

            return list;
        }
        #endregion

        #region GetAllWaterTank
        public List<ListItemWaterTank> GetAllWaterTank(string tableName)
        {
            // Same row mapping as GetAllWaterTankFitting, but the results are ListItemWaterTank
            // objects.
            List<ListItemWaterTank> list = new List<ListItemWaterTank>();

            DataTable dtWaterTank = _db.GetTableSchema(tableName);

            if (dtWaterTank != null && dtWaterTank.Rows.Count > 0)
            {
                foreach (DataRow item in dtWaterTank.Rows)
                {
                    // The image path is the table name's folder under Product.FamilyImageLocation,
                    // while the family file name is kept as stored.
                    string strImageName = Path.Combine(Product.FamilyImageLocation, tableName, item[COMMON_QT.DB_FIELDS1_4].ToString());
                    list.Add(new ListItemWaterTank(item[COMMON_QT.DB_FIELDS1_6].ToString(), item[COMMON_QT.DB_FIELDS1_3].ToString(), item[COMMON_QT.DB_FIELDS1_10].ToString(), strImageName));
                }
            }

            return list;
        }
        #endregion

        #region GetWaterTankParaById
        public List<ListItemWaterTankPara> GetWaterTankParaById(string id, string tablename)
        {
            List<ListItemWaterTankPara> list = new List<ListItemWaterTankPara>();

            // Reads the whole table and filters in memory.
            DataTable dtWaterTankPara = _db.GetTableSchema(tablename);

            if (dtWaterTankPara != null && dtWaterTankPara.Rows.Count > 0)
            {
                foreach (DataRow item in dtWaterTankPara.Rows)
                {
                    // The id is compared as text with the DB_FIELDS1_6 cell, and every matching
                    // row is returned, not just the first.
                    if (id == item[COMMON_QT.DB_FIELDS1_6].ToString())
                    {
                        list.Add(new ListItemWaterTankPara(item[COMMON_QT.DB_FIELDS1_6].ToString(), item["Type"].ToString(), item["IPWidth"].ToString(), item[COMMON_QT.DB_FIELDS1_22].ToString(),
                            item["IPHeight"].ToString(), item[COMMON_QT.DB_FIELDS1_18].ToString(), item[COMMON_QT.DB_FIELDS1_25].ToString(), item[COMMON_QT.DB_FIELDS1_26].ToString(),
                            item["MAWidth"].ToString(), item[COMMON_QT.DB_FIELDS1_34].ToString(), item["MAHeight"].ToString()));
                    }
                }
            }

            return list;
        }
        #endregion

        #region GetWaterTankParasById
        public List<ListItemWaterTankPara> GetWaterTankParasById(string id, string tablename)
        {
            // Same filter as GetWaterTankParaById, but each match is built with the four-value
            // constructor, carrying DB_FIELDS1_22, IPHeight and DB_FIELDS1_18 with the id.
            List<ListItemWaterTankPara> list = new List<ListItemWaterTankPara>();

            DataTable dtWaterTankPara = _db.GetTableSchema(tablename);

            if (dtWaterTankPara != null && dtWaterTankPara.Rows.Count > 0)
            {
                foreach (DataRow item in dtWaterTankPara.Rows)
                {
                    if (id == item[COMMON_QT.DB_FIELDS1_6].ToString())
                    {
                        list.Add(new ListItemWaterTankPara(item[COMMON_QT.DB_FIELDS1_6].ToString(), item[COMMON_QT.DB_FIELDS1_22].ToString(), item["IPHeight"].ToString(), item[COMMON_QT.DB_FIELDS1_18].ToString()));
                    }
                }
            }

            return list;
        }
        #endregion

        #region GetWaterTankParaOfAll
        public List<ListItemWaterTankPara> GetWaterTankParaOfAll(string tablename)
        {
            // No filter: every row of the table becomes an eleven-value ListItemWaterTankPara.
            List<ListItemWaterTankPara> list = new List<ListItemWaterTankPara>();

            DataTable dtWaterTankPara = _db.GetTableSchema(tablename);

            if (dtWaterTankPara != null && dtWaterTankPara.Rows.Count > 0)
            {
                foreach (DataRow item in dtWaterTankPara.Rows)
                {
                    list.Add(new ListItemWaterTankPara(item[COMMON_QT.DB_FIELDS1_6].ToString(), item["Type"].ToString(), item["IPWidth"].ToString(), item[COMMON_QT.DB_FIELDS1_22].ToString(),
                        item["IPHeight"].ToString(), item[COMMON_QT.DB_FIELDS1_18].ToString(), item[COMMON_QT.DB_FIELDS1_25].ToString(), item[COMMON_QT.DB_FIELDS1_26].ToString(),
                        item["MAWidth"].ToString(), item[COMMON_QT.DB_FIELDS1_34].ToString(), item["MAHeight"].ToString()));
                }
            }

            return list;
        }
        #endregion

        #region GetWaterTankParaFromSeriesType
        public List<ListItemWaterTankPara> GetWaterTankParaFromSeriesType(string tablename, string seriesType)
        {
            List<ListItemWaterTankPara> list = new List<ListItemWaterTankPara>();

            // The series filter is applied by the helper's GetTableInfoByName, so only matching
            // rows come back.
            DataTable dtWaterTankPara = _db.GetTableInfoByName(tablename, seriesType);

            if (dtWaterTankPara != null && dtWaterTankPara.Rows.Count > 0)
            {
                foreach (DataRow item in dtWaterTankPara.Rows)
                {
                    // This overload uses the fourteen-value constructor, which adds DB_FIELDS1_35,
                    // Status and StatusBit to the eleven values used above.
                    list.Add(new ListItemWaterTankPara(item[COMMON_QT.DB_FIELDS1_6].ToString(), item["Type"].ToString(), item["IPWidth"].ToString(), item[COMMON_QT.DB_FIELDS1_22].ToString(),
                        item["IPHeight"].ToString(), item[COMMON_QT.DB_FIELDS1_18].ToString(), item[COMMON_QT.DB_FIELDS1_25].ToString(), item[COMMON_QT.DB_FIELDS1_26].ToString(),
                        item["MAWidth"].ToString(), item[COMMON_QT.DB_FIELDS1_34].ToString(), item["MAHeight"].ToString(),
                        item[COMMON_QT.DB_FIELDS1_35].ToString(), item["Status"].ToString(), item["StatusBit"].ToString()));
                }
            }

            return list;
        }
        #endregion

        #region GetAllFamilyTreeList【供暖通系统图标识符列表信息获取】
        /// <summary>
        /// 获取供暖通系统图标识符列表信息
        /// </summary>
        /// <returns></returns>
        public TreeView GetAllFamilyTreeList(string tableName)
        {
            TreeView tv = new TreeView();
            // Builds a two-level tree from one table in two passes: first the top-level rows, then
            // their direct children.
            DataTable dtTemp = _db.GetAllNameAndParentId(tableName);
            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    // A row is top-level when its DB_FIELDS1_28 cell equals the constant
                    // COMMON_QT.DB_FIELDS1_32. Its DB_FIELDS1_0 value goes into Tag for the second
                    // pass.
                    if (dr[COMMON_QT.DB_FIELDS1_28].ToString() == COMMON_QT.DB_FIELDS1_32)
                    {
                        TreeNode tn = new TreeNode(dr[COMMON_QT.DB_FIELDS1_3].ToString());
                        tn.Tag = dr[COMMON_QT.DB_FIELDS1_0].ToString();
                        tn.Name = dr[COMMON_QT.DB_FIELDS1_28].ToString();
                        tv.Nodes.Add(tn);
                    }
                }

                foreach (TreeNode tn in tv.Nodes)
                {
                    foreach (DataRow dr in dtTemp.Rows)
                    {
                        // A row becomes a child when its DB_FIELDS1_28 cell equals the parent's
                        // Tag. Rows under those children are never attached, so the tree stops at
                        // two levels.
                        if (tn.Tag.ToString() == dr[COMMON_QT.DB_FIELDS1_28].ToString())
                        {
                            // Database nulls come back as DBNull, whose text is empty, so the
                            // empty-string test drops child rows without a DB_FIELDS1_10 value.
                            if (dr[COMMON_QT.DB_FIELDS1_10] != null && dr[COMMON_QT.DB_FIELDS1_10].ToString() != "")
                            {
                                TreeNode tnTemp = new TreeNode(dr[COMMON_QT.DB_FIELDS1_3].ToString());
                                tnTemp.Tag = dr[COMMON_QT.DB_FIELDS1_0].ToString();
                                tnTemp.Name = dr[COMMON_QT.DB_FIELDS1_28].ToString();
                                tn.Nodes.Add(tnTemp);
                            }
                        }
                    }
                }
            }

            return tv;
        }
        #endregion

        #region GetFamilyInfoByParentId【下层构件父构件编号为供暖通图标系统编号】
        /// <summary>
        /// 下层构件父构件编号为供暖通图标系统编号
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<ListItem> GetFamilyInfoByParentId(string tableName, int parentId)
        {
            List<ListItem> list = new List<ListItem>();
            // Filtering by parent id is done by the helper. Each row gives a ListItem holding the
            // DB_FIELDS1_3 name, the DB_FIELDS1_0 value and the DB_FIELDS1_28 value.
            DataTable dtTemp = _db.GetInfoByParentId(tableName, parentId);
            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    list.Add(new ListItem(dr[COMMON_QT.DB_FIELDS1_3].ToString(), dr[COMMON_QT.DB_FIELDS1_0].ToString(), dr[COMMON_QT.DB_FIELDS1_28].ToString()));
                }
            }

            return list;
        }
        #endregion

        #region 换热机房 内机
        public List<DLJ_IndoorUnit> GetIndoorUnit()
        {
            // Maps every row of the indoor unit table to a DLJ_IndoorUnit, in table order.
            DataTable dt = _db.GetDBTable(COMMON_QT.Table_DLJIndoorUnit);
            List<DLJ_IndoorUnit> units = new List<DLJ_IndoorUnit>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DLJ_IndoorUnit unit = new DLJ_IndoorUnit();

                // int.Parse and double.Parse use the current culture and throw on empty or
                // malformed text. Outside the three guarded fields, one bad cell ends the whole
                // call without a partial list.
                unit.SortNum = int.Parse(dt.Rows[i]["SortNum"].ToString());

                unit.Factory = dt.Rows[i]["Classify"].ToString();
                unit.Classify = dt.Rows[i]["Class"].ToString();
                unit.Type = dt.Rows[i]["Type"].ToString();
                unit.Model = dt.Rows[i]["Model"].ToString();

                unit.ColdCapability = double.Parse(dt.Rows[i]["ColdCapability"].ToString());
                unit.HeatCapability = double.Parse(dt.Rows[i]["HeatCapability"].ToString());

                try
                {
                    // ElectHeat, MaxPress and Price are the only indoor fields with a fallback:
                    // text that cannot be parsed, including an empty cell, gives -1.
                    unit.ElectHeat = double.Parse(dt.Rows[i]["ElectHeat"].ToString());
                }
                catch
                {
                    unit.ElectHeat = -1;
                }

                unit.ColdPower = double.Parse(dt.Rows[i]["ColdPower"].ToString());
                unit.HeatPower = double.Parse(dt.Rows[i]["HeatPower"].ToString());

                unit.MaxAirVolume = double.Parse(dt.Rows[i]["MaxAirVolume"].ToString());
                try
                {
                    unit.MaxPress = double.Parse(dt.Rows[i]["MaxPress"].ToString());
                }
                catch
                {
                    unit.MaxPress = -1;
                }

                // The dimensions are parsed as integers, so text such as "600.0" throws.
                unit.Length = int.Parse(dt.Rows[i]["Length"].ToString());
                unit.Width = int.Parse(dt.Rows[i]["Width"].ToString());
                unit.Height = int.Parse(dt.Rows[i]["Height"].ToString());

                unit.PanelLength = int.Parse(dt.Rows[i]["PanelLength"].ToString());
                unit.PanelWidth = int.Parse(dt.Rows[i]["PanelWidth"].ToString());
                unit.PanelHeight = int.Parse(dt.Rows[i]["PanelHeight"].ToString());

                unit.GasPipeDia = double.Parse(dt.Rows[i]["GasPipeDia"].ToString());
                unit.LiquidPipeDia = double.Parse(dt.Rows[i]["LiquidPipeDia"].ToString());
                unit.CondenPipeDia = double.Parse(dt.Rows[i]["CondenPipeDia"].ToString());

                unit.Voltage = int.Parse(dt.Rows[i]["Voltage"].ToString());
                unit.Weight = double.Parse(dt.Rows[i]["Weight"].ToString());

                try
                {
                    unit.Price = double.Parse(dt.Rows[i]["Price"].ToString());
                }
                catch
                {
                    unit.Price = -1;
                }
                unit.Noise = dt.Rows[i]["Noise"].ToString();
                unit.Note = dt.Rows[i]["Note"].ToString();

                // The preview and family file names are kept as stored, with no path added, unlike
                // the family-list methods above.
                unit.PreviewSymbol = dt.Rows[i]["PreviewSymbol"].ToString();
                unit.PreviewReal = dt.Rows[i]["PreviewReal"].ToString();
                unit.FamilyFile = dt.Rows[i]["FamilyFile"].ToString();
                unit.BackUpPara1 = dt.Rows[i]["BackUpPara1"].ToString();
                unit.BackUpPara2 = dt.Rows[i]["BackUpPara2"].ToString();

                units.Add(unit);
            }

            // Clearing the local only drops this method's reference to the table.
            dt = null;
            return units;
        }
        #endregion

        #region 换热机房 外机
        public List<DLJ_OutDoorUnit> GetOutdoorUnit()
        {
            // Same mapping as GetIndoorUnit for the outdoor unit table, with connection count and
            // refrigerant fields instead of air, pressure, panel and drain values.
            DataTable dt = _db.GetDBTable(COMMON_QT.Table_DLJOutdoorUnit);
            List<DLJ_OutDoorUnit> units = new List<DLJ_OutDoorUnit>();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DLJ_OutDoorUnit unit = new DLJ_OutDoorUnit();

                unit.SortNum = int.Parse(dt.Rows[i]["SortNum"].ToString());
                unit.Factory = dt.Rows[i]["Classify"].ToString();
                unit.Classify = dt.Rows[i]["Class"].ToString();
                unit.Type = dt.Rows[i]["Type"].ToString();
                unit.Model = dt.Rows[i]["Model"].ToString();

                unit.ColdCapability = double.Parse(dt.Rows[i]["ColdCapability"].ToString());
                unit.HeatCapability = double.Parse(dt.Rows[i]["HeatCapability"].ToString());

                unit.ColdPower = double.Parse(dt.Rows[i]["ColdPower"].ToString());
                unit.HeatPower = double.Parse(dt.Rows[i]["HeatPower"].ToString());

                // MaxConnCount and the other numeric fields use the same unguarded parsing, so a
                // bad cell aborts the whole call.
                unit.MaxConnCount = int.Parse(dt.Rows[i]["MaxConnCount"].ToString());

                unit.Length = int.Parse(dt.Rows[i]["Length"].ToString());
                unit.Width = int.Parse(dt.Rows[i]["Width"].ToString());
                unit.Height = int.Parse(dt.Rows[i]["Height"].ToString());
                unit.GasPipeDia = double.Parse(dt.Rows[i]["GasPipeDia"].ToString());
                unit.LiquidPipeDia = double.Parse(dt.Rows[i]["LiquidPipeDia"].ToString());

                unit.RefrigerantType = dt.Rows[i]["RefrigerantType"].ToString();
                unit.RefrigerantKG = double.Parse(dt.Rows[i]["RefrigerantKG"].ToString());

                unit.Voltage = int.Parse(dt.Rows[i]["Voltage"].ToString());
                unit.Weight = double.Parse(dt.Rows[i]["Weight"].ToString());

                try
                {
                    // Price is the only outdoor field with a fallback; text that cannot be parsed
                    // gives -1.
                    unit.Price = double.Parse(dt.Rows[i]["Price"].ToString());
                }
                catch
                {
                    unit.Price = -1;
                }
                unit.Noise = dt.Rows[i]["Noise"].ToString();
                unit.Note = dt.Rows[i]["Note"].ToString();

                unit.PreviewSymbol = dt.Rows[i]["PreviewSymbol"].ToString();
                unit.PreviewReal = dt.Rows[i]["PreviewReal"].ToString();
                unit.FamilyFile = dt.Rows[i]["FamilyFile"].ToString();
                unit.BackUpPara1 = dt.Rows[i]["BackUpPara1"].ToString();
                unit.BackUpPara2 = dt.Rows[i]["BackUpPara2"].ToString();

                units.Add(unit);
            }

            dt = null;
            return units;
        }
        #endregion
    }
}
