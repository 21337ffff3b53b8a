// Parquet shim: the few Parquet.Net 4.x types ParquetDocument (src/DocumentBase.cs) uses (ParquetReader, row groups, schema fields, DataColumn), read through ParquetSharp, which restores for net48.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Parquet.Data;
using Parquet.Schema;

namespace Parquet
{
    // Reader options (none are used; the parameter keeps Parquet.Net's signature).
    public class ParquetOptions
    {
    }

    // A Parquet file opened from a stream: its schema and its row groups.
    public sealed class ParquetReader : IDisposable
    {
        private readonly ParquetSharp.IO.ManagedRandomAccessFile file;
        private readonly ParquetSharp.ParquetFileReader reader;

        // The file wrapper is kept and freed here: left to its finalizer it fails once the stream is gone.
        private ParquetReader(Stream stream, bool leaveStreamOpen)
        {
            file = new ParquetSharp.IO.ManagedRandomAccessFile(stream, leaveStreamOpen);
            try
            {
                reader = new ParquetSharp.ParquetFileReader(file);
                Schema = ParquetSchema.FromDescriptor(reader.FileMetaData.Schema);
            }
            catch
            {
                reader?.Dispose();
                file.Dispose();
                throw;
            }
        }

        public static Task<ParquetReader> CreateAsync(Stream input, ParquetOptions parquetOptions = null, bool leaveStreamOpen = false)
        {
            return Task.FromResult(new ParquetReader(input, leaveStreamOpen));
        }

        public ParquetSchema Schema { get; private set; }

        public int RowGroupCount
        {
            get { return reader.FileMetaData.NumRowGroups; }
        }

        public ParquetRowGroupReader OpenRowGroupReader(int index)
        {
            return new ParquetRowGroupReader(reader.RowGroup(index));
        }

        public void Dispose()
        {
            reader.Dispose();
            file.Dispose();
        }
    }

    // One row group: its row count and its columns.
    public sealed class ParquetRowGroupReader : IDisposable
    {
        private readonly ParquetSharp.RowGroupReader rowGroup;

        internal ParquetRowGroupReader(ParquetSharp.RowGroupReader rowGroup)
        {
            this.rowGroup = rowGroup;
        }

        public long RowCount
        {
            get { return rowGroup.MetaData.NumRows; }
        }

        // Reads a leaf column of the row group in Parquet.Net's shape: one value per level entry, with the levels.
        public Task<DataColumn> ReadColumnAsync(DataField field)
        {
            using (ParquetSharp.ColumnReader columnReader = rowGroup.Column(field.ColumnIndex))
            using (ParquetSharp.LogicalColumnReader logicalReader = columnReader.LogicalReader())
            {
                Array rows = logicalReader.Apply(new ReadAllVisitor(checked((int)RowCount)));
                return Task.FromResult(DataColumn.FromRows(field, rows));
            }
        }

        public void Dispose()
        {
            rowGroup.Dispose();
        }

        private sealed class ReadAllVisitor : ParquetSharp.ILogicalColumnReaderVisitor<Array>
        {
            private readonly int rows;

            public ReadAllVisitor(int rows)
            {
                this.rows = rows;
            }

            public Array OnLogicalColumnReader<TValue>(ParquetSharp.LogicalColumnReader<TValue> columnReader)
            {
                return columnReader.ReadAll(rows);
            }
        }
    }
}

namespace Parquet.Schema
{
    // A field of the schema: a leaf column, a struct, a list or a map.
    public abstract class Field
    {
        protected Field(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        // Builds the field tree of a ParquetSharp schema node; leaves are numbered as the file's columns.
        internal static Field FromNode(ParquetSharp.Schema.Node node, ParquetSharp.SchemaDescriptor descriptor, ref int column)
        {
            ParquetSharp.Schema.GroupNode group = node as ParquetSharp.Schema.GroupNode;
            if (group == null)
            {
                ParquetSharp.ColumnDescriptor columnDescriptor = descriptor.Column(column);
                return new DataField(node.Name, column++, columnDescriptor.MaxDefinitionLevel, columnDescriptor.MaxRepetitionLevel);
            }
            if (node.LogicalType is ParquetSharp.ListLogicalType && group.Fields.Length == 1)
            {
                ParquetSharp.Schema.Node repeated = group.Fields[0];
                ParquetSharp.Schema.GroupNode repeatedGroup = repeated as ParquetSharp.Schema.GroupNode;
                ParquetSharp.Schema.Node element = repeatedGroup != null && repeatedGroup.Fields.Length == 1 ? repeatedGroup.Fields[0] : repeated;
                return new ListField(node.Name, FromNode(element, descriptor, ref column));
            }
            if (node.LogicalType is ParquetSharp.MapLogicalType && group.Fields.Length == 1 && group.Fields[0] is ParquetSharp.Schema.GroupNode keyValue && keyValue.Fields.Length == 2)
            {
                Field key = FromNode(keyValue.Fields[0], descriptor, ref column);
                Field value = FromNode(keyValue.Fields[1], descriptor, ref column);
                return new MapField(node.Name, key, value);
            }
            List<Field> fields = new List<Field>();
            foreach (ParquetSharp.Schema.Node child in group.Fields)
            {
                fields.Add(FromNode(child, descriptor, ref column));
            }
            return new StructField(node.Name, fields);
        }
    }

