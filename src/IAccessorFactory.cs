namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor
{
    /// <summary>
    /// アクセサーのファクトリ。
    /// </summary>
    /// <typeparam name="T">アクセサーの型。</typeparam>
    public interface IAccessorFactory<T>
    {
        /// <summary>
        /// アクセサーを返します。
        /// </summary>
        /// <returns>アクセサー。</returns>
        T GetAccessor();
    }
}
