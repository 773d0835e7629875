/*
 * Holds the result of GetHISInfo: the first XML document in the base class, further documents in
 * Attachments, and AdditionalData. AdditionalData maps each additional data type to byte arrays
 * keyed by string. The shorter constructors chain to the three-argument one with an empty string
 * and empty dictionaries, so default instances hold empty collections rather than null. The
 * parameterless form satisfies the accessor's new() constraint.
 */
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Result
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Result;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.DataModel;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

        /// <summary>
        /// GetHISInfo メソッドの返り値。
        /// </summary>
        [DataContract]
        public class GetHISInfoRetVal : XMLRetValBase
        {
            /// <summary>
            /// 添付情報。
            /// </summary>
            /// <para>返却される XML は、必要に応じて分割して複数の文書となります。添付情報には、2つ目以降の XML 文書が入ります。</para>
            [DataMember]
            public AttachmentsDictionary Attachments { get; set; }

            /// <summary>
            /// 付加情報。付加情報が存在しない場合は、空となります。
            /// </summary>
            [DataMember]
            public IDictionary<EnumIdNamePair<AdditionalDataType>, IDictionary<string, byte[]>> AdditionalData { get; set; }

            /// <summary>
            /// GetHISInfo メソッドの返り値を初期化します。
            /// </summary>
            public GetHISInfoRetVal()
                : this(string.Empty)
            {
            }

            /// <summary>
            /// GetHISInfo メソッドの返り値を初期化します。
            /// </summary>
            /// <param name="xml">このインスタンスのプロパティ（XML）を初期化する文字列。</param>
            public GetHISInfoRetVal(string xml)
                : this(xml, new AttachmentsDictionary(), new Dictionary<EnumIdNamePair<AdditionalDataType>, IDictionary<string, byte[]>>())
            {
            }

            /// <summary>
            /// GetHISInfo メソッドの返り値を初期化します。
            /// </summary>
            /// <param name="xml">このインスタンスのプロパティ（XML）を初期化する文字列。</param>
            /// <param name="attachments">添付情報。</param>
            /// <param name="additionalData">付加情報。</param>
            public GetHISInfoRetVal(string xml, AttachmentsDictionary attachments, IDictionary<EnumIdNamePair<AdditionalDataType>, IDictionary<string, byte[]>> additionalData)
                : base(xml)
            {
                // Both collections are checked before either is assigned. A missing one must be
                // passed as an empty dictionary, as the shorter constructors do, or
                // ArgumentNullException names the offending parameter.
                if (attachments == null)
                {
                    throw new ArgumentNullException("attachments");
                }

                if (additionalData == null)
                {
                    throw new ArgumentNullException("additionalData");
                }

                // Both dictionaries are stored by reference, not copied, so later changes the
                // caller makes to them show in this result.
                this.Attachments = attachments;
                this.AdditionalData = additionalData;
            }
        }
}