    // A leaf column.
    public class DataField : Field
    {
        internal DataField(string name, int columnIndex, int maxDefinitionLevel, int maxRepetitionLevel)
            : base(name)
        {
            ColumnIndex = columnIndex;
            MaxDefinitionLevel = maxDefinitionLevel;
            MaxRepetitionLevel = maxRepetitionLevel;
        }

        internal int ColumnIndex { get; private set; }

        public int MaxDefinitionLevel { get; private set; }

        public int MaxRepetitionLevel { get; private set; }
    }

    // A group of fields.
    public class StructField : Field
    {
        internal StructField(string name, IReadOnlyList<Field> fields)
            : base(name)
        {
            Fields = fields;
        }

        public IReadOnlyList<Field> Fields { get; private set; }
    }

    // A list; Item is the element field.
    public class ListField : Field
    {
        internal ListField(string name, Field item)
            : base(name)
        {
            Item = item;
        }

        public Field Item { get; private set; }
    }

    // A map of key and value fields.
    public class MapField : Field
    {
        internal MapField(string name, Field key, Field value)
            : base(name)
        {
            Key = key;
            Value = value;
        }

        public Field Key { get; private set; }

        public Field Value { get; private set; }
    }

    // The file's top-level fields.
    public class ParquetSchema
    {
        private ParquetSchema(IReadOnlyList<Field> fields)
        {
            Fields = fields;
        }

        public IReadOnlyList<Field> Fields { get; private set; }

        internal static ParquetSchema FromDescriptor(ParquetSharp.SchemaDescriptor descriptor)
        {
            int column = 0;
            List<Field> fields = new List<Field>();
            foreach (ParquetSharp.Schema.Node node in ((ParquetSharp.Schema.GroupNode)descriptor.SchemaRoot).Fields)
            {
                fields.Add(Field.FromNode(node, descriptor, ref column));
            }
            return new ParquetSchema(fields);
        }
    }
}

namespace Parquet.Data
{
    // A column's values in Parquet.Net's shape. Without repetition: Data holds one value per row (null where undefined),
    // DefinedData only the defined ones, DefinitionLevels one level per row. With repetition: one entry per value
    // (an empty or null list is one null entry), RepetitionLevels 0 where a row starts.
    public class DataColumn
    {
        private DataColumn(DataField field)
        {
            Field = field;
        }

        public DataField Field { get; private set; }

        public Array Data { get; private set; }

        public Array DefinedData { get; private set; }

        public int[] DefinitionLevels { get; private set; }

        public int[] RepetitionLevels { get; private set; }

        public bool HasDefinitions
        {
            get { return Field.MaxDefinitionLevel > 0; }
        }

        public bool HasRepetitions
        {
            get { return Field.MaxRepetitionLevel > 0; }
        }

        public int NumValues
        {
            get { return Data.Length; }
        }

        internal static DataColumn FromRows(DataField field, Array rows)
        {
            DataColumn column = new DataColumn(field);
            if (field.MaxRepetitionLevel == 0)
            {
                column.Data = rows;
                column.DefinitionLevels = new int[rows.Length];
                List<object> defined = new List<object>();
                for (int i = 0; i < rows.Length; i++)
                {
                    object value = rows.GetValue(i);
                    if (value != null)
                    {
                        column.DefinitionLevels[i] = field.MaxDefinitionLevel;
                        defined.Add(value);
                    }
                }
                column.DefinedData = defined.ToArray();
                return column;
            }
            List<object> values = new List<object>();
            List<int> repetitions = new List<int>();
            foreach (object row in rows)
            {
                Array items = row as Array;
                if (items == null || items.Length == 0)
                {
                    values.Add(null);
                    repetitions.Add(0);
                    continue;
                }
                for (int i = 0; i < items.Length; i++)
                {
                    values.Add(items.GetValue(i));
                    repetitions.Add(i == 0 ? 0 : 1);
                }
            }
            column.Data = values.ToArray();
            column.RepetitionLevels = repetitions.ToArray();
            column.DefinitionLevels = values.Select(value => value == null ? 0 : field.MaxDefinitionLevel).ToArray();
            column.DefinedData = values.Where(value => value != null).ToArray();
            return column;
        }
    }
}
