namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DataModel
{
    /// <summary>
    /// StationPC機器タイプ
    /// </summary>
    public enum StationPCTypeVP
    {
        /// <summary>
        /// UGS機
        /// </summary>
        UGS = 1,

        /// <summary>
        /// SIOS機
        /// </summary>
        SIOS = 2,

        /// <summary>
        /// APCS機
        /// </summary>
        APCS = 3,

        /// <summary>
        /// GSGW機
        /// </summary>
        GSGW = 4,

        /// <summary>
        /// ステーションユニバーサルエンジニアリングキーボード
        /// </summary>
        Station = 5,
    }

    /// <summary>
    /// Station機器タイプ
    /// </summary>
    public enum StationTypeVP
    {
        /// <summary>
        /// FCS
        /// </summary>
        FCS = 1,

        /// <summary>
        /// AVR設定PC
        /// </summary>
        AVR = 2,

        /// <summary>
        /// ウィンドウ遷移記憶ロギング集計PC
        /// </summary>
        ABC = 3,

        /// <summary>
        /// AW機
        /// </summary>
        AW = 4
    }
}
