/*
 * Reads a Revit family library stored in SQLite and reshapes its category and family records into
 * name lists, flat family lists, list items and Windows Forms tree views, and loads chosen family
 * types into a Revit document. The constructor opens the library once, and every method then reads
 * through that single database object. Category methods reach a category by chained name lookups
 * (grandparent, parent, child), then walk its children with GetAllChildren(false) and its families
 * with GetAllFamilies(false, CheckType.NoCheck). Tree building recurses through GetAllInfoNode,
 * which puts subcategory nodes first and family nodes after them. Family loading resolves a type
 * by name, falling back to the first non-empty symbol name, and asks that type to create itself in
 * the document.
 */
using HYFamilyLibDataManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using WelviVio.Revit;
using WelviVio.LIB;

namespace WelviVio.DataModel
{
    public class FamilyDataReader
    {
        /// <summary>
        /// Library handle opened in the constructor and shared by every query and load method; it
        /// is never reassigned.
        /// </summary>
        private FamilyLibDatabase familyDb;

        #region 构造方法
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="subjectType"></param>
        public FamilyDataReader(SubjectType subjectType, Document doc)
        {
            // The database picked depends on both the subject type and the version number of the
            // Revit session that owns doc, so readers built for different Revit versions can read
            // different library files.
            this.familyDb = FamilyLibDatabase.GetSqliteDB(subjectType,
                RevitVersion.GetVersionNumber(doc));
        }
        #endregion

        #region 根据大类名称获取族孩子类别列表
        /// <summary>
        /// 根据大类名称获取族孩子类别列表
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        /// <returns>族孩子类别名称列表</returns>
        public List<string> GetFamilySort(string categoryName)
        {
            // Returns only the names of the categories in the list GetAllChildren(false) gives for
            // the named top-level category, in that order; families are not included.
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[categoryName].GetAllChildren(false);

            List<string> sortList = new List<string>();
            foreach (DbCategory dbCategory in dbCategoryList)
            {
                sortList.Add(dbCategory.Name);
            }
            return sortList;
        }
        /// <summary>
        /// 通过家族名称和父类名称获取分类的子分类
        /// </summary>
        /// <param name="categoryName">子分类名称</param>
        /// <param name="parentName">父分类名称</param>
        /// <returns></returns>
        public List<string> GetFamilySort(string categoryName, string parentName)
        {
            // The lookup is chained: parentName is resolved at the top level first, then
            // categoryName is looked up inside it, so the same child name under two parents stays
            // distinct.
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[parentName][categoryName].GetAllChildren(false);

            List<string> sortList = new List<string>();
            foreach (DbCategory dbCategory in dbCategoryList)
            {
                sortList.Add(dbCategory.Name);
            }
            return sortList;
        }
        #endregion

        #region 根据大类名称获取族所有信息树形图
        /// <summary>
        /// 根据大类名称获取族所有信息树形图
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        /// <returns>族所有信息树形图</returns>
        public TreeView GetFamilyAllInfoTree(string categoryName)
        {
            // Both lists come from the same top-level category, and GetAllInfoTreeView places the
            // category subtrees before the category's own families.
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[categoryName].GetAllChildren(false);

            List<
                DbFamily
                > dbFamilyList =
                this.familyDb.CategoryTable[categoryName].GetAllFamilies(false, CheckType.NoCheck);

            return GetAllInfoTreeView(dbCategoryList, dbFamilyList);
        }

