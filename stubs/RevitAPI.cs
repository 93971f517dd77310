// Stand-in for Autodesk Revit's API (the host CAD program, which is not rebuilt here and which no
// package registry serves). It is a plain in-memory model holding only what the project's code
// calls, under Revit's names. A family file is a text file: its first line names a
// BuiltInCategory, and each further non-empty line is the name of one of its types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        internal Application(string versionNumber)
        {
            VersionNumber = versionNumber;
        }

        public string VersionNumber { get; private set; }
    }
}

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// This stub's class is empty, unlike Revit's UIApplication, which gives access to the running
    /// application and its active document.
    /// </summary>
    public class UIApplication
    {
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class ArgumentException : System.ArgumentException
    {
        public ArgumentException(string message) : base(message)
        {
        }
    }

    public class InvalidOperationException : System.InvalidOperationException
    {
        public InvalidOperationException(string message) : base(message)
        {
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly Autodesk.Revit.DB.Document doc;

        internal Document(Autodesk.Revit.DB.Document doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// This stub ignores location and structuralType and only records the instance, unlike
        /// Revit, which places the instance at the given point.
        /// </summary>
        public Autodesk.Revit.DB.FamilyInstance NewFamilyInstance(Autodesk.Revit.DB.XYZ location,
            Autodesk.Revit.DB.FamilySymbol symbol, StructuralType structuralType)
        {
            doc.CheckModifiable();
            if (!symbol.IsActive)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The symbol is not active.");
            }
            return doc.Add(new Autodesk.Revit.DB.FamilyInstance(symbol));
        }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType
    {
        NonStructural
    }
}

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        OST_MechanicalEquipment,
        OST_PipeAccessory,
        OST_Furniture,
        OST_GenericModel
    }

    public enum TransactionStatus
    {
        Uninitialized,
        Started,
        RolledBack,
        Committed
    }

    public class XYZ
    {
        /// <summary>
        /// This stub discards the coordinates, unlike Revit, where XYZ keeps them and exposes X, Y
        /// and Z.
        /// </summary>
        public XYZ(double x, double y, double z)
        {
        }
    }

    public class ElementId
    {
        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public int IntegerValue { get; private set; }

        public override bool Equals(object obj)
        {
            return obj is ElementId && ((ElementId)obj).IntegerValue == IntegerValue;
        }

        public override int GetHashCode()
        {
            return IntegerValue;
        }
    }

    public class Element
    {
        public ElementId Id { get; internal set; }
        public string Name { get; internal set; }
        public Document Document { get; internal set; }
        internal BuiltInCategory? Category { get; set; }
    }

    public class Family : Element
    {
        internal readonly List<FamilySymbol> Symbols = new List<FamilySymbol>();

        public ISet<ElementId> GetFamilySymbolIds()
        {
            return new HashSet<ElementId>(Symbols.Select(s => s.Id));
        }
    }

    public class FamilySymbol : Element
    {
        public Family Family { get; internal set; }
        public bool IsActive { get; private set; }

        public void Activate()
        {
            Document.CheckModifiable();
            IsActive = true;
        }
    }

    public class FamilyInstance : Element
    {
        internal FamilyInstance(FamilySymbol symbol)
        {
            Name = symbol.Name;
            Category = symbol.Category;
        }
    }

    /// <summary>
    /// An open model of one Revit version; creating one stands for opening a project.
    /// </summary>
    public class Document
    {
        private readonly List<Element> elements = new List<Element>();
        private int lastId;

        /// <summary>
        /// This public constructor exists only in the stub; in Revit a Document cannot be
        /// constructed directly and is obtained by opening or creating a project.
        /// </summary>
        public Document(string versionNumber)
        {
            Application = new Autodesk.Revit.ApplicationServices.Application(versionNumber);
            Create = new Autodesk.Revit.Creation.Document(this);
        }

        public Autodesk.Revit.ApplicationServices.Application Application { get; private set; }
        public Autodesk.Revit.Creation.Document Create { get; private set; }
        internal Transaction OpenTransaction { get; set; }
        internal List<Element> Elements { get { return elements; } }

        public Element GetElement(ElementId id)
        {
            return elements.FirstOrDefault(e => e.Id.Equals(id));
        }

        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            if (string.IsNullOrEmpty(filename))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The file name is empty.");
            }
            CheckModifiable();
            string name = Path.GetFileNameWithoutExtension(filename);
            if (!File.Exists(filename) || elements.Any(e => e is Family && e.Name == name))
            {
                return false;
            }
            string[] lines = File.ReadAllLines(filename).Where(l => l.Trim() != "").ToArray();
            BuiltInCategory category = (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), lines[0].Trim());
            family = Add(new Family { Name = name, Category = category });
            foreach (string typeName in lines.Skip(1))
            {
                family.Symbols.Add(Add(new FamilySymbol { Name = typeName.Trim(), Category = category, Family = family }));
            }
            return true;
        }

        internal void CheckModifiable()
        {
            if (OpenTransaction == null)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException(
                    "Attempt to modify the model outside of transaction.");
            }
        }

        internal T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(++lastId);
            element.Document = this;
            elements.Add(element);
            return element;
        }
    }

    public class FilteredElementCollector
    {
        private IEnumerable<Element> elements;

        public FilteredElementCollector(Document document)
        {
            elements = document.Elements.ToList();
        }

        public FilteredElementCollector OfClass(Type type)
        {
            elements = elements.Where(e => type.IsInstanceOfType(e));
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            elements = elements.Where(e => e.Category == category);
            return this;
        }

        public IList<Element> ToElements()
        {
            return elements.ToList();
        }
    }

    /// <summary>
    /// What a transaction and a sub-transaction share: RollBack removes the elements added since
    /// Start; Commit and RollBack throw unless the transaction is started.
    /// </summary>
    public abstract class TransactionBase
    {
        private readonly Document document;
        private int mark;
        private TransactionStatus status = TransactionStatus.Uninitialized;

        protected TransactionBase(Document document)
        {
            this.document = document;
        }

        protected Document Document { get { return document; } }

        public virtual TransactionStatus Start()
        {
            mark = document.Elements.Count;
            return status = TransactionStatus.Started;
        }

        public virtual TransactionStatus Commit()
        {
            CheckStarted();
            return status = TransactionStatus.Committed;
        }

        public virtual TransactionStatus RollBack()
        {
            CheckStarted();
            document.Elements.RemoveRange(mark, document.Elements.Count - mark);
            return status = TransactionStatus.RolledBack;
        }

        public TransactionStatus GetStatus()
        {
            return status;
        }

        private void CheckStarted()
        {
            if (status != TransactionStatus.Started)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            }
        }
    }

    public class Transaction : TransactionBase
    {
        /// <summary>
        /// This stub discards the name, unlike Revit, where a transaction keeps its name and
        /// GetName returns it.
        /// </summary>
        public Transaction(Document document, string name) : base(document)
        {
        }

        public override TransactionStatus Start()
        {
            if (Document.OpenTransaction != null)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("Another transaction is open.");
            }
            Document.OpenTransaction = this;
            return base.Start();
        }

        public override TransactionStatus Commit()
        {
            TransactionStatus status = base.Commit();
            Document.OpenTransaction = null;
            return status;
        }

        public override TransactionStatus RollBack()
        {
            TransactionStatus status = base.RollBack();
            Document.OpenTransaction = null;
            return status;
        }
    }

    public class SubTransaction : TransactionBase
    {
        public SubTransaction(Document document) : base(document)
        {
        }

        public override TransactionStatus Start()
        {
            Document.CheckModifiable();
            return base.Start();
        }
    }
}
