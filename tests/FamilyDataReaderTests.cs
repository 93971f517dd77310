/*
 * Checks how HVACDataReader and PlumbingDataReader browse the category tree of a family-library
 * database, read a family's types and type parameters, and load a library type into a Document.
 * Each test starts from a fresh copy of the databases and family files made by TestData.Reset, so
 * loads in one test are not seen by the next. The expected names follow from HvacRows and
 * PlumbingRows in TestData: Ducts holds Elbows and Tees, Elbows holds Rectangular, Rectangular
 * holds Mitred, and families hang on every level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using HYFamilyLibDataManager;
using Xunit;

namespace WelviVio.DataModel.Tests
{
    public class FamilyDataReaderTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test and the
        /// asserted names and counts start from the seeded rows.
        /// </summary>
        public FamilyDataReaderTests()
        {
            TestData.Reset();
        }

        /// <summary>
        /// Node texts in order, so a whole level can be compared in one assertion.
        /// </summary>
        static string[] Names(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void BrowsesTheLibraryByCategory()
        {
            HVACDataReader hvac = new HVACDataReader(new Document("2018"));
            Assert.Equal(new[] { "Elbows", "Tees" }, hvac.GetFamilySort("Ducts"));
            Assert.Equal(new[] { "Equal", "Reducing" }, hvac.GetFamilySort("Tees", "Ducts"));

            // Subcategories come before the families of the same level: Ducts gives Elbows and
            // Tees, then its own family Damper, whose node carries the DbFamily as its Tag.
            TreeView tree = hvac.GetFamilyAllInfoTree("Ducts");
            Assert.Equal(new[] { "Elbows", "Tees", "Damper" }, Names(tree.Nodes));
            Assert.Equal(new[] { "Rectangular", "Elbow" }, Names(tree.Nodes[0].Nodes));
            Assert.IsType<DbFamily>(tree.Nodes[2].Tag);
            Assert.Equal(new[] { "Equal", "Reducing", "Tee", "Cross" }, Names(hvac.GetFamilyAllInfoTree("Tees", "Ducts").Nodes));
            Assert.Equal(new[] { "Mitred", "RectElbow" }, Names(hvac.GetFamilyAllInfoTree("Rectangular", "Elbows", "Ducts").Nodes));
            // With the flag set, only the subcategories Equal and Reducing are listed and the
            // families Tee and Cross are left out.
            Assert.Equal(new[] { "Equal", "Reducing" }, Names(hvac.GetFamilyAllInfoTree("Tees", "Ducts", true).Nodes));

            // Depth first, each category's families after those of its subcategories.
            Assert.Equal(new[] { "MitredElbow", "RectElbow", "Elbow", "Tee", "Cross", "Damper" },
                hvac.GetFamilyAllInfoList("Ducts").Select(f => f.Name));
            // Terminals has no subcategories, so both calls give just its two families in row
            // order; GetFamilyList items carry the name and key, and GetFamilyArray items carry
            // the DbFamily.
            Assert.Equal(new[] { "Diffuser/DIF", "Grille/GRL" }, hvac.GetFamilyList("Terminals").Select(i => i.Name + "/" + i.KeyName));
            Assert.Equal(new[] { "Diffuser", "Grille" }, hvac.GetFamilyArray("Terminals").Select(i => i.Family.Name));

            TreeView fittings = new TreeView();
            // The caller's tree is filled with the named category as its root; unlike
            // GetFamilyAllInfoTree, the Elbow family that sits directly in Elbows does not appear
            // beside Rectangular.
            hvac.GetDuctFittingSetFamilyAllInfoTree("Elbows", "Ducts", fittings);
            Assert.Equal(new[] { "Elbows" }, Names(fittings.Nodes));
            Assert.Equal(new[] { "Rectangular" }, Names(fittings.Nodes[0].Nodes));
            Assert.Equal(new[] { "Mitred", "RectElbow" }, Names(fittings.Nodes[0].Nodes[0].Nodes));
            // The list form gives only RectElbow, the family directly in Rectangular; MitredElbow,
            // one level deeper in Mitred, is not included.
            Assert.Equal(new[] { "RectElbow" }, hvac.GetDuctFittingSetFamilyAllInfoTree("Rectangular", "Elbows", "Ducts").Select(f => f.Name));

            // Each named category becomes a root node; under Valves the subcategory Gate comes
            // first, then the families Butterfly and Globe, and Knife sits under Gate.
            TreeView accessories = new PlumbingDataReader(new Document("2018")).GetPipeAccessoryFamilyAllInfoTree("Valves", "Filters", "Meters");
            Assert.Equal(new[] { "Valves", "Filters", "Meters" }, Names(accessories.Nodes));
            Assert.Equal(new[] { "Gate", "Butterfly", "Globe" }, Names(accessories.Nodes[0].Nodes));
            Assert.Equal(new[] { "Knife" }, Names(accessories.Nodes[0].Nodes[0].Nodes));
            Assert.Equal(new[] { "Strainer" }, Names(accessories.Nodes[1].Nodes));
        }

        [Fact]
        public void ReadsAFamilysTypesAndParameters()
        {
            HVACDataReader hvac = new HVACDataReader(new Document("2018"));
            DbFamily elbow = hvac.GetFamilyByName("Elbow");
            Assert.Equal("ELB", elbow.KeyName);
            Assert.Equal("R100", hvac.GetFamilyFirstTypeByName("Elbow").Name);
            Assert.Equal("R100", hvac.GetFirstSymbolName(elbow));
            Assert.Equal("R100", hvac.GetFirstFamilySymbol(elbow).Name);
            Assert.Equal("R200", hvac.GetFamilySymbol(elbow, "R200").Name);
            Assert.Equal(new[] { "Width=200", "Angle=90", "Material=Steel" },
                hvac.GetSymbolParameter(elbow, "R200").Select(p => p.Name + "=" + p.Value));

            // One row per type and one column per parameter name after a Name column: R100 has no
            // Material parameter, so its cell is DBNull, while R200's is Steel.
            DataTable table = hvac.GetFamilyParams(elbow);
            Assert.Equal(new[] { "Name", "Width", "Angle", "Material" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "R100", "100", "90", DBNull.Value }, table.Rows[0].ItemArray);
            Assert.Equal("Steel", table.Rows[1]["Material"]);
        }

        [Fact]
        public void FirstTypeSkipsEmptyNamesAndAnUnknownTypeHasNoParameters()
        {
            HVACDataReader hvac = new HVACDataReader(new Document("2018"));
            // Tee's first type row has an empty name, so the first named type, T50, is returned.
            Assert.Equal("T50", hvac.GetFirstSymbolName(hvac.GetFamilyByName("Tee")));
            Assert.Empty(hvac.GetSymbolParameter(hvac.GetFamilyByName("Elbow"), "R999"));
            // Damper has no rows in Types, so there is no first symbol to return.
            Assert.Null(hvac.GetFirstFamilySymbol(hvac.GetFamilyByName("Damper")));
        }

        [Fact]
        public void LoadsALibraryTypeIntoTheModel()
        {
            Document doc = new Document("2018");
            HVACDataReader hvac = new HVACDataReader(doc);
            PlumbingDataReader plumbing = new PlumbingDataReader(doc);
            Transaction t = new Transaction(doc, "load");
            t.Start();
            // Both loads run inside the transaction started just above, reading the Elbow and
            // Globe family files that TestData writes to FamilyLib\2018.
            FamilySymbol r200 = hvac.FamilyLoad(hvac.GetFamilyByName("Elbow"), "R200", doc);
            // Without a type name, the first type of Globe, DN50, is loaded.
            FamilySymbol dn50 = plumbing.FamilyLoad(plumbing.GetFamilyByName("Globe"), doc);
            t.Commit();

            Assert.Equal("Elbow/R200", r200.Family.Name + "/" + r200.Name);
            Assert.Equal("Globe/DN50", dn50.Family.Name + "/" + dn50.Name);
            // Each reader queries its own database, so the HVAC reader does not know the plumbing
            // family Globe.
            Assert.Null(hvac.GetFamilyByName("Globe"));
            Assert.Equal(2, TestData.Count<Family>(doc));
        }

        [Fact]
        public void LoadingAnUnknownTypeThrowsAndLoadsNothing()
        {
            Document doc = new Document("2018");
            HVACDataReader hvac = new HVACDataReader(doc);
            Transaction t = new Transaction(doc, "load");
            t.Start();
            // R999 is not a type of Elbow; the call throws and no family is left in the model
            // after the commit.
            Assert.Throws<NullReferenceException>(() => hvac.FamilyLoad(hvac.GetFamilyByName("Elbow"), "R999", doc));
            t.Commit();
            Assert.Equal(0, TestData.Count<Family>(doc));
        }
    }
}