        /// <summary>
        /// 根据大类名称获取族所有信息列表
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        /// <returns>族所有信息列表</returns>
        public List<DbFamily> GetFamilyAllInfoList(string categoryName)
        {
            // Flattens every family under the category into one list: families from each child
            // category's subtree come first, then the families attached directly to the named
            // category.
            List<DbFamily> rstList = new List<DbFamily>();

            List<DbCategory> dbCategoryList =
                this.familyDb.CategoryTable[categoryName].GetAllChildren(false);

            foreach (DbCategory dbCategory in dbCategoryList)
            {
                List<DbFamily> dbFamilyList = GetFamilyChildren(dbCategory);
                if (dbFamilyList != null)
                {
                    rstList.AddRange(dbFamilyList);
                }
            }

            // The direct families are appended last, so for a category with child C holding family
            // F1 and its own family F0, the result is [F1, F0].
            List<DbFamily> dbFamilyList2 =
                this.familyDb.CategoryTable[categoryName].GetAllFamilies(false, CheckType.NoCheck);
            if (dbFamilyList2 != null)
            {
                rstList.AddRange(dbFamilyList2);
            }
            return rstList;
        }

        /// <summary>
        /// 根据类别获取族所有信息列表
        /// </summary>
        /// <param name="dbCategory">类别</param>
        /// <returns>族所有信息列表</returns>
        private List<DbFamily> GetFamilyChildren(DbCategory dbCategory)
        {
            // Recursive, depth first. A null category yields an empty list rather than null, so
            // callers can append the result without checks.
            List<DbFamily> familyList = new List<DbFamily>();
            if (dbCategory != null)
            {
                List<DbCategory> dbCategoryList =
                dbCategory.GetAllChildren(false);
                foreach (DbCategory dbCategoryItem in dbCategoryList)
                {
                    List<DbFamily> dbFamilyList = GetFamilyChildren(dbCategoryItem);
                    if (dbFamilyList != null)
                    {
                        familyList.AddRange(dbFamilyList);
                    }
                }
                // Runs after the loop, so a category's own families follow those of all its
                // descendants; for A with child B, the order is B's subtree families, then A's
                // families.
                DealFamilyList(dbCategory, ref familyList);
            }
            return familyList;
        }

        /// <summary>
        /// 处理FamilyList
        /// </summary>
        /// <param name="dbCategory">大类名称</param>
        private void DealFamilyList(DbCategory dbCategory, ref List<DbFamily> familyList)
        {
            if (dbCategory != null)
            {
                // Appends into the caller's list in place; a null category leaves the list
                // untouched.
                List<DbFamily> dbFamilyList = dbCategory.GetAllFamilies(false, CheckType.NoCheck);
                familyList.AddRange(dbFamilyList);
            }
        }
        #endregion

        #region for part list function
        /// <summary>
        /// for part list function
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public List<DBFamilyListItem> GetFamilyList(string categoryName)
        {
            // Only families attached directly to the named top-level category are listed; families
            // inside its subcategories are not gathered here.
            List<DBFamilyListItem> dbFamilyListItemList
                = new List<DBFamilyListItem>();

            List<
                DbFamily
                > dbFamilyList =
                this.familyDb.CategoryTable[categoryName].GetAllFamilies(false, CheckType.NoCheck);

            foreach (DbFamily dbFamily in dbFamilyList)
            {
                // Each item keeps the display name, the key name and the DbFamily itself, so a
                // selection can be mapped back to the library record.
                DBFamilyListItem item = new DBFamilyListItem(
                    dbFamily.Name, dbFamily.KeyName, dbFamily);
                dbFamilyListItemList.Add(item);
            }
            return dbFamilyListItemList;
        }

        /// <summary>
        /// for part list function
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        public DBFamilyListItem[] GetFamilyArray(string categoryName)
        {
            List<DBFamilyListItem> dbFamilyListItemList
                = GetFamilyList(categoryName);

            // Copies element by element into an array of the same length, keeping the order of
            // GetFamilyList; an empty category gives a zero-length array.
            DBFamilyListItem[] dbFamilyListItemArray
                = new DBFamilyListItem[dbFamilyListItemList.Count];
            for (int i = 0; i < dbFamilyListItemList.Count; i++)
            {
                dbFamilyListItemArray[i] = dbFamilyListItemList[i];
            }
            return dbFamilyListItemArray;
        }
        #endregion

