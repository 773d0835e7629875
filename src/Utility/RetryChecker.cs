namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Utility
{
    using System.Threading;

    /// <summary>
    /// 再接続のリトライを判定するクラス。
    /// </summary>
    public class RetryChecker
    {
        /// <summary>
        /// リトライ回数の上限。
        /// </summary>
        private const int MaxRetryCount = 3;

        /// <summary>
        /// リトライ前の待機時間（ミリ秒）。
        /// </summary>
        private const int RetryIntervalMilliseconds = 500;

        /// <summary>
        /// リトライした回数。
        /// </summary>
        private int count;

        /// <summary>
        /// リトライするかを返します。
        /// </summary>
        /// <param name="infinite">true の場合、回数に関わらずリトライします。</param>
        /// <returns>リトライする場合は true。</returns>
        public bool ShallRetry(bool infinite)
        {
            return infinite || this.count < MaxRetryCount;
        }

        /// <summary>
        /// リトライ回数を数え、再接続まで待機します。
        /// </summary>
        public void CountUp()
        {
            this.count++;
            Thread.Sleep(RetryIntervalMilliseconds);
        }
    }
}
