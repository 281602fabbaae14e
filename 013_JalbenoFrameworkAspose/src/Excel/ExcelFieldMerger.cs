/*
 * Fills an Excel workbook read from a stream with values from an IConverter, using named
 * single-cell ranges and, in single-record mode, also Aspose smart markers of the form "&=$field".
 * MergeFile loads the license and workbook, then either fills the loaded workbook for the
 * converter's first record or, for every record, refills the model and appends a copy of the
 * chosen sheet to a new output workbook, stacking the copies down each sheet. A field name may
 * begin with the sheet name and may end with parameters starting at "§"; both are split off, and
 * the parameters become converter field settings. Errors from all records are gathered and thrown
 * together at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using Aspose.Cells;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Range = Aspose.Cells.Range;

namespace Jalbeno.Framework.Aspose.Excel
{
  public class ExcelFieldMerger
  {
    private readonly IConverter m_converter;
    private readonly Stream m_inputStream;

    public ExcelFieldMerger(IConverter converter, Stream inputStream)
    {
      m_converter = converter;
      m_inputStream = inputStream;
    }

    /// <summary>
    /// When true, MergeFile fills the loaded workbook itself from one record; when false, it builds
    /// a new workbook holding one copy per record.
    /// </summary>
    public bool MailMergeInSource { get; set; }

    public Workbook MergeFile()
    {
      AsposeTools.LoadLicense();

      Workbook data = new(m_inputStream);
      StringBuilder errors = new StringBuilder();
      Workbook rtn;
      if (MailMergeInSource)
      {
        rtn = FillWorkbookForSingleData(data, errors);
      }
      else
      {
        rtn = FillWorkbookForListData(data, errors);
      }

      // Errors are checked only after all records have run, so any failure discards the whole
      // result and reports every message at once.
      if (errors.Length > 0)
      {
        throw new ApplicationException(errors.ToString());
      }

      return rtn;
    }

    private Workbook FillWorkbookForListData(Workbook model, StringBuilder errors)
    {
      Workbook output = new Workbook();
      // A new Workbook starts with a default sheet, so clearing it leaves the output holding only
      // the sheets copied from the model.
      output.Worksheets.Clear();
      CreateWorksheets(model, output);

      // Maps each model sheet to the next free output row on its copy, so successive records for
      // the same sheet land one below another.
      Dictionary<Worksheet, int> startRows = new Dictionary<Worksheet, int>();

      while (m_converter.MoveNext())
      {
        try
        {
          FillCellsViaRangeName(model);
        }
        catch (ApplicationException ex)
        {
          errors.AppendLine(ex.Message);
        }

        // The copy is made even when filling failed, so that record still takes up a block of
        // rows.
        CreateOutputRange(model, output, startRows);
      }

      return output;
    }

    private Workbook FillWorkbookForSingleData(Workbook model, StringBuilder errors)
    {
      if (m_converter.MoveNext())
      {
        try
        {
          FillCellsViaRangeName(model);
          FillCellsViaSmartMarkers(model);
        }
        catch (ApplicationException ex)
        {
          errors.AppendLine(ex.Message);
        }
      }

      return model;
    }

    /// <summary>
    /// Uses the sheet named by the record's "sheetname" value, or else the first sheet, and returns
    /// if no such sheet exists. For a model sheet of 10 used rows, the first record goes to rows 0
    /// to 9 and the second to rows 10 to 19.
    /// </summary>
    private void CreateOutputRange(Workbook model, Workbook output, Dictionary<Worksheet, int> startRows)
    {
      Worksheet wsIn;
      if (!m_converter.GetValue("sheetname", out string sheetName))
      {
        wsIn = model.Worksheets[0];
      }
      else
      {
        wsIn = model.Worksheets[sheetName];
      }

      if (wsIn == null)
      {
        return;
      }

      Worksheet wsOut = output.Worksheets[wsIn.Name];
      int rowCount = wsIn.Cells.MaxRow + 1;
      int colCount = wsIn.Cells.MaxColumn + 1;

      if (!startRows.ContainsKey(wsIn))
      {
        startRows.Add(wsIn, 0);
      }

      var sourceRange = wsIn.Cells.CreateRange(0, 0, rowCount, colCount);
      var destRange = wsOut.Cells.CreateRange(startRows[wsIn], 0, rowCount, colCount);
      destRange.Copy(sourceRange);

      for (int i = 0; i < rowCount; i++)
      {
        // Row heights are set at the shifted row index, so each copied block keeps the model's
        // heights.
        wsOut.Cells.SetRowHeight(i + startRows[wsIn], wsIn.Cells.GetRowHeight(i));
      }

      // With start row 10, MaxRow 9 and MaxColumn 3, this builds "A11:F20". It is added to the
      // existing print area with a comma as the separator.
      wsOut.PageSetup.PrintArea = wsOut.PageSetup.PrintArea.Add(
        "A" + CellsHelper.RowIndexToName(startRows[wsIn]) + ":" + CellsHelper.ColumnIndexToName(wsIn.Cells.MaxColumn + 2) +
        CellsHelper.RowIndexToName(wsIn.Cells.MaxRow + startRows[wsIn]), ",");

      startRows[wsIn] += rowCount;
    }

    /// <summary>
    /// Each output sheet gets the model sheet's name, paper size, orientation and column widths.
    /// Its PrintArea starts as an empty string, so CreateOutputRange always has a value to add to.
    /// </summary>
    private void CreateWorksheets(Workbook model, Workbook output)
    {
      foreach (Worksheet wsIn in model.Worksheets)
      {
        int colCount = wsIn.Cells.MaxColumn + 1;
        Worksheet wsOut = output.Worksheets.Add(wsIn.Name);
        wsOut.PageSetup.PaperSize = wsIn.PageSetup.PaperSize;
        wsOut.PageSetup.Orientation = wsIn.PageSetup.Orientation;

        for (int col = 0; col < colCount; col++)
        {
          wsOut.Cells.SetColumnWidth(col, wsIn.Cells.GetColumnWidth(col));
        }

        if (wsOut.PageSetup.PrintArea == null)
        {
          wsOut.PageSetup.PrintArea = string.Empty;
        }

        SetWorksheetPageSize(wsIn, wsOut);
      }
    }

    /// <summary>
    /// Sets the output sheet's zoom from the model sheet's content height and its paper height.
    /// Sheets with no cells keep the default zoom.
    /// </summary>
    private static void SetWorksheetPageSize(Worksheet ws, Worksheet wsOut)
    {
      wsOut.PageSetup.FitToPagesWide = 0; // nur an max. Seitenbreite anpassen
      wsOut.PageSetup.FitToPagesTall = 0; // nur an max. Seitenhöhe anpassen
      wsOut.HorizontalPageBreaks.Clear();

      if ((ws.Cells.MaxRow == -1) || (ws.Cells.MaxColumn == -1))
      {
        return;
      }

      // Zell-Range erstellen
      Range modelRange = ws.Cells.CreateRange("A1", CellsHelper.CellIndexToName(ws.Cells.MaxRow, ws.Cells.MaxColumn));

      // Zellenhöhe bestimmen
      double cellHeightInch = 0;
      for (int i = 0; i < modelRange.RowCount; i++)
      {
        // The sum covers every used row from the first, giving the content height in inches.
        cellHeightInch += ws.Cells.GetRowHeightInch(i + modelRange.FirstRow);
      }

      // Hoehe in Millimeter aus aktueller Druckereinstellung Hochformat bestimmen
      PaperKind pk = PaperKind.A4;
      // Drops the first five characters of the paper size text and compares the rest with each
      // PaperKind name. The loop does not stop at a match, and A4 is used when no name matches.
      foreach (KeyValuePair<PaperKind, string> enumerablePkei in ts_Tools.EnumToList<PaperKind>())
      {
        if (enumerablePkei.Value == ws.PageSetup.PaperSize.ConvertToString().Substring(5))
        {
          pk = enumerablePkei.Key;
        }
      }

      PaperSize ps = ts_Convert.GetPaperSizeByPaperKind(pk);
      int paperHeight = (int)ts_Convert.HundredthsOfInchToMillimeters(ps.Height);

      // In landscape the paper's width is the vertical extent, so it replaces the height.
      if (ws.PageSetup.Orientation == PageOrientationType.Landscape)
      {
        paperHeight = (int)ts_Convert.HundredthsOfInchToMillimeters(ps.Width);
      }

      // The zoom is the paper height as a percentage of the content height. For 148.5 mm of rows
      // on a 297 mm portrait A4 sheet this gives 200. Values outside 10 to 400 leave the zoom
      // unchanged.
      int fitPercent = (int)((paperHeight / ts_Convert.InchToMillimeters(cellHeightInch)) * 100);
      if (fitPercent >= 10 && fitPercent <= 400)
      {
        wsOut.PageSetup.Zoom = fitPercent;
      }
    }

    /// <summary>
    /// With no "sheetname" value the prefix is empty, so every workbook name is a candidate.
    /// </summary>
    private void FillCellsViaRangeName(Workbook model)
    {
      if (!m_converter.GetValue("sheetname", out string sheetName))
      {
        sheetName = string.Empty;
      }

      foreach (Name nameRange in model.Worksheets.Names)
      {
        FillSheet(nameRange, sheetName);
      }
    }

    /// <summary>
    /// Only variable markers ("&amp;=$") are handled. With a sheet name set, a marker whose field
    /// does not begin with that name is left without a data source.
    /// </summary>
    private void FillCellsViaSmartMarkers(Workbook model)
    {
      if (!m_converter.GetValue("sheetname", out string sheetName))
      {
        sheetName = string.Empty;
      }

      WorkbookDesigner designer = new WorkbookDesigner(model);
      foreach (string marker in designer.GetSmartMarkers())
      {
        if (marker.StartsWith("&=$"))
        {
          string field = marker.Substring(3);
          if (!string.IsNullOrEmpty(sheetName) && !field.StartsWith(sheetName, StringComparison.InvariantCultureIgnoreCase))
          {
            continue;
          }

          GetFieldNameAndParameter(sheetName, field, out string fieldName, out string fieldParameters);
          IConverterFieldSetting? sett;
          GetConverterFieldAndSettings(fieldName, fieldParameters, out sett);
          m_converter.GetValue(fieldName, out string converted, string.Empty, sett);
          // The data source is keyed by the full field text, including the sheet prefix and
          // parameters, so it matches the marker as written.
          designer.SetDataSource(field, converted);
        }
      }

      designer.Process(true);
    }

    /// <summary>
    /// Only names that refer to exactly one range of one cell are filled. The converted value is
    /// written into that cell as a string.
    /// </summary>
    private void FillSheet(Name nameRange, [NotNull] string sheetName)
    {
      if ((nameRange.GetRanges() == null) || (nameRange.GetRanges().Length != 1))
      {
        return;
      }

      Range range = nameRange.GetRanges()[0];
      if ((range.ColumnCount != 1) || (range.RowCount != 1))
      {
        return;
      }

      string fieldName = nameRange.Text;
      if (!string.IsNullOrEmpty(sheetName) && !fieldName.StartsWith(sheetName, StringComparison.InvariantCultureIgnoreCase))
      {
        return;
      }

      GetFieldNameAndParameter(sheetName, fieldName, out string converterFieldName, out string fieldParams);
      IConverterFieldSetting? sett;
      GetConverterFieldAndSettings(converterFieldName, fieldParams, out sett);

      m_converter.GetValue(converterFieldName, out string converted, string.Empty, sett);
      range.Worksheet.Cells[range.FirstRow, range.FirstColumn].PutValue(converted);
    }

    /// <summary>
    /// If the converter knows the field and its SettingsType is neither null nor
    /// FieldConverterParameters, an instance is made through its parameterless constructor and the
    /// parsed parameters go into its Settings. Otherwise the parameters themselves are the setting.
    /// </summary>
    private IConverterField? GetConverterFieldAndSettings(string fieldName, string fieldParameters, out IConverterFieldSetting? sett)
    {
      //FieldConverterParameters is Standard
      sett = null;

      if (m_converter.Fields.TryGetValue(fieldName, out var converterField) && (converterField.SettingsType != null && converterField.SettingsType != typeof(FieldConverterParameters)))
      {
        //set settings to converterField
        var constructor = converterField.SettingsType.GetConstructor(Type.EmptyTypes);
        sett = (IConverterFieldSetting)constructor.Invoke(null);
        sett.Settings = new FieldConverterParameters(fieldParameters);

        return converterField;
      }

      //FieldConverterParameters is Standard
      sett = new FieldConverterParameters(fieldParameters);
      return converterField;
    }

    /// <summary>
    /// With sheet "Tab1" and field "Tab1Amount§N2", fieldName is "Amount" and fieldParameters is
    /// "§N2", keeping the "§". Without "§", the rest is the name and the parameters are empty.
    /// </summary>
    private static void GetFieldNameAndParameter(string sheet, string field, out string fieldName, out string fieldParameters)
    {
      string f = field.Substring(sheet.Length);
      int index = f.IndexOf("§", StringComparison.Ordinal);
      if (index < 0)
      {
        index = f.Length;
      }

      fieldName = f.Substring(0, index);
      fieldParameters = string.Empty;
      if (index < f.Length)
      {
        fieldParameters = f.Substring(index);
      }
    }
  }
}