        #region 根据大类名称获取族所有信息树形图
        /// <summary>
        /// 根据大类名称获取族所有信息树形图
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        /// <returns>族所有信息树形图</returns>
        public TreeView GetFamilyAllInfoTree(string categoryName, string parentName)
        {
            // Two-level variant of the tree: the category is looked up under parentName before its
            // children and families are read.
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[parentName][categoryName].GetAllChildren(false);

            List<
                DbFamily
                > dbFamilyList =
                this.familyDb.CategoryTable[parentName][categoryName].GetAllFamilies(false, CheckType.NoCheck);

            return GetAllInfoTreeView(dbCategoryList, dbFamilyList);
        }
        /// <summary>
        /// 根据父类名称获取族所有信息树形图
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        /// <returns>族所有信息树形图</returns>
        public TreeNode GetFamilyAllInfoTree(string categoryName, string parentName,Boolean isReadFamily)
        {
            // Each child category's subtree is added under the returned node; with no children
            // the result is an empty, unnamed node. The isReadFamily argument is not read.
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[parentName][categoryName].GetAllChildren(false);
            // The returned node has no text of its own; it only groups the child-category
            // subtrees, so callers typically copy or move its child nodes into their own tree.
            TreeNode tempnode = new TreeNode();
            foreach (DbCategory item in dbCategoryList)
            {
                tempnode.Nodes.Add(GetAllInfoNode(item));           }
            return tempnode;
        }
        /// <summary>
        /// 根据大类名称获取族所有信息树形图
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        /// <returns>族所有信息树形图</returns>
        public TreeView GetFamilyAllInfoTree(string categoryName, string parentName, string pParentName)
        {
            // Three-level lookup: pParentName at the top, then parentName inside it, then
            // categoryName inside that.
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[pParentName][parentName][categoryName].GetAllChildren(false);

            List<
                DbFamily
                > dbFamilyList =
                this.familyDb.CategoryTable[pParentName][parentName][categoryName].GetAllFamilies(false, CheckType.NoCheck);

            return GetAllInfoTreeView(dbCategoryList, dbFamilyList);
        }

        /// <summary>
        /// 根据大类名称获取风管配件整合族的树形图
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        public void GetDuctFittingSetFamilyAllInfoTree(string categoryName, string parentName, TreeView newtreeview)
        {
            // Adds to a tree view supplied by the caller instead of creating one, so repeated
            // calls stack several category roots in the same view.
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[parentName][categoryName].GetAllChildren(false);


            // The root node shows only the category name, and unlike the GetAllInfoNode nodes it
            // gets no Tag, so selection code cannot read a DbCategory from it.
            TreeNode childNode = new TreeNode(categoryName);
            newtreeview.Nodes.Add(childNode);

            GetDuctFittingSetFamilyAllInfoTree(childNode, dbCategoryList);
        }

        /// <summary>
        /// 根据父类名称获取风管配件整合族的族列表
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        /// <returns>族所有信息</returns>
        public List<DbFamily> GetDuctFittingSetFamilyAllInfoTree(string categoryName, string parentName, string pParentName)
        {
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[pParentName][parentName][categoryName].GetAllChildren(false);

            // Returns only the families attached directly to the three-level category, not those
            // of its subcategories.
            return this.familyDb.CategoryTable[pParentName][parentName][categoryName].GetAllFamilies(false, CheckType.NoCheck);
        }

        private void GetDuctFittingSetFamilyAllInfoTree(TreeNode node, List<DbCategory> dbCategoryList)
        {
            // Adds one subtree per child category; families attached directly to the category
            // passed by the public overload are not added to the tree.
            foreach (DbCategory dbCategory in dbCategoryList)
            {
                TreeNode childNode = GetAllInfoNode(dbCategory);
                if (childNode != null)
                {
                    node.Nodes.Add(childNode);
                }
            }
        }

