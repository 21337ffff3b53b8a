/*
 * Defines the shared holder for input bytes and the result table, plus a Parquet reader that fills
 * that table from the first row group only. Execute flattens the schema into leaf columns, reads
 * each column, and scatters its values into a grid with one list per row and column. Cells holding
 * several values are then joined with commas. Map columns read their key and value leaves together
 * and produce key?value pairs. Release only tests whether the bytes open as Parquet.
 */
using Parquet;
using Parquet.Data;
using Parquet.Schema;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;

/// <summary>
/// 处理文件数据，结果为二维字符串表，第一行为列名
/// </summary>
internal abstract class DocumentBase : BaseRequest
{
  /// <summary>
  /// Input bytes that Execute in each subclass reads; the CSV path may overwrite bytes in place.
  /// </summary>
  public byte[] Data;
  /// <summary>
  /// Result table, which stays empty until Execute fills it; row 0 holds the column names.
  /// </summary>
  public string[][] Rows = new string[][]{ };

  /// <summary>
  /// 获取处理的类型
  /// </summary>
  /// <returns></returns>
  protected override string BuildName()
  {
    return "parquet";
  }

  public DocumentBase(byte[] data)
  {
    Data = data;
  }
}

/// <summary>
/// 处理parquet文件，只展示第一个数据chunk(group)
/// 复杂的列格式（嵌套结构、数组、字典）按照扁平化处理
/// 单元格中如果是类似数组等情况，会进行合并文本处理
/// </summary>
internal sealed class ParquetDocument : DocumentBase
{
  /// <summary>
  /// 获取处理的类型
  /// </summary>
  /// <returns></returns>
  protected override string BuildName()
  {
    return "检查parquet文件";
  }

  public ParquetDocument(byte[] data) : base(data)
  {
  }

  /// <summary>
  /// 检查数据是否可以作为parquet文件读取
  /// </summary>
  public bool Release()
  {
    // Any exception while opening, including one from malformed bytes, yields false instead of
    // propagating.
    try
    {
      using var stream = new MemoryStream(Data);
      using var reader = ParquetReader.CreateAsync(stream, null, true).GetAwaiter().GetResult();

      // Schema属性本身就足以检查文件结构
      return reader.Schema != null;
    }
    catch
    {
      return false;
    }
  }

