using System;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 族数据模型
    /// </summary>
    public class DLJ_IndoorUnit
    {
        /// <summary>
        /// 排序编号
        /// </summary>
        public virtual int SortNum { get; set; }
        /// <summary>
        /// 制造商
        /// </summary>
        public virtual string Factory { get; set; }
        /// <summary>
        /// 族分类
        /// </summary>
        public virtual string Classify { get; set; }
        /// <summary>
        /// 族类型
        /// </summary>
        public virtual string Type { get; set; }
        /// <summary>
        /// 族型号
        /// </summary>
        public virtual string Model { get; set; }
        /// <summary>
        /// 冷量(KW)
        /// </summary>
        public virtual double ColdCapability { get; set; }
        /// <summary>
        /// 热量(KW)
        /// </summary>
        public virtual double HeatCapability { get; set; }
        /// <summary>
        /// 机组尺寸-长(mm)
        /// </summary>
        public virtual int PanelLength { get; set; }
        /// <summary>
        /// 机组尺寸-宽(mm)
        /// </summary>
        public virtual int PanelWidth { get; set; }
        /// <summary>
        /// 机组尺寸-高(mm)
        /// </summary>
        public virtual int PanelHeight { get; set; }
        /// <summary>
        /// 电加热(KW)
        /// </summary>
        public virtual double ElectHeat { get; set; }
        /// <summary>
        /// 制冷功率(KW)
        /// </summary>
        public virtual double ColdPower { get; set; }
        /// <summary>
        /// 制热功率(KW)
        /// </summary>
        public virtual double HeatPower { get; set; }
        /// <summary>
        /// 最大风量
        /// </summary>
        public virtual double MaxAirVolume { get; set; }
        /// <summary>
        /// 最大压力
        /// </summary>
        public virtual double MaxPress { get; set; }
        /// <summary>
        /// 台长(mm)含托架
        /// </summary>
        public virtual int Length { get; set; }
        /// <summary>
        /// 台宽(mm)含托架
        /// </summary>
        public virtual int Width { get; set; }
        /// <summary>
        /// 台高(mm)不含出风和出水
        /// </summary>
        public virtual int Height { get; set; }
        /// <summary>
        /// 气管管径
        /// </summary>
        public virtual double GasPipeDia { get; set; }
        /// <summary>
        /// 液管管径
        /// </summary>
        public virtual double LiquidPipeDia { get; set; }
        /// <summary>
        /// 冷凝水管管径
        /// </summary>
        public virtual double CondenPipeDia { get; set; }
        /// <summary>
        /// 电压
        /// </summary>
        public virtual int Voltage { get; set; }
        /// <summary>
        /// 台机重量(kg)
        /// </summary>
        public virtual double Weight { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public virtual double Price { get; set; }
        /// <summary>
        /// 噪音
        /// </summary>
        public virtual string Noise { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public virtual string Note { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public virtual string PreviewSymbol { get; set; }
        /// <summary>
        /// 效果图
        /// </summary>
        public virtual string PreviewReal { get; set; }
        /// <summary>
        /// 族文件路径
        /// </summary>
        public virtual string FamilyFile { get; set; }
        /// <summary>
        /// 预留参数1
        /// </summary>
        public virtual string BackUpPara1 { get; set; }
        /// <summary>
        /// 预留参数2
        /// </summary>
        public virtual string BackUpPara2 { get; set; }
    }
}
