namespace Welbetor.IA.iPCS.ChronusENG
{
    using System.Runtime.Serialization;

    /// <summary>
    /// プロジェクト ID。
    /// </summary>
    [DataContract]
    public class ProjectId
    {
        /// <summary>
        /// プロジェクト ID の文字列。
        /// </summary>
        [DataMember]
        public string Id { get; private set; }

        /// <summary>
        /// プロジェクト ID を初期化します。
        /// </summary>
        /// <param name="id">プロジェクト ID の文字列。</param>
        public ProjectId(string id)
        {
            this.Id = id;
        }

        /// <summary>
        /// プロジェクト ID の文字列を返します。
        /// </summary>
        /// <returns>プロジェクト ID の文字列。</returns>
        public override string ToString()
        {
            return this.Id;
        }
    }
}