  public override void Execute()
  {
    if (CommonExtensions.IsNullOrEmpty(Data)) return;

    using var stream = new MemoryStream(Data);
    using var reader = ParquetReader.CreateAsync(stream, null, true).GetAwaiter().GetResult();
    var schema = reader.Schema;

    // Only row group 0 is opened, so rows in later groups never reach Rows; its RowCount, cast to
    // int, sizes both Rows and the cell grid.
    using var groupReader = reader.OpenRowGroupReader(0);
    // 先获取当前chunk的全部列名，并塞入到行为数组中
    var dfList = Flat(schema.Fields);
    // 获取chunk表格的行数
    var numRows = (int)groupReader.RowCount;
    // 计算行数，并创建二维数组
    Rows = new string[numRows + 1][];
    // Row 0 holds each flattened column's Path. A cell list stays null when nothing was added to
    // it, and such a cell becomes an empty string when the rows are built.
    Rows[0] = dfList.Select(x => x.Path).ToArray();

    // 填充数据
    var tempResult = new List<string>[numRows, dfList.Count];
    #region 填充每一列的数据，填充为tempResult
    for (var columnIndex = 0; columnIndex < dfList.Count; columnIndex++)
    {
      var df = dfList[columnIndex];

      // A map produces a single output column whose cells are filled from its separate key and
      // value leaves.
      if (df.IsMapEntry)
      {
        var keyDF = df.KeyColumn;
        var keyColumn = groupReader.ReadColumnAsync(keyDF.Field).GetAwaiter().GetResult();
        var dataDF = df.ValueColumn;
        var dataColumn = groupReader.ReadColumnAsync(dataDF.Field).GetAwaiter().GetResult();
        // 填充数据，填充数据时自动会把key数据列填充 ? 数据列格式，比如 a?b
        FillDataRecursion(keyColumn, dataColumn, tempResult, columnIndex, numRows);
      }
      else
      {
        var column = groupReader.ReadColumnAsync(df.Field).GetAwaiter().GetResult();
        df.Data = column;
        FillDataNormal(column, tempResult, columnIndex, numRows);
      }
    }
    #endregion
    #region 生成结果集，填充到result
    for (var t = 0; t < numRows; t++)
    {
      Rows[t + 1] = new string[dfList.Count];
      for (var u = 0; u < dfList.Count; u++)
      {
        // 使用逗号分割多个值
        if (tempResult[t, u] != null)
          Rows[t + 1][u] = string.Join(",", tempResult[t, u]!);
        else
          Rows[t + 1][u] = "";
      }
    }
    #endregion

  }
  /// <summary>
  /// 将列基础数据列数据填充到tempResult中,内部列数据可能会存储多个到相同index
  /// </summary>
  /// <param name="dataColumn"></param>
  /// <param name="tempResult"></param>
  /// <param name="columnIndex"></param>
  /// <param name="numRows"></param>
  private void FillDataNormal(DataColumn dataColumn, List<string>[,] tempResult, int columnIndex, int numRows)
  {
    object memoryData;
    if (dataColumn.HasRepetitions)
    {
      // 处理repetition
      var repetitionLevels = dataColumn.RepetitionLevels;
      // Values for one row wait in cacheData until a repetition level of 0 marks the next row, and
      // are then flushed to destIndex. With levels [0,1,0,0,1] and values a,b,c,d,e, the cells
      // become "a,b", "c" and "d,e".
      int destIndex = 0, numValues = dataColumn.NumValues;
      Array data = dataColumn.Data;
      var cacheData = new List<string>();
      for (int srcIndex = 0; srcIndex < numValues; srcIndex++)
      {
        // 为0的时候表示一个新行
        if (repetitionLevels[srcIndex] == 0 && srcIndex != 0)
        {
          if (tempResult[destIndex, columnIndex] == null)
            tempResult[destIndex, columnIndex] = new List<string>();
          tempResult[destIndex, columnIndex].AddRange(cacheData);
          cacheData.Clear();
          destIndex++;
        }
        // 因为定义的是数据类型，使用object可以获取值
        var value = data.Length > srcIndex ? data.GetValue(srcIndex) : null;
        // Null values are dropped and add nothing to the cell's text.
        if (value != null)
        {
          cacheData.Add(TreateToString(value));
        }
      }
      // 最后一组循环完成了，补位操作
      if (cacheData.Count > 0 && destIndex < numRows)
      {
        // The last row has no following level 0 to trigger its flush, so it is written here.
        if (tempResult[destIndex, columnIndex] == null)
          tempResult[destIndex, columnIndex] = new List<string>();
        tempResult[destIndex, columnIndex].AddRange(cacheData);
      }
    }
    else
    {
      // 处理definition
      var definitionLevels = dataColumn.DefinitionLevels;
      Array data;
      // DefinedData holds only the values that are present, so it is indexed by a separate counter
      // that advances only on defined rows.
      if (dataColumn.HasDefinitions && dataColumn.DefinedData != null)
        data = dataColumn.DefinedData;
      else
        data = dataColumn.Data;

      int srcIndex = 0, destIndex = 0;
      while (srcIndex < numRows)
      {
        memoryData = null;
        // With MaxDefinitionLevel 1, levels [1,0,1] and defined values x,y, row 0 gets x, row 1
        // stays empty and row 2 gets y.
        if (dataColumn.HasDefinitions
          && definitionLevels != null
          && definitionLevels.Length > srcIndex)
        {
          // 定义级别低于最大值时该行为空，数据中不占位
          if (definitionLevels[srcIndex] >= dataColumn.Field.MaxDefinitionLevel)
          {
            if (data != null && data.Length > destIndex)
            {
              memoryData = data.GetValue(destIndex);
            }
            destIndex++;
          }
        }
        else if (data != null && data.Length > srcIndex)
        {
          // Without definition levels, each row maps one-to-one onto data.
          memoryData = data.GetValue(srcIndex);
        }

        if (memoryData != null)
        {
          if (tempResult[srcIndex, columnIndex] == null)
            tempResult[srcIndex, columnIndex] = new List<string>();
          tempResult[srcIndex, columnIndex].Add(TreateToString(memoryData));
        }

        srcIndex++;
      }
    }
  }

