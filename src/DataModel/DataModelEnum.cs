namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel
{
    using System;

    /// <summary>
    /// 取得モード
    /// </summary>
    public enum AcquisitionMode
    {
        /// <summary>
        /// 横展開
        /// </summary>
        CENTUM_CS3000 = 0,

        /// <summary>
        /// 縦展開
        /// </summary>
        TERTICAL = 1,
    }

    /// <summary>
    /// 付加情報の種類（ビットフラグ）
    /// </summary>
    [Flags]
    public enum AdditionalDataType
    {
        /// <summary>
        /// イベントログ
        /// </summary>
        EventLog = 0x0001,

        /// <summary>
        /// 設定ファイル
        /// </summary>
        SettingFile = 0x0002,

        /// <summary>
        /// クラッシュダンプ
        /// </summary>
        CrashDump = 0x0004,

        /// <summary>
        /// すべて
        /// </summary>
        ALL = 0xFFFF,
    }
}
