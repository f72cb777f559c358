using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Tables
{
    /// <summary>
    /// A table text: line 1 the column names, line 2 their meta (types), then one row per line.
    /// Blank lines and lines starting with '#' are skipped.
    /// </summary>
    public class TableFile<T> where T : TableFileRow, new()
    {
        private TableFileConfig config;
        private List<T> rows = new List<T>();

        public TableFile(string[] contents)
        {
            config = new TableFileConfig();
            config.Contents = contents;
            Parse();
        }

        public TableFile()
        {
            config = new TableFileConfig();
        }

        /// <summary>
        /// A null encoding keeps the config's UTF-8.
        /// </summary>
        public TableFile(string fileFullPath, Encoding encoding)
        {
            config = new TableFileConfig();
            if (encoding != null)
                config.Encoding = encoding;
            config.ContentStreams = new Stream[] { File.OpenRead(fileFullPath) };
            Parse();
        }

        private void Parse()
        {
            List<string> texts = new List<string>();
            if (config.Contents != null)
                texts.AddRange(config.Contents);
            if (config.ContentStreams != null)
            {
                foreach (Stream stream in config.ContentStreams)
                {
                    using (StreamReader reader = new StreamReader(stream, config.Encoding))
                        texts.Add(reader.ReadToEnd());
                }
            }

            foreach (string text in texts)
            {
                string[] lines = text.Replace("\r\n", "\n").Split('\n');
                if (lines[0].Trim() == "")
                {
                    OnException(TableFileExceptionType.HeadLineNull);
                    continue;
                }
                if (lines.Length < 2)
                {
                    OnException(TableFileExceptionType.MetaLineNull);
                    continue;
                }

                for (int i = 2; i < lines.Length; i++)
                {
                    if (lines[i].Trim() == "" || lines[i].StartsWith("#"))
                        continue;
                    T row = new T();
                    row.Values = lines[i].Split(config.Separators);
                    rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Reports to the global and the config handler; with neither set, throws.
        /// </summary>
        protected void OnException(TableFileExceptionType type)
        {
            if (TableFileStaticConfig.GlobalExceptionEvent == null && config.OnExceptionEvent == null)
                throw new Exception(type.ToString());
            if (TableFileStaticConfig.GlobalExceptionEvent != null)
                TableFileStaticConfig.GlobalExceptionEvent(type);
            if (config.OnExceptionEvent != null)
                config.OnExceptionEvent(type);
        }

        /// <summary>
        /// The rows in file order.
        /// </summary>
        public List<T> GetAll()
        {
            return rows;
        }
    }
}