  /// <summary>
  /// 将列中的key value 数据按 key?value 的格式填充到tempResult
  /// </summary>
  /// <param name="keyColumn"></param>
  /// <param name="dataColumn"></param>
  /// <param name="tempResult"></param>
  /// <param name="columnIndex"></param>
  /// <param name="numRows"></param>
  private void FillDataRecursion(DataColumn keyColumn, DataColumn dataColumn, List<string>[,] tempResult, int columnIndex, int numRows)
  {
    // 处理repetition
    var repetitionLevels = keyColumn.RepetitionLevels;
    object? keyMemoryData;
    object? valueMemoryData;
    Array keyData = keyColumn.Data;
    Array valueData = dataColumn.Data;
    // Key and value leaves are walked by the same index, and the key column's repetition levels
    // decide where each row ends.
    int srcIndex = 0, destIndex = 0, numValues = keyColumn.NumValues;
    // 当前行的key和value，按相同下标对应
    var cacheDataK = new List<string>();
    var cacheDataV = new List<string>();
    for (; srcIndex < numValues; srcIndex++)
    {
      // 为0的时候表示一个新行
      if (repetitionLevels[srcIndex] == 0 && srcIndex != 0)
      {
        if (tempResult[destIndex, columnIndex] == null)
          tempResult[destIndex, columnIndex] = new List<string>();
        for (var i = 0; i < cacheDataK.Count; i++)
        {
          // Pairs at the same index in the two caches are joined as key?value. For example, keys
          // a,b,c with levels [0,1,0] and values 1,2,3 give "a?1,b?2" and then "c?3".
          tempResult[destIndex, columnIndex].Add(cacheDataK[i] + "?" + cacheDataV[i]);
        }
        cacheDataK.Clear();
        cacheDataV.Clear();
        destIndex++;
      }

      keyMemoryData = keyData.Length > srcIndex ? keyData.GetValue(srcIndex) : null;
      // A missing value becomes an empty string, so the pair is kept with an empty value; a
      // missing key drops the pair.
      valueMemoryData = valueData.Length > srcIndex ? valueData.GetValue(srcIndex) : string.Empty;
      if (keyMemoryData != null && valueMemoryData != null)
      {
        cacheDataK.Add(TreateToString(keyMemoryData));
        cacheDataV.Add(TreateToString(valueMemoryData));
      }
    }
    // 最后一组循环完成了，补位操作
    if (cacheDataK.Count > 0 && destIndex < numRows)
    {
      if (tempResult[destIndex, columnIndex] == null)
        tempResult[destIndex, columnIndex] = new List<string>();
      for (var i = 0; i < cacheDataK.Count; i++)
      {
        tempResult[destIndex, columnIndex].Add(cacheDataK[i] + "?" + cacheDataV[i]);
      }
    }

  }
  /// <summary>
  /// 转换数据类型为识别的字符串
  /// </summary>
  /// <param name="memoryData"></param>
  /// <returns></returns>
  private string TreateToString(object? memoryData)
  {
    if (memoryData == null) return null;

    if (memoryData is byte[] binaryData)
    {
      // Bytes that contain any zero are shown as dash-separated hex pairs, such as 01-00-FF;
      // otherwise they are decoded as UTF-8 text.
      return binaryData.Any(b => b == 0)
        ? BitConverter.ToString(binaryData)
        : Encoding.UTF8.GetString(binaryData);
    }
    if (memoryData is Array array)
    {
      // Other arrays are joined with commas, using each element's ToString.
      return string.Join("," , array);
    }

    return memoryData.ToString();
  }

  /// <summary>
  /// 扁平化处理，因为parquet中会出现复杂的格式，类似map和数组都会出现节点的隐藏
  /// </summary>
  /// <param name="fields"></param>
  /// <returns>扁平的数组结构</returns>
  private List<ColumnInfo> Flat(IReadOnlyList<Field> fields, string parent = "")
  {
    // 本没结构也需要持有父节点名称
    var dataFields = new List<ColumnInfo>();
    // Recursively turns the schema tree into leaf columns whose Path is the dot-joined chain of
    // field names. A struct a holding b gives a.b, and a list l adds l.item plus its item's name.
    // A map yields one entry whose key and value sit under name.key_value.key and
    // name.key_value.value. Unknown field kinds throw.
    foreach (var field in fields)
    {
      string name = string.IsNullOrEmpty(parent) ? field.Name : parent + "." + field.Name;
      if (field is DataField df)
      {
        dataFields.Add(
          new ColumnInfo()
          {
            Path = name, Field = df
          }
        );
      }
      // 嵌套结构
      else if (field is StructField sf)
      {
        dataFields.AddRange(Flat(sf.Fields, name));
      }
      // 数组结构如 a:[0,1]，会有列名叫item，用来承载数据
      else if (field is ListField lf)
      {
        dataFields.AddRange(Flat(new List<Field>(){lf.Item}, name + ".item"));
      }
      // 可迭代字典的情况，数据结构 key value pair
      else if (field is MapField mf)
      {
        ColumnInfo dataFieldNode;
        dataFieldNode = new ColumnInfo()
        {
          Path = name,
          IsMapEntry = true,
          KeyColumn = GetDataFieldNode(mf.Key, name + ".key_value.key"),
          ValueColumn = GetDataFieldNode(mf.Value, name + ".key_value.value")
        };
        dataFields.Add(dataFieldNode);
      }
      else
      {
        throw new Exception("出现了一个本程序不能解析的列定义");
      }
    }

    return dataFields;
  }

  /// <summary>
  /// Map keys and values must be plain data fields; a struct, a list or any other kind throws,
  /// which stops the flattening in Execute.
  /// </summary>
  private ColumnInfo GetDataFieldNode(Field field, string realName)
  {
    // 碰巧DataField自己就直接可以对应数据列，可以针对数据列填充
    if (field is DataField df) return new ColumnInfo()
    {
      Path = realName, Field = df
    };
    // 上面key只可能是原始类型，即为DataField，以及下方错误处理
    if (field is StructField) throw new Exception("MapField中Key类型不能为StructField");
    if (field is ListField) throw new Exception("MapField中Key类型不能为ListField");
    throw new Exception("未处理MapField合法Key类型");
  }

  /// <summary>
  /// One flattened output column: either a leaf with its Path and Field, or a map entry with
  /// IsMapEntry set and KeyColumn and ValueColumn pointing at its two leaves. Data keeps the column
  /// read for a non-map leaf.
  /// </summary>
  private class ColumnInfo
  {
    public string Path;
    public DataField Field;
    public bool IsMapEntry;
    public ColumnInfo KeyColumn;
    public ColumnInfo ValueColumn;
    public DataColumn Data;
  }
}