        /// <summary>
        /// 根据大类名称获取管件树形列表
        /// </summary>
        /// <param name="categoryName">大类名称</param>
        /// <returns>族所有信息列表</returns>
        public TreeView GetPipeAccessoryFamilyAllInfoTree(string categoryName, string categoryName2, string categoryName3)
        {
            List<
                DbCategory
                > dbCategoryList =
                this.familyDb.CategoryTable[categoryName].GetAllChildren(false);

            List<
                DbFamily
                > dbFamilyList =
                this.familyDb.CategoryTable[categoryName].GetAllFamilies(false, CheckType.NoCheck);


            List<
                DbCategory
                > dbCategoryList2 =
                this.familyDb.CategoryTable[categoryName2].GetAllChildren(false);

            List<
                DbFamily
                > dbFamilyList2 =
                this.familyDb.CategoryTable[categoryName2].GetAllFamilies(false, CheckType.NoCheck);


            List<
                DbCategory
                > dbCategoryList3 =
                this.familyDb.CategoryTable[categoryName3].GetAllChildren(false);

            List<
                DbFamily
                > dbFamilyList3 =
                this.familyDb.CategoryTable[categoryName3].GetAllFamilies(false, CheckType.NoCheck);


            // The three categories are looked up independently at the top level, each becomes its
            // own root node labeled with its name, and the roots keep the order of the arguments.
            TreeView treeView = new TreeView();
            TreeNode childNode = new TreeNode(categoryName);
            TreeNode childNode2 = new TreeNode(categoryName2);
            TreeNode childNode3 = new TreeNode(categoryName3);
            treeView.Nodes.Add(childNode);
            treeView.Nodes.Add(childNode2);
            treeView.Nodes.Add(childNode3);
            //针对每个水管构件分类单独生成菜单树
            GetPipeAccessoryTree(childNode, dbCategoryList, dbFamilyList);
            GetPipeAccessoryTree(childNode2, dbCategoryList2, dbFamilyList2);
            GetPipeAccessoryTree(childNode3, dbCategoryList3, dbFamilyList3);
            return treeView;
        }

        /// <summary>
        /// 根据类别和族列表生成管件树形节点
        /// </summary>
        /// <param name="treeNode">父节点</param>
        private void GetPipeAccessoryTree(TreeNode treeNode, List<DbCategory> dbCategoryList, List<DbFamily> dbFamilyList)
        {
            // Orders the given categories and families by name before building nodes, so siblings
            // appear alphabetically under treeNode, with all categories ahead of all families.
            List<DbCategory> subDbCategoryList = new List<DbCategory>();
            List<DbFamily> subdbFamilyList = new List<DbFamily>();
            List<String> dbCategoryNameList = new List<string>();
            List<String> dbFamilyNameList = new List<string>();
            foreach (DbCategory dbCategory in dbCategoryList)
            {
                dbCategoryNameList.Add(dbCategory.Name);
            }
            foreach (DbFamily dbFamily in dbFamilyList)
            {
                dbFamilyNameList.Add(dbFamily.Name);
            }
            //对名称进行排序
            dbCategoryNameList.Sort();
            dbFamilyNameList.Sort();
            //根据排序好的名称，排序菜单和族
            foreach (string name in dbCategoryNameList)
            {
                // Each sorted name collects every item with that name, so duplicate names repeat:
                // categories named [B, A, A] give names [A, A, B] and the list A1, A2, A1, A2, B.
                foreach (DbCategory dbCategory in dbCategoryList)
                {
                    if (dbCategory.Name == name)
                    {
                        subDbCategoryList.Add(dbCategory);
                    }
                }
            }
            foreach (string name in dbFamilyNameList)
            {
                foreach (DbFamily dbFamily in dbFamilyList)
                {
                    if (dbFamily.Name == name)
                    {
                        subdbFamilyList.Add(dbFamily);
                    }
                }
            }

            // Category subtrees are added first, then the sorted families of this level;
            // GetAllInfoNode never returns null for a non-null item, so the null checks only
            // matter for null entries.
            foreach (DbCategory dbCategory in subDbCategoryList)
            {
                TreeNode childNode = GetAllInfoNode(dbCategory);
                if (childNode != null)
                {
                    treeNode.Nodes.Add(childNode);
                }
            }

            foreach (DbFamily dbFamily in subdbFamilyList)
            {
                TreeNode childNode = GetAllInfoNode(dbFamily);
                if (childNode != null)
                {
                    treeNode.Nodes.Add(childNode);
                }
            }
        }
        #endregion


