/*
 * Checks reading pump tables from DataMEP.db and Pump.db, and loading a pump family into a
 * Document, either inside a transaction the caller has started (InSub) or in one the method opens
 * and ends itself (InTran). The family file is looked for in the Pump folder given by
 * TestData.ModelFamilies. When the model already holds a family named like the part of the file
 * name before the dash, that family is reused and nothing is loaded. Each test begins from
 * TestData.Reset.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Xunit;

namespace WelviVio.DataModel.Tests
{
    public class MEPDataReaderTests
    {
        const BuiltInCategory Equipment = BuiltInCategory.OST_MechanicalEquipment;

        public MEPDataReaderTests()
        {
            TestData.Reset();
        }

        /// <summary>
        /// Cell values as strings; a DBNull cell gives an empty string.
        /// </summary>
        static string[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        [Fact]
        public void ReadsMepAndPumpTables()
        {
            Assert.Equal(new[] { "ISG50", "ISG65" }, Column(new HYMEPDatasourceReader().GetPumpDataTable("PumpSeries"), "Model"));

            HYPumpDataReader pumps = new HYPumpDataReader();
            DataTable factories = pumps.GetFactoryTable();
            Assert.Equal(new[] { "Acme", "Borg" }, Column(factories, "Factory"));
            // Main maps each factory to the name of its own table, so Acme's models are read from
            // Pump_Acme.
            DataTable acme = pumps.GetPumpDataTable(factories.Rows[0]["TableName"].ToString());
            Assert.Equal(new[] { "IS65-50", "IS80-65" }, Column(acme, "Model"));
            Assert.Equal(new[] { "20", "32" }, Column(acme, "Head"));
        }

        [Fact]
        public void LoadsAPumpFamilyInTheCallersTransactionOrItsOwn()
        {
            HYPumpDataReader pumps = new HYPumpDataReader();
            Document doc = new Document("2018");
            Transaction t = new Transaction(doc, "pump");
            t.Start();
            // InSub relies on the transaction started just above; the first type in Pump-IS65.rfa,
            // IS65-50, is returned.
            FamilySymbol inSub = pumps.GetFamilySymbolByFamilyNameInSub("Pump-IS65.rfa", "Pump", doc, Equipment);
            t.Commit();
            Assert.Equal("Pump-IS65/IS65-50", Show(inSub));

            Document doc2 = new Document("2018");
            // No transaction is open on doc2; InTran opens and ends its own, which the next Start
            // returning Started confirms.
            FamilySymbol inTran = pumps.GetFamilySymbolByFamilyNameInTran("Pump-IS65.rfa", "Pump", doc2, Equipment);
            Assert.Equal("Pump-IS65/IS65-50", Show(inTran));
            Assert.Equal(TransactionStatus.Started, new Transaction(doc2, "next").Start());
        }

        [Fact]
        public void APumpFamilyNamedBeforeTheDashIsReusedAndANameWithoutADashIsLoaded()
        {
            Document doc = new Document("2018");
            string pump = Path.Combine(TestData.ModelFamilies("Pump"), "Pump.rfa");
            File.WriteAllLines(pump, new[] { "OST_MechanicalEquipment", "P1", "P2" });
            File.WriteAllLines(Path.Combine(TestData.ModelFamilies("Pump"), "Booster.rfa"), new[] { "OST_MechanicalEquipment", "B1" });
            Transaction t = new Transaction(doc, "pump");
            t.Start();
            Family family;
            // The model now holds a family named Pump with the types P1 and P2.
            doc.LoadFamily(pump, out family);
            t.Commit();

            HYPumpDataReader pumps = new HYPumpDataReader();
            // Pump-IS65 up to the dash matches the Pump family already in the model, whose first
            // type P1 is returned instead of loading the file; Booster has no dash and is loaded
            // from Booster.rfa, giving two families in all.
            Assert.Equal("Pump/P1", Show(pumps.GetFamilySymbolByFamilyNameInTran("Pump-IS65.rfa", "Pump", doc, Equipment)));
            Assert.Equal("Booster/B1", Show(pumps.GetFamilySymbolByFamilyNameInTran("Booster.rfa", "Pump", doc, Equipment)));
            Assert.Equal(2, TestData.Count<Family>(doc));
        }

        [Fact]
        public void TheWrongTransactionStateGivesNullAndLeavesTheModelUnchanged()
        {
            HYPumpDataReader pumps = new HYPumpDataReader();
            Document doc = new Document("2018");
            // InSub with no open transaction gives null.
            Assert.Null(pumps.GetFamilySymbolByFamilyNameInSub("Pump-IS65.rfa", "Pump", doc, Equipment));

            Transaction t = new Transaction(doc, "open");
            t.Start();
            // InTran while a transaction is already open also gives null and leaves that
            // transaction started.
            Assert.Null(pumps.GetFamilySymbolByFamilyNameInTran("Pump-IS65.rfa", "Pump", doc, Equipment));
            Assert.Equal(TransactionStatus.Started, t.GetStatus());
            t.Commit();
            // Neither refused call added any element to the model.
            Assert.Equal(0, TestData.Count<Element>(doc));
        }

        static string Show(FamilySymbol symbol)
        {
            return symbol.Family.Name + "/" + symbol.Name;
        }
    }
}
