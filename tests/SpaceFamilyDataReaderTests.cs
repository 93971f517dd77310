/*
 * Checks SpaceFamilyDataReader against SpaceFamily.db as seeded by TestData: listing a table's
 * rows as tree nodes or ListItem lists, reading and editing one record by id, typed readers for
 * fan-coil units, water tanks, fire extinguishers, system-diagram symbols and VRF units, and
 * finding or loading a family type in a Document. File and image columns come back as full paths,
 * built from Product.FamilyLocation with a version and table name, or from
 * Product.FamilyImageLocation with the table name; the helpers below build the same paths for the
 * expected values. Each test gets a fresh reader after TestData.Reset, so edits made in one test
 * are not seen by another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using WelviVio.Controls;
using WelviVio.LIB;
using Xunit;

namespace WelviVio.DataModel.Tests
{
    public class SpaceFamilyDataReaderTests
    {
        /// <summary>
        /// Category filters for the lookups; TestData writes the Desk, Chair and Sofa files as
        /// furniture and the Ware files as generic models.
        /// </summary>
        const BuiltInCategory Furniture = BuiltInCategory.OST_Furniture;
        const BuiltInCategory Generic = BuiltInCategory.OST_GenericModel;
        /// <summary>
        /// Built in the constructor after the reset, so each test has its own.
        /// </summary>
        readonly SpaceFamilyDataReader reader;

        public SpaceFamilyDataReaderTests()
        {
            TestData.Reset();
            reader = new SpaceFamilyDataReader();
        }

        /// <summary>
        /// Expected image path: the image folder, then the table name, then the file named in the
        /// row.
        /// </summary>
        static string Image(string table, string file)
        {
            return Path.Combine(Product.FamilyImageLocation, table, file);
        }

        /// <summary>
        /// Expected family path: the family folder, then the version, then the table name, then the
        /// file.
        /// </summary>
        static string FamilyPath(string version, string table, string file)
        {
            return Path.Combine(Product.FamilyLocation, version, table, file);
        }

        /// <summary>
        /// Name, Value and Tag joined with '|', so one string checks all three.
        /// </summary>
        static string[] Show(IEnumerable<ListItem> items)
        {
            return items.Select(i => i.Name + "|" + i.Value + "|" + i.Tag).ToArray();
        }

        static string Show(FamilySymbol symbol)
        {
            return symbol.Family.Name + "/" + symbol.Name;
        }

        /// <summary>
        /// Single throws unless exactly one item has that name.
        /// </summary>
        static string Value(List<ListItem> items, string name)
        {
            return items.Single(i => i.Name == name).Value;
        }

        /// <summary>
        /// Takes name and value pairs in turn, so nameValues needs an even length; an odd count
        /// reads past the end on the last name. Each item's Tag is null.
        /// </summary>
        static List<ListItem> Items(params string[] nameValues)
        {
            List<ListItem> items = new List<ListItem>();
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                items.Add(new ListItem(nameValues[i], nameValues[i + 1], null));
            }
            return items;
        }

        [Fact]
        public void ListsATablesFamiliesWithNamesAndImages()
        {
            // Only rows whose Category is 1 become nodes, Desk and Sofa; each node's Tag is a
            // ListItem with the name, the full image path and the row Id as a long.
            TreeView tree = reader.GetAllNameAndImage2DByCategory("Furniture", 1);
            Assert.Equal(new[] { "Desk", "Sofa" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            ListItem sofa = (ListItem)tree.Nodes[1].Tag;
            Assert.Equal(new object[] { "Sofa", Image("Furniture", "sofa.png"), 13L }, new[] { sofa.Name, sofa.Value, sofa.Tag });

            Assert.Equal(new[] { "Desk|" + Image("Furniture", "desk.png") + "|11", "Chair|" + Image("Furniture", "chair.png") + "|12",
                "Sofa|" + Image("Furniture", "sofa.png") + "|13" }, Show(reader.GetAllNameAndImage("Furniture")));
            // Passing 0 filters to Chair, the only row with Category 0.
            Assert.Equal(new[] { "Chair|" + Image("Furniture", "chair.png") + "|12" }, Show(reader.GetAllNameAndImage("Furniture", 0)));
            // The 2D variant takes its path from the Preview2D column, so Desk gives desk2d.png
            // instead of desk.png.
            Assert.Equal(Image("Furniture", "desk2d.png"), reader.GetAllNameAndImage2D("Furniture")[0].Value);
            // Without images, the Value is the 1-based row position and the Tag is still the Id.
            Assert.Equal(new[] { "Desk|1|11", "Chair|2|12", "Sofa|3|13" }, Show(reader.GetAllName("Furniture")));
            // The value is the row's position in the whole table, matching or not.
            Assert.Equal(new[] { "Desk|1|11", "Sofa|3|13" }, Show(reader.GetAllName("Furniture", 1)));
        }

        [Fact]
        public void ReadsOneFamilysRecord()
        {
            Document doc = new Document("2019");
            // Every column of row 11 comes back in table order as a ListItem; with no document,
            // FamilyFile is widened to a path under version 2018, Preview2D to an image path, and
            // the Tag of Category holds typeof(long).
            List<ListItem> desk = reader.GetInfoById("Furniture", 11);
            Assert.Equal(new[] { "Id", "Name", "Image", "Preview2D", "Category", "FamilyFile", "Note" }, desk.Select(i => i.Name));
            Assert.Equal(FamilyPath("2018", "Furniture", "Desk.rfa"), Value(desk, "FamilyFile"));
            Assert.Equal(Image("Furniture", "desk2d.png"), Value(desk, "Preview2D"));
            Assert.Equal(typeof(long), desk.Single(i => i.Name == "Category").Tag);

            // Without a table name the id is looked up in EquipmentCoil, where FP-85 belongs to
            // row 2.
            List<ListItem> coil = reader.GetInfoById(2);
            Assert.Equal("FP-85", Value(coil, "Model"));
            Assert.Equal(FamilyPath("2018", "EquipmentCoil", "FCU-02.rfa"), Value(coil, "FamilyFile"));
            Assert.Equal(Image("EquipmentCoil", "fcu2.png"), Value(coil, "Image"));

            // With a document, FamilyFile uses that document's version, 2019, even though Reset
            // writes family files only under 2018, so the path is built whether or not the file
            // exists.
            List<ListItem> sofa = reader.GetInfoById("Furniture", 13, doc);
            Assert.Equal("Sofa", Value(sofa, "Name"));
            Assert.Equal(FamilyPath("2019", "Furniture", "Sofa.rfa"), Value(sofa, "FamilyFile"));
            Assert.Equal("Chair", reader.GetFamilyNameById(12, "Furniture"));
            Assert.Equal(FamilyPath("2019", "Furniture", "Chair.rfa"), reader.GetFamilyPathById(12, "Furniture", doc));
            // Row 2 of Ware is Rail; with an empty type name the path is still Rail's file under
            // the document's version.
            Assert.Equal(FamilyPath("2019", "Ware", "Rail.rfa"), reader.GetFamilyFullPath(2, "Ware", "", doc, Generic));
        }

        [Fact]
        public void AnUnknownIdGivesNothing()
        {
            Document doc = new Document("2018");
            // Each lookup of the missing id 99 gives its own empty result: an empty list, an empty
            // string, or null for the full path.
            Assert.Empty(reader.GetInfoById("Furniture", 99));
            Assert.Empty(reader.GetInfoById(99));
            // A null document also gives an empty list, though row 11 exists.
            Assert.Empty(reader.GetInfoById("Furniture", 11, null));
            Assert.Equal("", reader.GetFamilyNameById(99, "Furniture"));
            Assert.Equal("", reader.GetFamilyPathById(99, "Furniture", doc));
            Assert.Null(reader.GetFamilyFullPath(99, "Furniture", "", doc, Furniture));
        }

        [Fact]
        public void EditsOneFamilysRecord()
        {
            // The lower-case item name still updates the Name column; Category 0 moves Desk into
            // the filtered result beside Chair, in table order.
            Assert.True(reader.SetInfoById("Furniture", 11, Items("name", "Writing desk", "Category", "0")));
            Assert.Equal(new[] { "Writing desk", "Chair" }, reader.GetAllNameAndImage("Furniture", 0).Select(i => i.Name));

            // Without a table name the edit goes to EquipmentCoil row 2, the same row
            // GetInfoById(2) reads.
            Assert.True(reader.SetInfoById(2, Items("Model", "FP-90", "Cooling", "5")));
            List<ListItem> coil = reader.GetInfoById(2);
            Assert.Equal("FP-90", Value(coil, "Model"));
            Assert.Equal("5", Value(coil, "Cooling"));
        }

        [Fact]
        public void EditingQuotesTextKeepsTheIdAndEmptyValuesAndRefusesAnUnknownRow()
        {
            // The apostrophes survive the update, the Id item does not move row 11 to 50, and the
            // empty Note leaves oak in place.
            Assert.True(reader.SetInfoById("Furniture", 11, Items("Name", "O'Neil's desk", "Id", "50", "Note", "")));
            List<ListItem> desk = reader.GetInfoById("Furniture", 11);
            Assert.Equal("O'Neil's desk", Value(desk, "Name"));
            Assert.Equal("oak", Value(desk, "Note"));
            Assert.Empty(reader.GetInfoById("Furniture", 50));

            Assert.False(reader.SetInfoById("Furniture", 99, Items("Name", "Nobody")));
            // Row 12 exists, yet an edit whose only item is empty gives false, as does one whose
            // only item is Id.
            Assert.False(reader.SetInfoById("Furniture", 12, Items("Note", "")));
            Assert.False(reader.SetInfoById(99, Items("Model", "FP-99")));
            Assert.False(reader.SetInfoById(1, Items("Id", "7")));
            // The refused edits changed no names.
            Assert.Equal(new[] { "O'Neil's desk", "Chair", "Sofa" }, reader.GetAllName("Furniture").Select(i => i.Name));
        }

        [Fact]
        public void ListsTheFanCoilUnits()
        {
            // One EquipmentCoilParameter per EquipmentCoil row; Image and Family are full paths,
            // Family under the document's version 2018, while FamilyFile keeps the bare file name.
            List<EquipmentCoilParameter> coils = reader.GetAllEquipmentCoilInfo(new Document("2018"));
            Assert.Equal(new[] { "FCU-01", "FCU-02" }, coils.Select(c => c.Name));
            EquipmentCoilParameter first = coils[0];
            Assert.Equal(new[] { "1", "Ceiling", "TwoPipe", "Concealed", "FP-68", "3.6", "5.4", "FCU-01.rfa", "quiet", "1" },
                new[] { first.Id, first.Form, first.System, first.Kind, first.Model, first.Cooling, first.Heat, first.FamilyFile, first.Note, first.FamilyId });
            Assert.Equal(Image("EquipmentCoil", "fcu1.png"), first.Image);
            Assert.Equal(FamilyPath("2018", "EquipmentCoil", "FCU-01.rfa"), first.Family);
        }

        [Fact]
        public void ReadsWaresFurnitureAndANamedTable()
        {
            // First column of each row as text.
            Func<DataTable, string[]> names = t => t.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
            Assert.Equal(new[] { "1", "2", "3", "4" }, names(reader.GetWares()));
            Assert.Equal("Bin", reader.GetWares().Rows[3]["Name"]);
            Assert.Equal(new[] { "11", "12", "13" }, names(reader.GetFurniture()));
            // Column 0 of FireExtinguisher is Style, so the rows show their style names, one of
            // them twice.
            Assert.Equal(new[] { "MF/ABC3", "MF/ABC3", "MF/ABC5" }, names(reader.GetDataTableByTableName("FireExtinguisher")));
        }

        [Fact]
        public void ListsTheFireExtinguishersOfAStyle()
        {
            // Only rows whose Style equals the given text are returned, each mapped to Style,
            // TypeA, TypeB, Length and Width.
            Assert.Equal(new[] { "MF/ABC3 2A 55B 500 180", "MF/ABC3 1A 21B 450 160" },
                reader.GetFireExtinguisherData("FireExtinguisher", "MF/ABC3").Select(f => string.Join(" ", f.Style, f.TypeA, f.TypeB, f.Length, f.Width)));
            // The match is case-sensitive: lower-case mf/abc3 finds nothing.
            Assert.Empty(reader.GetFireExtinguisherData("FireExtinguisher", "mf/abc3"));
        }

        [Fact]
        public void FindsOrLoadsAFamilyType()
        {
            Document doc = new Document("2018");
            // No transaction is open here, yet each call loads its family file and returns a type:
            // the first one, such as Desk small, unless a type name is passed, as with Sofa large.
            Assert.Equal("Desk/Desk small", Show(reader.GetFamilySymbolById(11, "Furniture", doc, Furniture)));
            // Without a table name the id is read from EquipmentCoil, so row 1 loads FCU-01.rfa.
            Assert.Equal("FCU-01/FP-68", Show(reader.GetFamilySymbolById(1, doc, BuiltInCategory.OST_MechanicalEquipment)));
            Assert.Equal("Sofa/Sofa large", Show(reader.GetFamilySymbolById(13, "Furniture", "Sofa large", doc, Furniture)));
            Assert.Equal("Chair/Chair small", Show(reader.GetFamilySymbolById(12, "Furniture", "", doc)));

            Transaction t = new Transaction(doc, "place");
            t.Start();
            // These calls work inside the transaction started above; a passed type name picks the
            // type, and otherwise the first is used.
            Assert.Equal("Hook/Hook 1", Show(reader.GetFamilySymbolByNameSubTran("Hook", "Ware", doc, Generic)));
            Assert.Equal("Rail/Rail 1", Show(reader.GetFamilySymbolByFamilyId(2, "Ware", doc, null, Generic)));
            Assert.Equal("Shelf/Shelf 1", Show(reader.GetFamilySymbolByIdSubTran(3, "Ware", doc, Generic)));
            Assert.Equal("Bin/Bin 2", Show(reader.GetFamilySymbolByIdSubTran(4, "Ware", "Bin 2", doc, Generic)));
            t.Commit();
            // Eight families: Desk, FCU-01, Sofa and Chair loaded before the transaction, and
            // Hook, Rail, Shelf and Bin inside it.
            Assert.Equal(8, TestData.Count<Family>(doc));
        }

        [Fact]
        public void AFamilyInTheModelIsReturnedWithoutLoading()
        {
            Document doc = new Document("2018");
            FamilySymbol small = reader.GetFamilySymbolById(11, "Furniture", doc, Furniture);
            // The second lookup finds Desk already in the model and returns the same FamilySymbol
            // instance.
            Assert.Same(small, reader.GetFamilySymbolById(11, "Furniture", doc, Furniture));
            // No type of that name: the last type of the family in the model.
            Assert.Equal("Desk/Desk large", Show(reader.GetFamilySymbolById(11, "Furniture", "Desk medium", doc, Furniture)));
            // Every category is searched, so a lookup in the wrong one still finds it.
            Assert.Same(small, reader.GetFamilySymbolById(11, "Furniture", "Desk small", doc));
            // With the generic-model filter the Desk family in the model is not matched, and null
            // is returned without a second load, leaving one family.
            Assert.Null(reader.GetFamilySymbolById(11, "Furniture", "", doc, Generic));
            Assert.Equal(1, TestData.Count<Family>(doc));
        }

        [Fact]
        public void ASubTransactionWithoutAnOpenTransactionGivesNullAndChangesNothing()
        {
            Document doc = new Document("2018");
            // Each of these calls needs a transaction the caller has started; without one they
            // return null and add no element.
            Assert.Null(reader.GetFamilySymbolByNameSubTran("Hook", "Ware", doc, Generic));
            Assert.Null(reader.GetFamilySymbolByFamilyId(2, "Ware", doc, null, Generic));
            Assert.Null(reader.GetFamilySymbolByIdSubTran(3, "Ware", doc, Generic));
            Assert.Null(reader.GetFamilySymbolByIdSubTran(4, "Ware", "Bin 2", doc, Generic));
            Assert.Equal(0, TestData.Count<Element>(doc));
        }

        [Fact]
        public void ReadsWaterTanksAndTheirFittings()
        {
            // FamilyFile stays a bare file name, while Image becomes a full path under the
            // WaterTank image folder.
            Assert.Equal(new[] { "1 Steel tank SteelTank.rfa " + Image("WaterTank", "steel.png"), "2 SMC tank SmcTank.rfa " + Image("WaterTank", "smc.png") },
                reader.GetAllWaterTankFitting("WaterTank").Select(f => string.Join(" ", f.Id, f.Name, f.FamilyFile, f.Image)));
            Assert.Equal(new[] { "Steel tank", "SMC tank" }, reader.GetAllWaterTank("WaterTank").Select(f => f.Name));

            Func<ListItemWaterTankPara, string> full = p => string.Join(" ", p.Id, p.Type, p.IPWidth, p.IPLength, p.IPHeight, p.Volume,
                p.Thickness, p.Weight, p.MAWidth, p.MALength, p.MAHeight, p.SeriesType, p.Status, p.StatusBit);
            // Both rows with Id 1 come back; this reader leaves SeriesType, Status and StatusBit
            // empty, hence the three trailing spaces.
            Assert.Equal(new[] { "1 A 1000 2000 1500 3 4 120 1100 2100 1600   ", "1 B 2000 2000 1500 6 4 200 2100 2100 1600   " },
                reader.GetWaterTankParaById("1", "WaterTankPara").Select(full));
            // Id 2 has a single row, Type C; the check reads its Id, IPLength, IPHeight and
            // Volume.
            ListItemWaterTankPara small = reader.GetWaterTankParasById("2", "WaterTankPara").Single();
            Assert.Equal("2 1000 1000 1", string.Join(" ", small.Id, small.IPLength, small.IPHeight, small.Volume));
            Assert.Equal(new[] { "A", "B", "C" }, reader.GetWaterTankParaOfAll("WaterTankPara").Select(p => p.Type));
            // Filtering by series S1 keeps rows A and C and fills every field, including
            // SeriesType, Status and StatusBit.
            Assert.Equal(new[] { "1 A 1000 2000 1500 3 4 120 1100 2100 1600 S1 ok 1", "2 C 1000 1000 1000 1 3 60 1100 1100 1100 S1 old 0" },
                reader.GetWaterTankParaFromSeriesType("WaterTankPara", "S1").Select(full));
        }

        [Fact]
        public void BuildsTheSystemDiagramSymbolTree()
        {
            // Roots are the rows with ParentId 0 and are kept although their FamilyFile is NULL;
            // each node shows Name as Text, Id as Tag and ParentId as Name.
            TreeView tree = reader.GetAllFamilyTreeList("SystemSymbol");
            Func<TreeNode, string> show = n => n.Text + "|" + n.Tag + "|" + n.Name;
            Assert.Equal(new[] { "Valves|1|0", "Fans|2|0" }, tree.Nodes.Cast<TreeNode>().Select(show));
            Assert.Equal(new[] { "Gate valve|3|1", "Check valve|4|1" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(show));
            // A child with no family file is left out, and no deeper level is built.
            Assert.Equal(new[] { "Axial fan|5|2" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(show));
            Assert.Empty(tree.Nodes[0].Nodes[0].Nodes);

            // The list form gives the same children of parent 1, with Id as Value and ParentId as
            // Tag.
            Assert.Equal(new[] { "Gate valve|3|1", "Check valve|4|1" }, Show(reader.GetFamilyInfoByParentId("SystemSymbol", 1)));
        }

        [Fact]
        public void ReadsTheVrfUnitCatalogue()
        {
            // Columns are mapped in table order to typed fields: SortNum, the body and panel sizes
            // and Voltage as int, capacities, powers, pipe sizes, weight and price as double, and
            // Noise, Note and the file names as strings.
            DLJ_IndoorUnit indoor = reader.GetIndoorUnit()[0];
            Assert.Equal(new object[] { 1, "Acme", "Cassette", "Four-way", "K-28", 2.8, 3.2, 1.5, 0.05, 0.06, 600.0, 30.0 },
                new object[] { indoor.SortNum, indoor.Factory, indoor.Classify, indoor.Type, indoor.Model, indoor.ColdCapability,
                    indoor.HeatCapability, indoor.ElectHeat, indoor.ColdPower, indoor.HeatPower, indoor.MaxAirVolume, indoor.MaxPress });
            Assert.Equal(new object[] { 840, 840, 246, 950, 950, 35, 9.52, 6.35, 25.0, 220, 24.5, 3800.0, "35dB", "n", "k28.png", "k28.jpg", "K-28.rfa" },
                new object[] { indoor.Length, indoor.Width, indoor.Height, indoor.PanelLength, indoor.PanelWidth, indoor.PanelHeight,
                    indoor.GasPipeDia, indoor.LiquidPipeDia, indoor.CondenPipeDia, indoor.Voltage, indoor.Weight, indoor.Price,
                    indoor.Noise, indoor.Note, indoor.PreviewSymbol, indoor.PreviewReal, indoor.FamilyFile });

            // Outdoor units come in row order; MaxConnCount, the dimensions and Voltage are ints,
            // and capacities, pipe sizes, refrigerant charge, weight and price are doubles.
            List<DLJ_OutDoorUnit> outdoor = reader.GetOutdoorUnit();
            Assert.Equal(new[] { "O-120", "O-450" }, outdoor.Select(u => u.Model));
            DLJ_OutDoorUnit mini = outdoor[0];
            Assert.Equal(new object[] { 1, "Acme", "VRF", "Mini", 12.0, 14.0, 3.5, 3.4, 6, 940, 340, 1210, 15.88, 9.52, "R410A", 3.9, 380, 96.0, 21000.0, "55dB", "o120.png", "O-120.rfa" },
                new object[] { mini.SortNum, mini.Factory, mini.Classify, mini.Type, mini.ColdCapability, mini.HeatCapability, mini.ColdPower,
                    mini.HeatPower, mini.MaxConnCount, mini.Length, mini.Width, mini.Height, mini.GasPipeDia, mini.LiquidPipeDia,
                    mini.RefrigerantType, mini.RefrigerantKG, mini.Voltage, mini.Weight, mini.Price, mini.Noise, mini.PreviewSymbol, mini.FamilyFile });
        }

        [Fact]
        public void AnEmptyElectricHeatPressureOrPriceReadsAsMinusOne()
        {
            // Row 2 holds empty ElectHeat and Price and '-' for MaxPress; each reads as -1, as
            // does the outdoor '-' price.
            DLJ_IndoorUnit duct = reader.GetIndoorUnit()[1];
            Assert.Equal(new[] { -1.0, -1.0, -1.0 }, new[] { duct.ElectHeat, duct.MaxPress, duct.Price });
            Assert.Equal(-1.0, reader.GetOutdoorUnit()[1].Price);
        }
    }
}
