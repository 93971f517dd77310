/*
 * Mutable record of five string fields, all filled by the constructor. Length and width stay
 * strings, so any arithmetic needs parsing by the caller.
 */
using System;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 灭火器类型
    /// </summary>
    public class FireExtinguisherClass
    {
        public FireExtinguisherClass(string style, string typeA, string typeB, string length, string width)
        {
            Style = style;
            TypeA = typeA;
            TypeB = typeB;
            Length = length;
            Width = width;
        }

        public string Style { get; set; }
        public string TypeA { get; set; }
        public string TypeB { get; set; }
        public string Length { get; set; }
        public string Width { get; set; }
    }
}
