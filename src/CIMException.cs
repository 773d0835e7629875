namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor
{
    using System;
    using Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility;

    /// <summary>
    /// CIMAccessor の処理で発生した例外。
    /// </summary>
    public class CIMException : Exception
    {
        /// <summary>
        /// 例外を初期化します。
        /// </summary>
        /// <param name="result">処理結果。</param>
        /// <param name="errorCodeDetail">エラー詳細コード。</param>
        /// <param name="message">メッセージ。</param>
        /// <param name="innerException">原因となった例外。</param>
        public CIMException(AgentResult result, ErrorCodeDetailCIMAgent errorCodeDetail, string message, Exception innerException)
            : base(message, innerException)
        {
            this.Result = result;
            this.ErrorCodeDetail = errorCodeDetail;
        }

        /// <summary>
        /// 処理結果。
        /// </summary>
        public AgentResult Result { get; private set; }

        /// <summary>
        /// エラー詳細コード。
        /// </summary>
        public ErrorCodeDetailCIMAgent ErrorCodeDetail { get; private set; }
    }
}
