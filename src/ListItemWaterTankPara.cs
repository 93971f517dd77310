/*
 * Mutable record of a water tank's sizes and status, all held as strings. Its three constructors
 * chain: the longest sets the three status fields and calls the eleven-argument one, which calls
 * the four-argument one. With the shortest form, every property except Id, IPLength, IPHeight and
 * Volume stays null.
 */
using System;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 水箱参数
    /// </summary>
    public class ListItemWaterTankPara
    {
        public ListItemWaterTankPara(string id, string ipLength, string ipHeight, string volume)
        {
            Id = id;
            IPLength = ipLength;
            IPHeight = ipHeight;
            Volume = volume;
        }

        /// <summary>
        /// Id, ipLength, ipHeight and volume go through this(...) to the short constructor, so
        /// those four properties are set before the remaining seven are set here.
        /// </summary>
        public ListItemWaterTankPara(string id, string type, string ipWidth, string ipLength, string ipHeight,
            string volume, string thickness, string weight, string maWidth, string maLength, string maHeight)
            : this(id, ipLength, ipHeight, volume)
        {
            Type = type;
            IPWidth = ipWidth;
            Thickness = thickness;
            Weight = weight;
            MAWidth = maWidth;
            MALength = maLength;
            MAHeight = maHeight;
        }

        /// <summary>
        /// The eleven shared arguments come first, in the same order as the constructor above;
        /// seriesType, status and statusBit are the last three.
        /// </summary>
        public ListItemWaterTankPara(string id, string type, string ipWidth, string ipLength, string ipHeight,
            string volume, string thickness, string weight, string maWidth, string maLength, string maHeight,
            string seriesType, string status, string statusBit)
            : this(id, type, ipWidth, ipLength, ipHeight, volume, thickness, weight, maWidth, maLength, maHeight)
        {
            SeriesType = seriesType;
            Status = status;
            StatusBit = statusBit;
        }

        public string Id { get; set; }
        public string Type { get; set; }
        public string IPWidth { get; set; }
        public string IPLength { get; set; }
        public string IPHeight { get; set; }
        public string Volume { get; set; }
        public string Thickness { get; set; }
        public string Weight { get; set; }
        public string MAWidth { get; set; }
        public string MALength { get; set; }
        public string MAHeight { get; set; }
        public string SeriesType { get; set; }
        public string Status { get; set; }
        public string StatusBit { get; set; }
    }
}