        #region 根据树形信息列表获取树形图
        /// <summary>
        /// 根据树形信息列表获取树形图
        /// </summary>
        /// <param name="dbCategoryList">树形信息列表</param>
        /// <returns>族所有信息树形图</returns>
        private TreeView GetAllInfoTreeView(List<
                DbCategory
                > dbCategoryList,
                List<
                DbFamily
                > dbFamilyList)
        {
            // Builds a new tree view whose top level holds one subtree per category followed by
            // one leaf per family, each in the order of the given lists.
            TreeView treeView = new TreeView();
            foreach (DbCategory dbCategory in dbCategoryList)
            {
                TreeNode childNode = GetAllInfoNode(dbCategory);
                if (childNode != null)
                {
                    treeView.Nodes.Add(childNode);
                }
            }
            foreach (DbFamily dbFamily in dbFamilyList)
            {
                TreeNode childNode = GetAllInfoNode(dbFamily);
                if (childNode != null)
                {
                    treeView.Nodes.Add(childNode);
                }
            }
            return treeView;
        }
        #endregion

        #region TreeNode相关方法
        /// <summary>
        /// Builds a category's subtree recursively: child category nodes come first, then the
        /// category's own family leaves. Returns null only for a null category.
        /// </summary>
        private TreeNode GetAllInfoNode(DbCategory dbCategory)
        {
            TreeNode node = null;
            if (dbCategory != null)
            {
                node = new TreeNode(dbCategory.Name);
                node.Name = dbCategory.Name;
                // Name and ToolTipText repeat the display name, and Tag carries the DbCategory so
                // event handlers can recover the library object from the clicked node.
                node.Tag = dbCategory;
                node.ToolTipText = dbCategory.Name;
                List<
                    DbCategory
                    > dbCategoryList =
                    dbCategory.GetAllChildren(false);
                foreach (DbCategory dbCategoryItem in dbCategoryList)
                {
                    TreeNode childNode = GetAllInfoNode(dbCategoryItem);
                    if (childNode != null)
                    {
                        node.Nodes.Add(childNode);
                    }
                }
                // Called after the child loop so family leaves follow the subcategory nodes under
                // the same parent.
                DealAtomInTreeNode(dbCategory, ref node);
            }
            return node;
        }

