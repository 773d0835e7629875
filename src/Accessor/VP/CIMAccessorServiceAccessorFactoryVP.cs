/*
 * Hands out a new accessor on each call. Each accessor opens its own proxy in its constructor, so
 * the caller owns it and must dispose it after use.
 */
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor;

    /// <summary>
    /// CIMAccessor(VP) サービスに接続するアクセサークラスのファクトリ。
    /// </summary>
    public class CIMAccessorServiceAccessorFactoryVP : IAccessorFactory<ICIMAccessorServiceAccessorVP>
    {
        /// <summary>
        /// アクセサーを返します。
        /// </summary>
        /// <returns>アクセサー。結果確保後に Dispose すること。</returns>
        public ICIMAccessorServiceAccessorVP GetAccessor()
        {
            return new CIMAccessorServiceAccessorVP();
        }
    }
}
