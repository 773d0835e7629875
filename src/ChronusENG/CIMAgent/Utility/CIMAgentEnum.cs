namespace Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility
{
    /// <summary>
    /// 処理結果。名前が収集データと結果 XML の Status 値となります。
    /// </summary>
    public enum AgentResult
    {
        /// <summary>
        /// 正常終了
        /// </summary>
        NormalEnd = 0,

        /// <summary>
        /// 未収集
        /// </summary>
        NotCollected = 1,

        /// <summary>
        /// CIMAccessor のエラー
        /// </summary>
        CIMAccessor = 2,

        /// <summary>
        /// その他のサービスのエラー
        /// </summary>
        eOtherServiceError = 3,
    }

    /// <summary>
    /// CIMAgent のエラー詳細コード
    /// </summary>
    public enum ErrorCodeDetailCIMAgent
    {
        /// <summary>
        /// 内部エラー
        /// </summary>
        InternalError = 1,

        /// <summary>
        /// サービスのメソッドが存在しない
        /// </summary>
        AccessorServiceMethodNotFound = 2,

        /// <summary>
        /// WCF のユーザー認証エラー
        /// </summary>
        AccessorServiceWcfUserAuthentificationError = 3,

        /// <summary>
        /// サービスとの通信エラー
        /// </summary>
        AccessorServiceCommunicationError = 4,

        /// <summary>
        /// サービスとの通信タイムアウト
        /// </summary>
        AccessorServiceTimeoutError = 5,
    }
}
