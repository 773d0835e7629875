namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor
{
    /// <summary>
    /// サービスに接続するプロキシーのファクトリ。
    /// </summary>
    /// <typeparam name="T">プロキシーの型。</typeparam>
    public interface IServiceProxyFactory<T>
    {
        /// <summary>
        /// プロキシーを作成します。
        /// </summary>
        /// <returns>プロキシー。</returns>
        T Create();
    }
}
