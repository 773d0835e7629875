namespace Welbetor.IA.iPCS.ChronusENG.CIMAgent.Utility.XML
{
    using System;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// エンコーディングを宣言して XML をメモリーに書き込むライター。
    /// </summary>
    public interface IXmlWriterWithEncoding : IDisposable
    {
        /// <summary>
        /// 開始タグを書き込みます。
        /// </summary>
        /// <param name="localName">要素名。</param>
        void WriteStartElement(string localName);

        /// <summary>
        /// 属性を書き込みます。
        /// </summary>
        /// <param name="localName">属性名。</param>
        /// <param name="value">値。</param>
        void WriteAttributeString(string localName, string value);

        /// <summary>
        /// テキストだけを持つ要素を書き込みます。
        /// </summary>
        /// <param name="localName">要素名。</param>
        /// <param name="value">値。</param>
        void WriteElementString(string localName, string value);

        /// <summary>
        /// テキストを書き込みます。
        /// </summary>
        /// <param name="text">テキスト。</param>
        void WriteString(string text);

        /// <summary>
        /// ノードをそのまま書き込みます。
        /// </summary>
        /// <param name="node">ノード。</param>
        void WriteNode(XmlNode node);

        /// <summary>
        /// 終了タグを書き込みます。
        /// </summary>
        void WriteEndElement();

        /// <summary>
        /// 書き込みを終了します。
        /// </summary>
        void Close();

        /// <summary>
        /// 書き込んだ XML を返します。
        /// </summary>
        /// <returns>XML 文字列。</returns>
        string ToString();
    }

    /// <summary>
    /// UTF-8 を宣言して XML をメモリーに書き込むライター。
    /// </summary>
    public class XmlWriterWithEncoding : IXmlWriterWithEncoding
    {
        /// <summary>
        /// 書き込み先。
        /// </summary>
        private StringWriter output;

        /// <summary>
        /// XML ライター。
        /// </summary>
        private XmlWriter writer;

        /// <summary>
        /// ライターを初期化します。
        /// </summary>
        public XmlWriterWithEncoding()
        {
            this.output = new Utf8StringWriter();
            this.writer = XmlWriter.Create(this.output, new XmlWriterSettings { Indent = true });
        }

        /// <summary>
        /// 開始タグを書き込みます。
        /// </summary>
        /// <param name="localName">要素名。</param>
        public void WriteStartElement(string localName)
        {
            this.writer.WriteStartElement(localName);
        }

        /// <summary>
        /// 属性を書き込みます。
        /// </summary>
        /// <param name="localName">属性名。</param>
        /// <param name="value">値。</param>
        public void WriteAttributeString(string localName, string value)
        {
            this.writer.WriteAttributeString(localName, value);
        }

        /// <summary>
        /// テキストだけを持つ要素を書き込みます。
        /// </summary>
        /// <param name="localName">要素名。</param>
        /// <param name="value">値。</param>
        public void WriteElementString(string localName, string value)
        {
            this.writer.WriteElementString(localName, value);
        }

        /// <summary>
        /// テキストを書き込みます。
        /// </summary>
        /// <param name="text">テキスト。</param>
        public void WriteString(string text)
        {
            this.writer.WriteString(text);
        }

        /// <summary>
        /// ノードをそのまま書き込みます。
        /// </summary>
        /// <param name="node">ノード。</param>
        public void WriteNode(XmlNode node)
        {
            node.WriteTo(this.writer);
        }

        /// <summary>
        /// 終了タグを書き込みます。
        /// </summary>
        public void WriteEndElement()
        {
            this.writer.WriteEndElement();
        }

        /// <summary>
        /// 書き込みを終了します。
        /// </summary>
        public void Close()
        {
            this.writer.Close();
        }

        /// <summary>
        /// 書き込んだ XML を返します。
        /// </summary>
        /// <returns>XML 文字列。</returns>
        public override string ToString()
        {
            if (this.writer.WriteState != WriteState.Closed)
            {
                this.writer.Flush();
            }

            return this.output.ToString();
        }

        /// <summary>
        /// ライターを破棄します。
        /// </summary>
        public void Dispose()
        {
            this.writer.Close();
            this.output.Dispose();
        }

        /// <summary>
        /// UTF-8 をエンコーディングとする StringWriter。
        /// </summary>
        private class Utf8StringWriter : StringWriter
        {
            /// <summary>
            /// UTF-8 を返します。
            /// </summary>
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
