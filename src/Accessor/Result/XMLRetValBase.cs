namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Result
{
    using System.Runtime.Serialization;

    /// <summary>
    /// XML を返すメソッドの返り値の基底クラス。
    /// </summary>
    [DataContract]
    public class XMLRetValBase
    {
        /// <summary>
        /// 返り値を初期化します。
        /// </summary>
        /// <param name="xml">このインスタンスのプロパティ（XML）を初期化する文字列。</param>
        public XMLRetValBase(string xml)
        {
            this.XML = xml;
        }

        /// <summary>
        /// 結果の XML。
        /// </summary>
        [DataMember]
        public string XML { get; set; }
    }
}
