/*
 * Holds the result of GetFCSInfo: the first XML document in the base class, plus any further
 * documents in Attachments. The parameterless and single-string constructors chain down to the
 * two-argument one, supplying an empty string and an empty dictionary. The parameterless form
 * meets the new() constraint the accessor uses when it creates result objects.
 */
namespace Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.VP.Result
{
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Args;
    using Welbetor.IA.iPCS.ChronusENG.CIMAccessor.Accessor.Result;
    using System;
    using System.Runtime.Serialization;

        /// <summary>
        /// GetFCSInfo メソッドの返り値。
        /// </summary>
        [DataContract]
        public class GetFCSInfoRetVal : XMLRetValBase
        {
            /// <summary>
            /// 添付情報。
            /// </summary>
            /// <para>返却される XML は、必要に応じて分割して複数の文書となります。添付情報には、2つ目以降の XML 文書が入ります。</para>
            [DataMember]
            public AttachmentsDictionary Attachments { get; set; }

            /// <summary>
            /// GetFCSInfo メソッドの返り値を初期化します。
            /// </summary>
            public GetFCSInfoRetVal()
                : this(string.Empty)
            {
            }

            /// <summary>
            /// GetFCSInfo メソッドの返り値を初期化します。
            /// </summary>
            /// <param name="xml">このインスタンスのプロパティ（XML）を初期化する文字列。</param>
            public GetFCSInfoRetVal(string xml)
                : this(xml, new AttachmentsDictionary())
            {
            }

            /// <summary>
            /// GetFCSInfo メソッドの返り値を初期化します。
            /// </summary>
            /// <param name="xml">このインスタンスのプロパティ（XML）を初期化する文字列。</param>
            /// <param name="attachments">添付情報。</param>
            public GetFCSInfoRetVal(string xml, AttachmentsDictionary attachments)
                : base(xml)
            {
                // Null attachments are rejected, so a constructed instance always starts with a
                // dictionary. Callers with no attachments pass an empty one, as the shorter
                // constructors do.
                if (attachments == null)
                {
                    throw new ArgumentNullException("attachments");
                }

                // The dictionary reference is stored as given, so later changes the caller makes
                // to it show in this result.
                this.Attachments = attachments;
            }
        }
}
