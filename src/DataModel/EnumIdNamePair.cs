namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 列挙型の値を ID（数値）と名前の組で表すクラス。
    /// </summary>
    /// <typeparam name="T">列挙型。</typeparam>
    [DataContract(Name = "EnumIdNamePairOf{0}")]
    public class EnumIdNamePair<T> where T : struct, Enum
    {
        /// <summary>
        /// 列挙型の値から初期化します。
        /// </summary>
        /// <param name="value">列挙型の値。</param>
        public EnumIdNamePair(T value)
        {
            this.Id = Convert.ToInt64(value);
            this.Name = value.ToString();
        }

        /// <summary>
        /// 値の ID（数値）。
        /// </summary>
        [DataMember]
        public long Id { get; private set; }

        /// <summary>
        /// 値の名前。
        /// </summary>
        [DataMember]
        public string Name { get; private set; }

        /// <summary>
        /// 列挙型の値に戻します。
        /// </summary>
        /// <returns>列挙型の値。</returns>
        public T ConvertToEnum()
        {
            return (T)Enum.ToObject(typeof(T), this.Id);
        }
    }
}
