/*
 * Holds the shared string constants for the database file, column names, table names, and
 * user-facing messages and transaction names. Because they are const, their values are copied into
 * each calling assembly, so a change takes effect only after those callers are rebuilt.
 */
using System;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 数据访问所用的常量
    /// </summary>
    public static class COMMON_QT
    {
        #region 数据库
        /// <summary>
        /// 房间族数据库文件名
        /// </summary>
        public const string DB_NAME = "SpaceFamily.db";
        #endregion

        #region 字段
        /// <summary>
        /// Several constants share a value: DB_FIELDS1_0 and DB_FIELDS1_6 are both "Id", while
        /// DB_FIELDS1_23 is "ID". SQLite matches column names without regard to case, so both
        /// spellings find the same column.
        /// </summary>
        public const string DB_FIELDS1_0 = "Id";
        public const string DB_FIELDS1_3 = "Name";
        public const string DB_FIELDS1_4 = "Image";
        public const string DB_FIELDS1_6 = "Id";
        public const string DB_FIELDS1_10 = "FamilyFile";
        public const string DB_FIELDS1_11 = "Preview2D";
        public const string DB_FIELDS1_12 = "Note";
        public const string DB_FIELDS1_18 = "Volume";
        public const string DB_FIELDS1_22 = "IPLength";
        public const string DB_FIELDS1_23 = "ID";
        public const string DB_FIELDS1_25 = "Thickness";
        public const string DB_FIELDS1_26 = "Weight";
        public const string DB_FIELDS1_28 = "ParentId";
        /// <summary>
        /// 根节点的父编号
        /// </summary>
        public const string DB_FIELDS1_32 = "0";
        public const string DB_FIELDS1_34 = "MALength";
        public const string DB_FIELDS1_35 = "SeriesType";
        #endregion

        #region 表名
        /// <summary>
        /// SQLiteDataBaseHelper concatenates table names into SQL unquoted, so these must stay
        /// plain identifiers without spaces.
        /// </summary>
        public const string Table_EquipmentCoilParameters = "EquipmentCoil";
        public const string Table_Ware = "Ware";
        public const string Table_Furniture = "Furniture";
        public const string Table_DLJIndoorUnit = "DLJ_IndoorUnit";
        public const string Table_DLJOutdoorUnit = "DLJ_OutDoorUnit";
        #endregion

        #region 提示与事务名
        /// <summary>
        /// These texts are shown to users and used as transaction names exactly as written; they
        /// are not loaded from resources.
        /// </summary>
        public const string Message_ErrorConfigurationFile = "配置文件错误，请检查数据文件。";
        public const string ACTION_EquipmentCoilSymbolCheck = "载入风机盘管族";
        public const string ACTION_FamilySymbolCheck = "载入族";
        #endregion
    }
}