        /// <summary>
        /// Adds one leaf per family attached directly to the category; node is modified in place.
        /// </summary>
        private void DealAtomInTreeNode(DbCategory
                    dbCategory,
                    ref
                    TreeNode node)
        {
            if (dbCategory != null)
            {
                List<
                    DbFamily
                    > dbFamilyList = dbCategory.GetAllFamilies(false, CheckType.NoCheck);
                foreach (DbFamily dbFamilyItem in dbFamilyList)
                {
                    TreeNode childNode = GetAllInfoNode(dbFamilyItem);
                    if (childNode != null)
                    {
                        node.Nodes.Add(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// A family becomes a leaf with no children, tagged with its DbFamily; a null family yields
        /// null.
        /// </summary>
        private TreeNode GetAllInfoNode(DbFamily dbFamily)
        {
            TreeNode node = null;
            if (dbFamily != null)
            {
                node = new TreeNode(dbFamily.Name);
                node.Name = dbFamily.Name;
                node.Tag = dbFamily;
                node.ToolTipText = dbFamily.Name;
            }
            return node;
        }
        #endregion

        #region by family info
        /// <summary>
        /// 获取族第一个类型名
        /// </summary>
        /// <param name="dbFamily"></param>
        /// <returns></returns>
        public string GetFirstSymbolName(DbFamily dbFamily)
        {
            // The family needs at least one non-empty symbol name that resolves in the type table,
            // otherwise GetFirstFamilySymbol returns null and reading Name throws
            // NullReferenceException.
            return GetFirstFamilySymbol(dbFamily).Name;
        }

        /// <summary>
        /// 获取族类型参数
        /// </summary>
        /// <param name="family"></param>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public List<DbParameter> GetSymbolParameter(DbFamily family, string typeName)
        {
            // The type is looked up by family plus type name; when the lookup gives null the
            // result is an empty list, so callers cannot tell a missing type from one with no
            // parameters.
            DbFamilySymbol dbFamilySymbol = this.familyDb.TypeTable[family, typeName];
            List<DbParameter> paramList = new List<DbParameter>();
            if (dbFamilySymbol != null)
            {
                foreach (DbParameter param in dbFamilySymbol.Params)
                {
                    paramList.Add(param);
                }
            }
            return paramList;
        }


        /// <summary>
        /// 获取族类型信息
        /// </summary>
        /// <param name="family"></param>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public DbFamilySymbol GetFamilySymbol(DbFamily family, string typeName)
        {
            return this.familyDb.TypeTable[family, typeName];
        }

        /// <summary>
        /// 获取族第一个类型
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public DbFamilySymbol GetFirstFamilySymbol(DbFamily family)
        {
            DbFamilySymbol dbFamilySymbol = null;
            // Walks the symbol names in stored order, skips null or empty names, and resolves only
            // the first usable one; with none left the result is null.
            foreach (string symbolName in family.Symbols)
            {
                if (!String.IsNullOrEmpty(symbolName))
                {
                    dbFamilySymbol = this.familyDb.TypeTable[family, symbolName];
                    break;
                }
            }
            return dbFamilySymbol;
        }

        /// <summary>
        /// 获取族类型参数
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public DataTable GetFamilyParams(DbFamily family)
        {
            // Returns the type table data for this family as a DataTable, as given by the library.
            return this.familyDb.TypeTable.DataTable(family);
        }

        /// <summary>
        /// 根据族类型载入族
        /// </summary>
        /// <param name="family"></param>
        /// <param name="typeName"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public FamilySymbol FamilyLoad(DbFamily
            family,
            string
            typeName,
            Document doc)
        {
            // Any exception from Create is passed on to the caller; if the type lookup returned
            // null, the NullReferenceException raised by the call is passed on the same way.
            DbFamilySymbol dbFamilySymbol = GetFamilySymbol(family,
                typeName);
            try
            {
                return dbFamilySymbol.Create(doc);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 根据族类型载入族
        /// </summary>
        /// <param name="family"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public FamilySymbol FamilyLoad(DbFamily
            family,
            Document doc)
        {
            // Uses the first usable symbol name, then resolves that name again through the type
            // table before creating it in the document.
            DbFamilySymbol dbFamilySymbol = GetFamilySymbol(family,
                GetFirstSymbolName(family));
            try
            {
                return dbFamilySymbol.Create(doc);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region by symbol info
        /// <summary>
        /// 根据族名称获取族信息
        /// </summary>
        /// <param name="familyName"></param>
        /// <returns></returns>
        public DbFamily GetFamilyByName(string familyName)
        {
            // Lookup by family name alone, through the library's family table indexer.
            return this.familyDb.FamilyTable[familyName];
        }

        /// <summary>
        /// 根据族名称获取族的第一个类型信息
        /// </summary>
        /// <param name="familyName"></param>
        /// <returns></returns>
        public DbFamilySymbol GetFamilyFirstTypeByName(string familyName)
        {
            // Combines the name lookup with the first-symbol rule; the family must be found,
            // because GetFirstFamilySymbol iterates its Symbols without a null check.
            DbFamily dbFamily = this.familyDb.FamilyTable[familyName];
            return GetFirstFamilySymbol(dbFamily);
        }
        #endregion
    }
}
