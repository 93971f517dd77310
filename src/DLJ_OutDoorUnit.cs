/*
 * A plain data record with no logic of its own: public auto-properties hold text, whole-number and
 * floating-point values, and the class derives from BaseEntity in the imported namespace. Nothing
 * here checks, converts or relates the values, so any rule about them lives in code that fills or
 * reads an instance.
 */
using HYCodeBase.SqlUtility.ORMSuit;
using System;

namespace WelviVio.DataModel
{
    /// <summary>
    /// Every property is virtual, so a derived type can override its get and set accessors without
    /// changing this class.
    /// </summary>
    public class DLJ_OutDoorUnit : BaseEntity
    {
        /// <summary>
        /// Unset numeric properties start at zero and unset strings at null, so a fresh instance
        /// reads SortNum 0 and Factory null.
        /// </summary>
        public virtual int SortNum
        {
            get;
            set;
        }

        public virtual string Factory
        {
            get;
            set;
        }

        public virtual string Classify
        {
            get;
            set;
        }

        public virtual string Type
        {
            get;
            set;
        }

        public virtual string Model
        {
            get;
            set;
        }

        public virtual double ColdCapability
        {
            get;
            set;
        }

        public virtual double HeatCapability
        {
            get;
            set;
        }

        public virtual double ColdPower
        {
            get;
            set;
        }

        public virtual double HeatPower
        {
            get;
            set;
        }

        /// <summary>
        /// Any int is accepted as is, including zero or a negative number.
        /// </summary>
        public virtual int MaxConnCount
        {
            get;
            set;
        }

        public virtual int Length
        {
            get;
            set;
        }

        public virtual int Width
        {
            get;
            set;
        }

        public virtual int Height
        {
            get;
            set;
        }

        public virtual double GasPipeDia
        {
            get;
            set;
        }

        public virtual double LiquidPipeDia
        {
            get;
            set;
        }

        public virtual string RefrigerantType
        {
            get;
            set;
        }

        public virtual double RefrigerantKG
        {
            get;
            set;
        }

        public virtual int Voltage
        {
            get;
            set;
        }

        public virtual double Weight
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a binary double, so a value such as 0.1 is held only approximately.
        /// </summary>
        public virtual double Price
        {
            get;
            set;
        }

        public virtual string Noise
        {
            get;
            set;
        }

        public virtual string Note
        {
            get;
            set;
        }

        public virtual string PreviewSymbol
        {
            get;
            set;
        }

        public virtual string PreviewReal
        {
            get;
            set;
        }

        public virtual string FamilyFile
        {
            get;
            set;
        }

        /// <summary>
        /// No code in this class reads or writes this property or the next one.
        /// </summary>
        public virtual string BackUpPara1
        {
            get;
            set;
        }

        public virtual string BackUpPara2
        {
            get;
            set;
        }

        /// <summary>
        /// Runs only the base constructor, so every property keeps its default value until it is
        /// assigned.
        /// </summary>
        public DLJ_OutDoorUnit() : base()
        {
        }
    }
}
