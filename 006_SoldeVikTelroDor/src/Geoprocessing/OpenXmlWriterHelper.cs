/*
 * Builds parts of an xlsx workbook through the Open XML SDK: a stylesheet with a few number-format
 * cell styles, streamed cell elements, and a shared string table. WriteCellValueSax writes one
 * cell to an OpenXmlWriter after escaping characters that XML cannot carry. For shared-string
 * cells it records each distinct text, with its index, in a dictionary kept on the instance.
 * CreateShareStringPart later writes those recorded strings as the workbook's shared string part,
 * so it has to run after every cell has been written. SaveCustomStylesheet extends a default
 * stylesheet and attaches it as the styles part, taking number-format ids from a counter that is
 * also kept on the instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using SoldeVik.TelroDor.Internal;
using Spreadsheet = DocumentFormat.OpenXml.Spreadsheet;
namespace SoldeVik.TelroDor.Geoprocessing
{
  public class OpenXmlWriterHelper
  {
    /// <summary>
    /// Number of distinct shared strings recorded so far; it is also the index given to the next
    /// new string.
    /// </summary>
    private int sharedStringCount;
    /// <summary>
    /// Maps each distinct shared-string text to its zero-based position in the shared string table.
    /// </summary>
    private readonly Dictionary<string, int> sharedStrings = new Dictionary<string, int>();
    /// <summary>
    /// Next custom number-format id. It starts at 165, above the ids reserved for built-in formats,
    /// and rises by one per format created, across every stylesheet this instance saves.
    /// </summary>
    private uint nextNumberFormatId = 165;

    /// <summary>
    /// Builds the minimal stylesheet that later indices refer to: one font, the two fills kept at
    /// indices 0 (none) and 1 (gray125), one empty border, and one style format and one cell format
    /// that both point at index 0. It also adds an empty numbering-format list and the Normal cell
    /// style.
    /// </summary>
    private static Spreadsheet.Stylesheet CreateDefaultStylesheet()
    {
      Spreadsheet.Stylesheet stylesheet1 = new Spreadsheet.Stylesheet();
      Spreadsheet.Fonts fonts = new Spreadsheet.Fonts(new OpenXmlElement[1]
      {
        (OpenXmlElement) new Spreadsheet.Font() {
          FontName = new Spreadsheet.FontName() { Val = "Calibri" },
          FontSize = new Spreadsheet.FontSize() { Val = 11.0 }
        }
      });
      // Each Count is set from the child count after the children are in place, so the count
      // matches what is written.
      fonts.Count = new UInt32Value((uint) fonts.ChildElements.Count);
      Spreadsheet.Fills fills = new Spreadsheet.Fills();
      Spreadsheet.Fill fill = new Spreadsheet.Fill();
      Spreadsheet.PatternFill patternFill = new Spreadsheet.PatternFill()
      {
        PatternType = Spreadsheet.PatternValues.None
      };
      fill.AppendChild<Spreadsheet.PatternFill>(patternFill);
      fills.AppendChild<Spreadsheet.Fill>(fill);
      Spreadsheet.Fill fill2 = new Spreadsheet.Fill();
      Spreadsheet.PatternFill patternFill2 = new Spreadsheet.PatternFill()
      {
        PatternType = Spreadsheet.PatternValues.Gray125
      };
      fill2.AppendChild<Spreadsheet.PatternFill>(patternFill2);
      fills.AppendChild<Spreadsheet.Fill>(fill2);
      fills.Count = new UInt32Value((uint) fills.ChildElements.Count);
      Spreadsheet.Borders borders = new Spreadsheet.Borders();
      Spreadsheet.Border border = new Spreadsheet.Border();
      border.LeftBorder = new Spreadsheet.LeftBorder();
      border.RightBorder = new Spreadsheet.RightBorder();
      border.TopBorder = new Spreadsheet.TopBorder();
      border.BottomBorder = new Spreadsheet.BottomBorder();
      border.DiagonalBorder = new Spreadsheet.DiagonalBorder();
      borders.Append((OpenXmlElement) border);
      borders.Count = new UInt32Value((uint) borders.ChildElements.Count);
      Spreadsheet.CellFormat cellFormat = new Spreadsheet.CellFormat()
      {
        NumberFormatId = new UInt32Value(0U),
        FontId = new UInt32Value(0U),
        FillId = new UInt32Value(0U),
        BorderId = new UInt32Value(0U)
      };
      Spreadsheet.CellStyleFormats cellStyleFormats = new Spreadsheet.CellStyleFormats(new OpenXmlElement[1]
      {
        (OpenXmlElement) cellFormat
      });
      cellStyleFormats.Count = new UInt32Value((uint) cellStyleFormats.ChildElements.Count);
      Spreadsheet.CellFormat cellFormat2 = new Spreadsheet.CellFormat()
      {
        NumberFormatId = new UInt32Value(0U),
        FontId = new UInt32Value(0U),
        FillId = new UInt32Value(0U),
        BorderId = new UInt32Value(0U),
        FormatId = new UInt32Value(0U)
      };
      Spreadsheet.CellFormats cellFormats = new Spreadsheet.CellFormats();
      cellFormats.Append((OpenXmlElement) cellFormat2);
      cellFormats.Count = new UInt32Value((uint) cellFormats.ChildElements.Count);
      Spreadsheet.NumberingFormats numberingFormats = new Spreadsheet.NumberingFormats();
      // Left empty here; SaveCustomStylesheet appends to this list and recomputes Count
      // afterwards.
      numberingFormats.Count = new UInt32Value((uint) numberingFormats.ChildElements.Count);
      // Children are appended in the order the schema's sequence requires: numFmts, fonts, fills,
      // borders, cellStyleXfs, cellXfs, cellStyles, dxfs, tableStyles. Reordering them gives an
      // invalid styles part.
      stylesheet1.Append((OpenXmlElement) numberingFormats);
      stylesheet1.Append((OpenXmlElement) fonts);
      stylesheet1.Append((OpenXmlElement) fills);
      stylesheet1.Append((OpenXmlElement) borders);
      stylesheet1.Append((OpenXmlElement) cellStyleFormats);
      stylesheet1.Append((OpenXmlElement) cellFormats);
      Spreadsheet.CellStyles cellStyles = new Spreadsheet.CellStyles(new OpenXmlElement[1]
      {
        (OpenXmlElement) new Spreadsheet.CellStyle()
        {
          Name = "Normal",
          FormatId = new UInt32Value(0U),
          BuiltinId = new UInt32Value(0U)
        }
      });
      cellStyles.Count = new UInt32Value((uint) cellStyles.ChildElements.Count);
      stylesheet1.Append((OpenXmlElement) cellStyles);
      stylesheet1.Append((OpenXmlElement) new Spreadsheet.DifferentialFormats()
      {
        Count = new UInt32Value(0U)
      });
      Spreadsheet.TableStyles tableStyles = new Spreadsheet.TableStyles()
      {
        Count = new UInt32Value(0U),
        DefaultTableStyle = "TableStyleMedium2",
        DefaultPivotStyle = "PivotStyleLight16"
      };
      stylesheet1.Append((OpenXmlElement) tableStyles);
      return stylesheet1;
    }

    /// <summary>
    /// Extends the default stylesheet so the cell format indices are 0 for the default, 1 for the
    /// added font, and 2, 3 and 4 for the three number formats in the order they are created. On a
    /// fresh instance those three use numFmt ids 165, 166 and 167. Each call adds a new styles part
    /// to the given workbook part.
    /// </summary>
    public virtual void SaveCustomStylesheet(WorkbookPart workbookPart)
    {
      Spreadsheet.Stylesheet stylesheet = CreateDefaultStylesheet();
      Spreadsheet.Fonts fonts = stylesheet.Fonts;
      Spreadsheet.Font font = new Spreadsheet.Font()
      {
        Color = new Spreadsheet.Color(),
        FontName = new Spreadsheet.FontName() { Val = StringDecoder.Decode("", 58236) },
        FontSize = new Spreadsheet.FontSize() { Val = 11.0 }
      };
      // The added font lands at index 1, after the default font, which is why the cell format
      // below uses FontId 1.
      fonts.Append((OpenXmlElement) font);
      fonts.Count = new UInt32Value((uint) fonts.ChildElements.Count);
      Spreadsheet.Fills fills1 = stylesheet.Fills;
      Spreadsheet.Fill fill1 = new Spreadsheet.Fill();
      Spreadsheet.PatternFill patternFill1 = new Spreadsheet.PatternFill()
      {
        PatternType = Spreadsheet.PatternValues.Solid
      };
      Spreadsheet.ForegroundColor foregroundColor = new Spreadsheet.ForegroundColor()
      {
        Rgb = new HexBinaryValue("FFFF0000")
      };
      patternFill1.ForegroundColor = foregroundColor;
      fill1.PatternFill = patternFill1;
      // The solid fill is appended after the two default fills, at index 2.
      fills1.AppendChild<Spreadsheet.Fill>(fill1);
      fills1.Count = new UInt32Value((uint) fills1.ChildElements.Count);
      Spreadsheet.CellFormats cellFormats = stylesheet.CellFormats;
      Spreadsheet.CellFormat element1 = new Spreadsheet.CellFormat()
      {
        NumberFormatId = new UInt32Value(0U),
        FontId = new UInt32Value(1U),
        FillId = new UInt32Value(0U),
        BorderId = new UInt32Value(0U),
        FormatId = new UInt32Value(0U)
      };
      element1.ApplyNumberFormat = new DocumentFormat.OpenXml.BooleanValue(true);
      OpenXmlElement element2 = (OpenXmlElement) element1;
      cellFormats.Append(element2);
      // Order matters: cell format 2 gets #,##0.000, 3 gets #,##0 and 4 gets #,##0.0. A styleId
      // passed to WriteCellValueSax selects a format by these positions.
      CreateTextStyle(stylesheet, "#,##0.000");
      CreateTextStyle(stylesheet, "#,##0");
      CreateTextStyle(stylesheet, "#,##0.0");
      Spreadsheet.NumberingFormats numberingFormats = stylesheet.NumberingFormats;
      // Counts are recomputed only after all formats are appended, because CreateTextStyle does
      // not update them.
      numberingFormats.Count = new UInt32Value((uint) numberingFormats.ChildElements.Count);
      cellFormats.Count = new UInt32Value((uint) cellFormats.ChildElements.Count);
      // The stylesheet is assigned to the new part before Save, and Save writes it into that part.
      WorkbookStylesPart part = workbookPart.AddNewPart<WorkbookStylesPart>();
      Spreadsheet.Stylesheet stylesheet2 = stylesheet;
      part.Stylesheet = stylesheet2;
      stylesheet2.Save();
    }

    /// <summary>
    /// Takes the next id from the counter and adds a pair that share it: a numbering format with
    /// the given code and a cell format that refers to it. Example: on a fresh instance the first
    /// call uses id 165 and the next uses 166. Updating the counts is left to the caller.
    /// </summary>
    private void CreateTextStyle(Spreadsheet.Stylesheet stylesheet, string format)
    {
      uint id = nextNumberFormatId;
      ++nextNumberFormatId;
      stylesheet.CellFormats.Append((OpenXmlElement) new Spreadsheet.CellFormat()
      {
        NumberFormatId = new UInt32Value(id),
        FontId = new UInt32Value(0U),
        FillId = new UInt32Value(0U),
        BorderId = new UInt32Value(0U),
        FormatId = new UInt32Value(0U),
        ApplyNumberFormat = new DocumentFormat.OpenXml.BooleanValue(true),
        ApplyProtection = new DocumentFormat.OpenXml.BooleanValue(true)
      });
      stylesheet.NumberingFormats.AppendChild<Spreadsheet.NumberingFormat>(new Spreadsheet.NumberingFormat()
      {
        NumberFormatId = new UInt32Value(id),
        FormatCode = (StringValue) format
      });
    }

    /// <summary>
    /// Streams the recorded strings into a new shared string part, with one item per dictionary
    /// entry and each item holding only its text. No part is added when nothing was recorded.
    /// </summary>
    public void CreateShareStringPart(WorkbookPart workbookPart)
    {
      int num = (int) sharedStringCount;
      uint result = 0;
      // True only when at least one string was recorded: zero parses, but it fails the
      // greater-than-zero test.
      if (uint.TryParse(num.ToString() ?? "", out result) && (int) result > 0)
      {
        using (OpenXmlWriter openXmlWriter = OpenXmlWriter.Create(workbookPart.AddNewPart<SharedStringTablePart>()))
        {
          openXmlWriter.WriteStartElement(new Spreadsheet.SharedStringTable());
          foreach (KeyValuePair<string, int> keyValuePair in sharedStrings)
          {
            openXmlWriter.WriteStartElement(new Spreadsheet.SharedStringItem());
            // An item's position in the table is the index that cells refer to, so the order
            // written here has to match the indices assigned in WriteCellValueSax.
            openXmlWriter.WriteElement((OpenXmlElement) new Spreadsheet.Text((keyValuePair.Key ?? "")));
            openXmlWriter.WriteEndElement();
          }
          openXmlWriter.WriteEndElement();
        }
      }
    }

    /// <summary>
    /// Streams one complete cell element. The type name is parsed into CellValues, the text is
    /// cleaned of XML-invalid characters, and each type gets its own layout. When an attribute list
    /// is passed, boolean, shared and inline cells add their t attribute to that same list in
    /// place.
    /// </summary>
    public void WriteCellValueSax(
      OpenXmlWriter writer,
      string cellValue,
      string dataTypeString,
      int styleId = 0,
      List<OpenXmlAttribute> attributes = null)
    {
      EnumValue<Spreadsheet.CellValues> dataType = new EnumValue<Spreadsheet.CellValues>();
      // Setting InnerText parses a type name such as "s" or "n" into the enum value read below.
      dataType.InnerText = dataTypeString;
      cellValue = ReplaceIllegalCharsForExcel(cellValue);
      Spreadsheet.CellValues cellValues1 = dataType.Value;
      switch (cellValues1)
      {
        case Spreadsheet.CellValues.Boolean:
          if (attributes == null)
            attributes = new List<OpenXmlAttribute>();
          // The cell is written with type str and a text value, not as a 0/1 boolean.
          attributes.Add(new OpenXmlAttribute("t", (string) null, "str"));
          writer.WriteStartElement(new Spreadsheet.Cell()
          {
            StyleIndex = ((UInt32Value) (uint) styleId)
          }, attributes);
          // The text written is one of two fixed strings, chosen by whether the cleaned input
          // equals a third.
          writer.WriteElement((OpenXmlElement) new Spreadsheet.CellValue(cellValue == StringDecoder.Decode("", 59077) ? StringDecoder.Decode("", 58375) : StringDecoder.Decode("", 60459)));
          writer.WriteEndElement();
          break;
        case Spreadsheet.CellValues.SharedString:
          if (attributes == null)
            attributes = new List<OpenXmlAttribute>();
          attributes.Add(new OpenXmlAttribute("t", (string) null, "s"));
          // No style index is set here, so shared-string cells use cell format 0.
          writer.WriteStartElement(new Spreadsheet.Cell(), attributes);
          int result;
          // The first time a text appears it gets the next index, and repeats reuse the stored
          // one. For example, A, B, A are written as 0, 1, 0.
          if (!sharedStrings.TryGetValue(cellValue, out result))
          {
            result = (int) sharedStringCount;
            sharedStrings.Add(cellValue, result);
            ++sharedStringCount;
          }
          writer.WriteElement((OpenXmlElement) new Spreadsheet.CellValue(result.ToString() ?? ""));
          writer.WriteEndElement();
          break;
        case Spreadsheet.CellValues.InlineString:
          if (attributes == null)
            attributes = new List<OpenXmlAttribute>();
          attributes.Add(new OpenXmlAttribute("t", (string) null, "inlineStr"));
          // Inline strings also carry no style index; their text stays inside the cell rather than
          // in the shared table.
          writer.WriteStartElement(new Spreadsheet.Cell(), attributes);
          writer.WriteElement((OpenXmlElement) new Spreadsheet.InlineString(new OpenXmlElement[1]
          {
            (OpenXmlElement) new Spreadsheet.Text(cellValue)
          }));
          writer.WriteEndElement();
          break;
        // Dates are written as plain numbers. The value goes out exactly as given, and only the
        // style index decides how it is displayed.
        case Spreadsheet.CellValues.Date:
          if (attributes == null)
          {
            writer.WriteStartElement(new Spreadsheet.Cell()
            {
              DataType = Spreadsheet.CellValues.Number,
              StyleIndex = ((UInt32Value) (uint) styleId)
            });
          }
          else
          {
            Spreadsheet.Cell element = new Spreadsheet.Cell()
            {
              DataType = Spreadsheet.CellValues.Number,
              StyleIndex = ((UInt32Value) (uint) styleId)
            };
            writer.WriteStartElement(element, attributes);
          }
          writer.WriteElement((OpenXmlElement) new Spreadsheet.CellValue(cellValue));
          writer.WriteEndElement();
          break;
        // Any other type is written with the parsed type and the given style index.
        default:
          if (attributes == null)
          {
            writer.WriteStartElement(new Spreadsheet.Cell()
            {
              DataType = dataType,
              StyleIndex = ((UInt32Value) (uint) styleId)
            });
          }
          else
          {
            writer.WriteStartElement(new Spreadsheet.Cell()
            {
              DataType = dataType,
              StyleIndex = ((UInt32Value) (uint) styleId)
            }, attributes);
          }
          writer.WriteElement((OpenXmlElement) new Spreadsheet.CellValue(cellValue));
          writer.WriteEndElement();
          break;
      }
    }

    /// <summary>
    /// Replaces each character that XML 1.0 cannot carry with its hex code between underscores; for
    /// example, U+0001 becomes _01_ and U+001F becomes _1F_. Valid characters are copied unchanged,
    /// and null input returns null.
    /// </summary>
    private static string ReplaceIllegalCharsForExcel(string text)
    {
      string replaceIllegalCharsForExcel = text;
      if (replaceIllegalCharsForExcel == null)
        return (string) null;
      StringBuilder stringBuilder = new StringBuilder(text.Length);
      for (int index = 0; index < replaceIllegalCharsForExcel.Length; ++index)
      {
        char ch = replaceIllegalCharsForExcel[index];
        if (IsValidXmlChar((int) ch))
        {
          stringBuilder.Append(ch);
        }
        else
        {
          stringBuilder.Append("_").Append(((int) ch).ToString("X2")).Append('_');
        }
      }
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Accepts tab, line feed and carriage return, and otherwise only the XML 1.0 Char ranges
    /// 0x20–0xD7FF, 0xE000–0xFFFD and 0x10000–0x10FFFF.
    /// </summary>
    private static bool IsValidXmlChar(int codePoint)
    {
      switch (codePoint)
      {
        case 9:
        case 10:
        case 13:
          return true;
        default:
          return codePoint >= 32 && (codePoint <= 55295 || codePoint >= 57344) && (codePoint <= 65533 || codePoint >= 65536) && codePoint <= 1114111;
      }
    }
  }
}
