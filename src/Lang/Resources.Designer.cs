namespace CalibrateInstrument.Lang {
    using System;
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CalibrateInstrument.Lang.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   重写当前线程的 CurrentUICulture 属性，对
        ///   使用此强类型资源类的所有资源查找执行重写。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 关于 的本地化字符串。
        /// </summary>
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关于 &apos;校表仪器&apos; 的本地化字符串。
        /// </summary>
        public static string AboutTitle {
            get {
                return ResourceManager.GetString("AboutTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 校表数据写入成功 的本地化字符串。
        /// </summary>
        public static string CalDataWriteSuccess {
            get {
                return ResourceManager.GetString("CalDataWriteSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 校正系数无效 的本地化字符串。
        /// </summary>
        public static string CalFactorInvalid {
            get {
                return ResourceManager.GetString("CalFactorInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 校验通道 的本地化字符串。
        /// </summary>
        public static string CalibChannel {
            get {
                return ResourceManager.GetString("CalibChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 校准模式 的本地化字符串。
        /// </summary>
        public static string CalMode {
            get {
                return ResourceManager.GetString("CalMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检查模式 的本地化字符串。
        /// </summary>
        public static string CheckMode {
            get {
                return ResourceManager.GetString("CheckMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检查模式颜色 的本地化字符串。
        /// </summary>
        public static string CheckModeColors {
            get {
                return ResourceManager.GetString("CheckModeColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检查所选 的本地化字符串。
        /// </summary>
        public static string CheckSelected {
            get {
                return ResourceManager.GetString("CheckSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 颜色 的本地化字符串。
        /// </summary>
        public static string Colors {
            get {
                return ResourceManager.GetString("Colors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 复合模式颜色 的本地化字符串。
        /// </summary>
        public static string ComposeModeColors {
            get {
                return ResourceManager.GetString("ComposeModeColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 复合校正 的本地化字符串。
        /// </summary>
        public static string CompositeCal {
            get {
                return ResourceManager.GetString("CompositeCal", resourceCulture);
            }
        }
        
        public static string CopyrightNotice {
            get {
                return ResourceManager.GetString("CopyrightNotice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义颜色 的本地化字符串。
        /// </summary>
        public static string CustomColors {
            get {
                return ResourceManager.GetString("CustomColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关注作者获取更多支持 的本地化字符串。
        /// </summary>
        public static string CustomerServiceQrTip {
            get {
                return ResourceManager.GetString("CustomerServiceQrTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 默认 的本地化字符串。
        /// </summary>
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 探测器系数 的本地化字符串。
        /// </summary>
        public static string DetectorCoefficient {
            get {
                return ResourceManager.GetString("DetectorCoefficient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误 的本地化字符串。
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Excel 工作簿 的本地化字符串。
        /// </summary>
        public static string ExcelWorkbook {
            get {
                return ResourceManager.GetString("ExcelWorkbook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出数据 的本地化字符串。
        /// </summary>
        public static string ExportData {
            get {
                return ResourceManager.GetString("ExportData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 帮助 的本地化字符串。
        /// </summary>
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入颜色 的本地化字符串。
        /// </summary>
        public static string ImportColors {
            get {
                return ResourceManager.GetString("ImportColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入颜色过程中发生错误 的本地化字符串。
        /// </summary>
        public static string ImportCustomColors {
            get {
                return ResourceManager.GetString("ImportCustomColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出数据 的本地化字符串。
        /// </summary>
        public static string ImportData {
            get {
                return ResourceManager.GetString("ImportData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入的数据格式不正确，请检查文件内容 的本地化字符串。
        /// </summary>
        public static string ImportDataFormatError {
            get {
                return ResourceManager.GetString("ImportDataFormatError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 序号 的本地化字符串。
        /// </summary>
        public static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 语言 的本地化字符串。
        /// </summary>
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 测量已取消 的本地化字符串。
        /// </summary>
        public static string MeasurementCanceled {
            get {
                return ResourceManager.GetString("MeasurementCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标准色度计正在测量中(变换检查模式、选中行、自定义颜色列表、亮色度计串口，以及切换回检查模式)… 的本地化字符串。
        /// </summary>
        public static string MeasurementOfStdColorimeter {
            get {
                return ResourceManager.GetString("MeasurementOfStdColorimeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 送检色度计正在测量中(变换检查模式、选中行、自定义颜色列表、亮色度计串口，以及切换回检查模式)… 的本地化字符串。
        /// </summary>
        public static string MeasurementOfTstColorimeter {
            get {
                return ResourceManager.GetString("MeasurementOfTstColorimeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标准色度计测量所选 的本地化字符串。
        /// </summary>
        public static string MeasureSelectedWithStdColorimeter {
            get {
                return ResourceManager.GetString("MeasureSelectedWithStdColorimeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 送检色度计测量所选 的本地化字符串。
        /// </summary>
        public static string MeasureSelectedWithTstColorimeter {
            get {
                return ResourceManager.GetString("MeasureSelectedWithTstColorimeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 多点校正 的本地化字符串。
        /// </summary>
        public static string MultiPointCal {
            get {
                return ResourceManager.GetString("MultiPointCal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 九色 的本地化字符串。
        /// </summary>
        public static string NineColors {
            get {
                return ResourceManager.GetString("NineColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 普通模式颜色 的本地化字符串。
        /// </summary>
        public static string NormalModelColors {
            get {
                return ResourceManager.GetString("NormalModelColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标准色度计没有校表测值 的本地化字符串。
        /// </summary>
        public static string NoStandardMeasured {
            get {
                return ResourceManager.GetString("NoStandardMeasured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 送检色度计没有校表测值 的本地化字符串。
        /// </summary>
        public static string NoTestMeasured {
            get {
                return ResourceManager.GetString("NoTestMeasured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 访问官方网站获取更多服务 的本地化字符串。
        /// </summary>
        public static string OfficalWebsiteQrTip {
            get {
                return ResourceManager.GetString("OfficalWebsiteQrTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确定 的本地化字符串。
        /// </summary>
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单点校正 的本地化字符串。
        /// </summary>
        public static string OnePointCal {
            get {
                return ResourceManager.GetString("OnePointCal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂停测量 的本地化字符串。
        /// </summary>
        public static string PauseMeasurement {
            get {
                return ResourceManager.GetString("PauseMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请将标准色度计放置在参考物体表面上完成测量 的本地化字符串。
        /// </summary>
        public static string PleaseSampleStd {
            get {
                return ResourceManager.GetString("PleaseSampleStd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请将送检色度计放置在参考物体表面上完成测量 的本地化字符串。
        /// </summary>
        public static string PleaseSampleTst {
            get {
                return ResourceManager.GetString("PleaseSampleTst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择标准色度计的通讯端口 的本地化字符串。
        /// </summary>
        public static string PleaseSelectStdSerial {
            get {
                return ResourceManager.GetString("PleaseSelectStdSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择送检色度计的通讯端口 的本地化字符串。
        /// </summary>
        public static string PleaseSelectTstSerial {
            get {
                return ResourceManager.GetString("PleaseSelectTstSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 读校正系数 的本地化字符串。
        /// </summary>
        public static string ReadCalFactor {
            get {
                return ResourceManager.GetString("ReadCalFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 必要颜色未完成校表测量 的本地化字符串。
        /// </summary>
        public static string RequiredColorsNotMeasured {
            get {
                return ResourceManager.GetString("RequiredColorsNotMeasured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 恢复校正系数初值 的本地化字符串。
        /// </summary>
        public static string ResetCalFactor {
            get {
                return ResourceManager.GetString("ResetCalFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检测通道数据 的本地化字符串。
        /// </summary>
        public static string SamplingInspection {
            get {
                return ResourceManager.GetString("SamplingInspection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标准色度计校表结果 的本地化字符串。
        /// </summary>
        public static string SamplingStandard {
            get {
                return ResourceManager.GetString("SamplingStandard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 送检色度计校表结果 的本地化字符串。
        /// </summary>
        public static string SamplingTest {
            get {
                return ResourceManager.GetString("SamplingTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标准色度计 的本地化字符串。
        /// </summary>
        public static string StdColorimeter {
            get {
                return ResourceManager.GetString("StdColorimeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标准色度计测量未结束 的本地化字符串。
        /// </summary>
        public static string StdColorimeterFailedMeasure {
            get {
                return ResourceManager.GetString("StdColorimeterFailedMeasure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 三十二色 的本地化字符串。
        /// </summary>
        public static string ThirtyTwoColors {
            get {
                return ResourceManager.GetString("ThirtyTwoColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 三十二阶灰阶 的本地化字符串。
        /// </summary>
        public static string ThirtyTwoStepGreyColors {
            get {
                return ResourceManager.GetString("ThirtyTwoStepGreyColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 提示 的本地化字符串。
        /// </summary>
        public static string Tip {
            get {
                return ResourceManager.GetString("Tip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 送检色度计 的本地化字符串。
        /// </summary>
        public static string TstColorimeter {
            get {
                return ResourceManager.GetString("TstColorimeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 送检色度计测量未结束 的本地化字符串。
        /// </summary>
        public static string TstColorimeterFailedMeasure {
            get {
                return ResourceManager.GetString("TstColorimeterFailedMeasure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写校正系数 的本地化字符串。
        /// </summary>
        public static string WriteCalFactor {
            get {
                return ResourceManager.GetString("WriteCalFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写校正系数失败 的本地化字符串。
        /// </summary>
        public static string WriteCalFactorFailed {
            get {
                return ResourceManager.GetString("WriteCalFactorFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写校正系数成功 的本地化字符串。
        /// </summary>
        public static string WriteCalFactorSuccess {
            get {
                return ResourceManager.GetString("WriteCalFactorSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写校表数据 的本地化字符串。
        /// </summary>
        public static string WrteCalData {
            get {
                return ResourceManager.GetString("WrteCalData", resourceCulture);
            }
        }
    }
}
