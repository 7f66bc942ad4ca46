using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;

namespace Editor.BLL.ImportExport
{
    /// <summary>The rows of one kind in an export file, under the names of their cells.</summary>
    public class RowSection
    {
        public EDataType Kind { get; set; }

        public string[] Header { get; set; }

        public List<string[]> Rows { get; set; } = new List<string[]>();
    }

    /// <summary>
    /// The export file: a CSV file (UTF-8) of sections, one per kind, parents first. A section is
    /// a line "[Plan]" (the kind's table), the line of its cell names, then its rows.
    /// </summary>
    public static class RowFile
    {
        /// <summary>The kinds that are exported, imported and written by the batch windows, parents first.</summary>
        public static readonly EDataType[] Kinds = { EDataType.Plan, EDataType.Group, EDataType.Keyword, EDataType.Idea };

        /// <summary>The rows of the kind, or null for a kind that is not one of Kinds.</summary>
        public static IRowTable GetTable(EDataType aKind)
        {
            switch (aKind)
            {
                case EDataType.Plan: return BPlan.Table;
                case EDataType.Group: return BGroup.Table;
                case EDataType.Keyword: return BKeyword.Table;
                case EDataType.Idea: return BIdea.Table;
                default: return null;
            }
        }

        public static void Write(string aPath, IEnumerable<RowSection> aSections)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(aPath)));
            using (var writer = new StreamWriter(aPath, false, new UTF8Encoding(true)))
            using (var csv = new CsvWriter(writer))
            {
                foreach (RowSection section in aSections)
                {
                    csv.WriteField("[" + GetTable(section.Kind).TableName + "]");
                    csv.NextRecord();
                    WriteRow(csv, section.Header);
                    foreach (string[] row in section.Rows)
                    {
                        WriteRow(csv, row);
                    }
                }
            }
        }

        /// <summary>The sections of the file; lines before the first section, and blank lines, are left out.</summary>
        public static List<RowSection> Read(string aPath)
        {
            var sections = new List<RowSection>();
            RowSection section = null;
            using (var reader = new StreamReader(aPath, Encoding.UTF8, true))
            {
                foreach (string[] row in Parse(reader, ","))
                {
                    string first = row[0].Trim();
                    EDataType kind = Kinds.FirstOrDefault(k => string.Equals(first, "[" + GetTable(k).TableName + "]", StringComparison.OrdinalIgnoreCase));
                    if (GetTable(kind) != null)
                    {
                        section = new RowSection { Kind = kind };
                        sections.Add(section);
                    }
                    else if (section != null && section.Header == null)
                    {
                        section.Header = row;
                    }
                    else if (section != null)
                    {
                        section.Rows.Add(row);
                    }
                }
            }
            return sections;
        }

        /// <summary>
        /// Rows typed or pasted: cells parted by tabs (as a spreadsheet copies them) when the text
        /// has any, else by commas; blank lines are left out.
        /// </summary>
        public static List<string[]> ParseText(string aText)
        {
            string text = aText ?? string.Empty;
            using (var reader = new StringReader(text))
            {
                return Parse(reader, text.IndexOf('\t') >= 0 ? "\t" : ",").ToList();
            }
        }

        private static IEnumerable<string[]> Parse(TextReader aReader, string aDelimiter)
        {
            var parser = new CsvParser(aReader, new Configuration { Delimiter = aDelimiter, BadDataFound = null });
            string[] row;
            while ((row = parser.Read()) != null)
            {
                if (row.Any(c => !string.IsNullOrWhiteSpace(c)))
                {
                    yield return row;
                }
            }
        }

        private static void WriteRow(CsvWriter aCsv, string[] aRow)
        {
            foreach (string cell in aRow)
            {
                aCsv.WriteField(cell ?? string.Empty);
            }
            aCsv.NextRecord();
        }
    }
}
