/*
 * Parses Data as delimited text into Rows, with header names first. One reader over Data is
 * rewound several times: to decide whether to skip the first line, to inspect the header line, and
 * finally for CsvHelper to parse from the chosen offset.
 */
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// 处理csv文件，结果第一行为列名
/// </summary>
internal sealed class CsvDocument : DocumentBase
{
  /// <summary>
  /// 获取处理的类型
  /// </summary>
  /// <returns></returns>
  protected override string BuildName()
  {
    return ResourceStrings.GetString(108032);
  }

  public CsvDocument(byte[] data) : base(data)
  {
  }

  public override void Execute()
  {
    if (CommonExtensions.IsNullOrEmpty(Data)) return;

    using var stream = new MemoryStream(Data);
    using var reader = new StreamReader(stream);
    var line = reader.ReadLine()?.Trim();
    var offset = 0;
    // 第一行满足条件时跳过第一行
    if (line.StartsWith(ResourceStrings.GetString(107843)))
    {
      // Offset is the byte after the first newline; when there is no newline, IndexOf gives -1 and
      // offset stays 0.
      offset = Array.IndexOf(Data, (byte)'\n', 0) + 1;
    }

    // Seek alone leaves already-buffered text in the reader, so DiscardBufferedData is what makes
    // the next ReadLine start at offset.
    reader.BaseStream.Seek(offset, SeekOrigin.Begin);
    reader.DiscardBufferedData();
    line = reader.ReadLine().Trim();
    var quote = ResourceStrings.GetString(107854);
    // 列名行整体被一对引号包住时，把这对引号替换为空格
    if (line.StartsWith(quote) && line.EndsWith(quote) && !line.Trim('"').Contains(quote))
    {
      var start = Array.IndexOf(Data, (byte)'"', 0);
      var end = Array.IndexOf(Data, (byte)'"', start + 1);
      if (start >= 0 && end > start)
      {
        // Writing into Data changes what the stream returns, because the MemoryStream reads from
        // this same array; that is why the reader is rewound and its buffer dropped again below.
        Data[start] = (byte)' ';
        Data[end] = (byte)' ';
      }
    }

    reader.BaseStream.Seek(offset, SeekOrigin.Begin);
    reader.DiscardBufferedData();
    var config = new CsvConfiguration(CultureInfo.InvariantCulture)
    {
      HasHeaderRecord = true,
      DetectDelimiter = true,
      MissingFieldFound = null,
      BadDataFound = null
    };
    using var csv = new CsvReader(reader, config, false);
    using var dataReader = new CsvDataReader(csv, null);

    // Row 0 holds the header names, and every following record becomes a row of FieldCount
    // strings.
    var rows = new List<string[]> { new string[dataReader.FieldCount] };
    for (var i = 0; i < dataReader.FieldCount; i++)
    {
      rows[0][i] = dataReader.GetName(i);
    }
    while (dataReader.Read())
    {
      var row = new string[dataReader.FieldCount];
      for (var i = 0; i < dataReader.FieldCount; i++)
      {
        row[i] = dataReader[i].ToString();
      }
      rows.Add(row);
    }
    Rows = rows.ToArray();
  }
}
