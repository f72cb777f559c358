/*
 * Declares configuration types for reading delimited tables and a non-generic TableFile that fixes
 * the row type to TableFileRow. Its constructors and static loaders only wrap their input and pass
 * it to the generic base: a single string becomes a one-element array, and a path is passed along
 * with its encoding.
 */
using System;
using System.IO;
using System.Text;

namespace Tables
{
    public class HeaderInfo
    {
        public int ColumnIndex;
        public string HeaderName;
        public string HeaderMeta;
    }
    public class TableFileStaticConfig
    {
        public static TableFileExceptionDelegate GlobalExceptionEvent;
    }
    public class TableFileConfig
    {
        public Stream[] ContentStreams;
        public string[] Contents;

        /// <summary>
        /// Cells are split on commas by default, and UTF-8 is the default encoding.
        /// </summary>
        public char[] Separators = { ',' };

        public Encoding Encoding = Encoding.UTF8;

        public TableFileExceptionDelegate OnExceptionEvent;
    }

    public class TableFile : TableFile<TableFileRow>
    {
        public TableFile(string content) : base(new String[] { content })
        {
        }
        public TableFile(string[] contents) : base(contents)
        {
        }

        public TableFile()
        { }

        public TableFile(string fileFullPath, Encoding encoding) : base(fileFullPath, encoding)
        { }

        public static TableFile LoadFromString(params string[] content)
        {
            return new TableFile(content);
        }

        public static TableFile LoadFromFile(string fileFullPath, Encoding encoding = null)
        {
            return new TableFile(fileFullPath, encoding);
        }
    }
}
