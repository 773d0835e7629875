namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP
{
    /// <summary>
    /// CIM Accessor のリビジョンを表現するクラスです。
    /// </summary>
    /// <remarks>
    /// <para>
    /// スレッドセーフではありません。
    /// </para>
    /// </remarks>
    public class AccessorRevisionVP
    {
        /// <summary>製品名</summary>
        public const string ProductName="CIM_Accessor_VP";

        /// <summary>改訂番号</summary>
        public const string Revision = "R1.03.00";
    }
}
