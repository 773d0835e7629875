namespace Welbetor.IA.iPCS.ChronusENG.Log
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// ログ出力のインターフェース。
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// デバッグ情報を出力します。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        void Debug(string message);

        /// <summary>
        /// 情報を出力します。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        void Info(string message);

        /// <summary>
        /// エラーを出力します。
        /// </summary>
        /// <param name="message">メッセージ。</param>
        /// <param name="exception">例外。</param>
        void Error(string message, Exception exception);
    }

    /// <summary>
    /// ロガーを管理するクラス。
    /// </summary>
    public class LoggerManager
    {
        /// <summary>
        /// 唯一のインスタンス。
        /// </summary>
        private static readonly LoggerManager instance = new LoggerManager();

        /// <summary>
        /// 唯一のインスタンスを取得します。
        /// </summary>
        public static LoggerManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// オブジェクトの型名のロガーを返します。
        /// </summary>
        /// <param name="obj">ログを出力するオブジェクト。</param>
        /// <returns>ロガー。</returns>
        public ILogger GetLoggerByObject(object obj)
        {
            return new TraceLogger(obj.GetType().FullName);
        }

        /// <summary>
        /// System.Diagnostics.Trace に出力するロガー。
        /// </summary>
        private class TraceLogger : ILogger
        {
            /// <summary>
            /// ロガー名。
            /// </summary>
            private string name;

            /// <summary>
            /// ロガーを初期化します。
            /// </summary>
            /// <param name="name">ロガー名。</param>
            public TraceLogger(string name)
            {
                this.name = name;
            }

            /// <summary>
            /// デバッグ情報を出力します。
            /// </summary>
            /// <param name="message">メッセージ。</param>
            public void Debug(string message)
            {
                this.Write("DEBUG", message);
            }

            /// <summary>
            /// 情報を出力します。
            /// </summary>
            /// <param name="message">メッセージ。</param>
            public void Info(string message)
            {
                this.Write("INFO", message);
            }

            /// <summary>
            /// エラーを出力します。
            /// </summary>
            /// <param name="message">メッセージ。</param>
            /// <param name="exception">例外。</param>
            public void Error(string message, Exception exception)
            {
                this.Write("ERROR", string.Format("{0} {1}", message, exception));
            }

            /// <summary>
            /// 1 行を出力します。
            /// </summary>
            /// <param name="level">ログレベル。</param>
            /// <param name="message">メッセージ。</param>
            private void Write(string level, string message)
            {
                Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} {3}", DateTime.Now, level, this.name, message));
            }
        }
    }

    /// <summary>
    /// メソッドの開始と終了を出力するロガー。
    /// </summary>
    public class MethodLogger : IDisposable
    {
        /// <summary>
        /// ロガー。
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// 対象。
        /// </summary>
        private string target;

        /// <summary>
        /// メソッド名。
        /// </summary>
        private string methodName;

        /// <summary>
        /// メソッドの開始を出力します。
        /// </summary>
        /// <param name="logger">ロガー。</param>
        /// <param name="target">対象。</param>
        /// <param name="methodName">メソッド名。</param>
        public MethodLogger(ILogger logger, string target, string methodName)
        {
            this.logger = logger;
            this.target = target;
            this.methodName = methodName;
            this.logger.Info(string.Format("{0}({1}) start.", this.methodName, this.target));
        }

        /// <summary>
        /// 終了時に出力する結果。
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// メソッドの終了を結果とともに出力します。
        /// </summary>
        public void Dispose()
        {
            this.logger.Info(string.Format("{0}({1}) end. Result:{2}", this.methodName, this.target, this.Result));
        }
    }
}
