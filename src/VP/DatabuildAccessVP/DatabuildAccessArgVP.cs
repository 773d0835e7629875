namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.VP.DatabuildAccessVP
{
    /// <summary>
    /// CIMAccessor(VP) に渡す引数 XML の定義。
    /// </summary>
    public static class DatabuildAccessArgVP
    {
        /// <summary>
        /// AccessInfo XML フォーマットのルート要素名。
        /// </summary>
        public const string AccessInfo = "RevInfArguments";
    }
}
