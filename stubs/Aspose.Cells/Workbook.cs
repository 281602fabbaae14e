// Stand-in for Aspose.Cells.Workbook (paid library, not served). It keeps the sheets and cells set through it; saving
// writes the workbook as text (WorkbookText: a sheet's name line, then one line a row, cells split by tabs, sheets
// split by \f), and loading reads that text back.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Cells.Properties;

namespace Aspose.Cells
{
    public class Workbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
            Worksheets.Add("Sheet1");
        }

        public Workbook(string file)
        {
            Worksheets = new WorksheetCollection(this);
            WorkbookText.Read(this, File.ReadAllText(file, Encoding.UTF8));
            FileName = file;
        }

        public Workbook(Stream stream)
        {
            Worksheets = new WorksheetCollection(this);
            WorkbookText.Read(this, new StreamReader(stream, Encoding.UTF8).ReadToEnd());
        }

        public WorksheetCollection Worksheets { get; }
        public string FileName { get; set; }
        public BuiltInDocumentPropertyCollection BuiltInDocumentProperties { get; } = new BuiltInDocumentPropertyCollection();
        public Color[] Colors { get; } = Enumerable.Range(0, 56).Select(i => Color.White).ToArray();

        public Style CreateStyle() => new Style();

        public void ChangePalette(Color color, int index) => Colors[index] = color;

        // The stand-in keeps formulas as text and computes none of them.
        public void CalculateFormula() { }

        public void ImportXml(string url, string sheetName, int row, int col) => Worksheets[sheetName].Cells[row, col].PutValue(File.ReadAllText(url));

        public void Save(string fileName) => Save(fileName, SaveFormat.Auto);

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var stream = File.Create(fileName)) Save(stream, saveFormat);
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            var bytes = Encoding.UTF8.GetBytes(WorkbookText.Write(this));
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
