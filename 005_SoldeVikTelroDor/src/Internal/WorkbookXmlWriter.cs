/*
 * Builds the style part and the shared-string part of an OpenXML spreadsheet, and writes single
 * cells through a streaming OpenXmlWriter. AddStylesheetPart sets up a fixed list of cell formats,
 * and their positions are the style indexes that callers later pass to WriteCell. WriteCell
 * escapes each value and then picks the cell layout from the data type. For shared strings it
 * records each distinct text in an instance dictionary. WriteSharedStrings must therefore run
 * after every WriteCell call on the instance, because it writes only what has been recorded by
 * then.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class WorkbookXmlWriter
    {
        #region Private Fields
        /// <summary>
        /// Number of distinct shared strings recorded so far. It is also the next index handed out,
        /// so it stays equal to _sharedStrings.Count.
        /// </summary>
        private int _sharedStringCount;
        /// <summary>
        /// Maps each escaped shared-string text to its position in the shared string table, so
        /// repeated texts reuse one entry.
        /// </summary>
        private readonly Dictionary<string, int> _sharedStrings = new Dictionary<string, int>();
        /// <summary>
        /// Next custom number format id. Each AddNumberFormat call takes the current value and then
        /// advances it, so on a fresh instance the three formats added by AddStylesheetPart get
        /// 165, 166 and 167. Later calls on the same instance keep counting upward.
        /// </summary>
        private uint _numberFormatId = 165u;
        #endregion

        #region Public Methods
        /// <summary>
        /// Completes the default stylesheet into this layout of cell formats: index 0 is the
        /// default, index 1 uses the bold font, and indexes 2, 3 and 4 each apply one custom number
        /// format, in the order they are added below. The finished stylesheet is attached to a new
        /// styles part of the workbook and saved.
        /// </summary>
        public void AddStylesheetPart(WorkbookPart workbookPart)
        {
            Stylesheet stylesheet = CreateDefaultStylesheet();

            // Bold font used by the header cells
            Fonts fonts = stylesheet.Fonts;
            Font headerFont = new Font();
            headerFont.Bold = new Bold();
            headerFont.FontName = new FontName { Val = StringResourceDecoder.Decrypt("", 58196) };
            headerFont.FontSize = new FontSize { Val = 11d };
            fonts.Append(headerFont);
            // Counts are recomputed from the children after each append so the count attribute
            // matches the list. The bold font ends up at font index 1, after the default font.
            fonts.Count = (uint)fonts.ChildElements.Count;

            Fills fills = stylesheet.Fills;
            // Appended after the two fills from CreateDefaultStylesheet, so it sits at fill index
            // 2.
            Fill headerFill = new Fill();
            PatternFill patternFill = new PatternFill { PatternType = PatternValues.Solid };
            patternFill.ForegroundColor = new ForegroundColor { Rgb = new HexBinaryValue(StringResourceDecoder.Decrypt("", 61039)) };
            headerFill.PatternFill = patternFill;
            fills.AppendChild<Fill>(headerFill);
            fills.Count = (uint)fills.ChildElements.Count;

            CellFormats cellFormats = stylesheet.CellFormats;
            // Becomes cell format index 1; FontId 1 points at the bold font appended above.
            CellFormat headerFormat = new CellFormat
            {
                NumberFormatId = 0u,
                FontId = 1u,
                FillId = 0u,
                BorderId = 0u,
                FormatId = 0u,
                ApplyFont = true
            };
            cellFormats.Append(headerFormat);

            // Each call appends a numbering format and a matching cell format, which gives cell
            // format indexes 2, 3 and 4 in this order.
            AddNumberFormat(stylesheet, StringResourceDecoder.Decrypt("", 61467));
            AddNumberFormat(stylesheet, StringResourceDecoder.Decrypt("", 58627));
            AddNumberFormat(stylesheet, StringResourceDecoder.Decrypt("", 59004));

            // These counts are set only after the AddNumberFormat calls, because those calls
            // append to both the numbering formats and the cell formats; setting them earlier
            // would leave stale counts.
            NumberingFormats numberingFormats = stylesheet.NumberingFormats;
            numberingFormats.Count = (uint)numberingFormats.ChildElements.Count;
            cellFormats.Count = (uint)cellFormats.ChildElements.Count;

            Stylesheet savedStylesheet;
            // Assigning the stylesheet to the new part and then calling Save writes its XML into
            // that part.
            workbookPart.AddNewPart<WorkbookStylesPart>().Stylesheet = savedStylesheet = stylesheet;
            savedStylesheet.Save();
        }

        /// <summary>
        /// Writes every recorded shared string into a new shared string table part. When none has
        /// been recorded, no part is added.
        /// </summary>
        public void WriteSharedStrings(WorkbookPart workbookPart)
        {
            if (_sharedStringCount <= 0)
            {
                return;
            }

            using (OpenXmlWriter writer = OpenXmlWriter.Create(workbookPart.AddNewPart<SharedStringTablePart>()))
            {
                writer.WriteStartElement(new SharedStringTable());
                // Each item's position in the table has to equal the index WriteCell stored for
                // it, because shared-string cells hold only that index.
                foreach (KeyValuePair<string, int> sharedString in _sharedStrings)
                {
                    writer.WriteStartElement(new SharedStringItem());
                    writer.WriteElement(new Text(sharedString.Key));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one complete cell element at the writer's current position, with dataType parsed
        /// as the text form of a cell value type. styleIndex is applied only in the boolean, date
        /// and default branches; the shared and inline string branches write a cell without a
        /// style. When a list of attributes is passed in, the boolean and string branches add their
        /// extra attribute to that same list.
        /// </summary>
        public void WriteCell(OpenXmlWriter writer, string value, string dataType, int styleIndex = 0, List<OpenXmlAttribute> attributes = null)
        {
            EnumValue<CellValues> cellType = new EnumValue<CellValues>();
            cellType.InnerText = dataType;

            // Escaping happens before any branch, so shared-string keys and inline text both hold
            // the escaped form. A null value stays null.
            value = EscapeInvalidXmlChars(value);

            switch (cellType.Value)
            {
                case var type when type == CellValues.Boolean:
                    {
                        if (attributes == null)
                        {
                            attributes = new List<OpenXmlAttribute>();
                        }
                        // The cell gets an explicit attribute instead of DataType. The value is
                        // then mapped: text equal to the compared literal becomes one stored
                        // value, and anything else, including null, becomes the other.
                        attributes.Add(new OpenXmlAttribute(StringResourceDecoder.Decrypt("", 63458), null, StringResourceDecoder.Decrypt("", 58626)));
                        Cell cell = new Cell { StyleIndex = Convert.ToUInt32(styleIndex) };
                        writer.WriteStartElement(cell, attributes);
                        writer.WriteElement(new CellValue(value == StringResourceDecoder.Decrypt("", 60356) ? StringResourceDecoder.Decrypt("", 61285) : StringResourceDecoder.Decrypt("", 61482)));
                        writer.WriteEndElement();
                        break;
                    }
                case var type when type == CellValues.SharedString:
                    {
                        if (attributes == null)
                        {
                            attributes = new List<OpenXmlAttribute>();
                        }
                        attributes.Add(new OpenXmlAttribute(StringResourceDecoder.Decrypt("", 63458), null, StringResourceDecoder.Decrypt("", 59968)));
                        writer.WriteStartElement(new Cell(), attributes);
                        int index;
                        // Duplicate texts reuse their first index: writing "a", "b", "a" stores 0,
                        // 1, 0 and leaves the count at 2. A null value makes the dictionary lookup
                        // throw ArgumentNullException.
                        if (!_sharedStrings.TryGetValue(value, out index))
                        {
                            index = _sharedStringCount;
                            _sharedStrings.Add(value, index);
                            _sharedStringCount++;
                        }
                        writer.WriteElement(new CellValue(index.ToString()));
                        writer.WriteEndElement();
                        break;
                    }
                case var type when type == CellValues.InlineString:
                    {
                        if (attributes == null)
                        {
                            attributes = new List<OpenXmlAttribute>();
                        }
                        attributes.Add(new OpenXmlAttribute(StringResourceDecoder.Decrypt("", 63458), null, StringResourceDecoder.Decrypt("", 63108)));
                        writer.WriteStartElement(new Cell(), attributes);
                        // The text is embedded in the cell itself, so nothing is recorded for
                        // WriteSharedStrings.
                        writer.WriteElement(new InlineString(new Text(value)));
                        writer.WriteEndElement();
                        break;
                    }
                case var type when type == CellValues.Date:
                    {
                        // Dates are written as numbers
                        Cell cell = new Cell
                        {
                            DataType = new EnumValue<CellValues>(CellValues.Number),
                            StyleIndex = Convert.ToUInt32(styleIndex)
                        };
                        if (attributes == null)
                        {
                            writer.WriteStartElement(cell);
                        }
                        else
                        {
                            writer.WriteStartElement(cell, attributes);
                        }
                        // The value is written unchanged as the cell's number, so callers pass
                        // numeric text. How it displays depends only on the style index.
                        writer.WriteElement(new CellValue(value));
                        writer.WriteEndElement();
                        break;
                    }
                default:
                    {
                        // Any other type, such as number or string, is written with the parsed
                        // type as DataType and the value as plain cell value text.
                        Cell cell = new Cell
                        {
                            DataType = cellType,
                            StyleIndex = Convert.ToUInt32(styleIndex)
                        };
                        if (attributes == null)
                        {
                            writer.WriteStartElement(cell);
                        }
                        else
                        {
                            writer.WriteStartElement(cell, attributes);
                        }
                        writer.WriteElement(new CellValue(value));
                        writer.WriteEndElement();
                        break;
                    }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds the minimal stylesheet that the indexes in AddStylesheetPart build on: one font,
        /// two fills, one empty border, one cell style format, one default cell format, an empty
        /// numbering format list, one cell style and an empty table style list.
        /// </summary>
        private static Stylesheet CreateDefaultStylesheet()
        {
            Stylesheet stylesheet = new Stylesheet();

            Font font = new Font();
            font.FontName = new FontName { Val = StringResourceDecoder.Decrypt("", 59436) };
            font.FontSize = new FontSize { Val = 11d };
            Fonts fonts = new Fonts();
            fonts.Append(font);
            fonts.Count = (uint)fonts.ChildElements.Count;

            Fills fills = new Fills();
            // The first two fills are the none and gray125 patterns that spreadsheet applications
            // reserve for indexes 0 and 1.
            fills.AppendChild<Fill>(new Fill { PatternFill = new PatternFill { PatternType = PatternValues.None } });
            fills.AppendChild<Fill>(new Fill { PatternFill = new PatternFill { PatternType = PatternValues.Gray125 } });
            fills.Count = (uint)fills.ChildElements.Count;

            Border border = new Border
            {
                LeftBorder = new LeftBorder(),
                RightBorder = new RightBorder(),
                TopBorder = new TopBorder(),
                BottomBorder = new BottomBorder(),
                DiagonalBorder = new DiagonalBorder()
            };
            Borders borders = new Borders();
            borders.Append(border);
            borders.Count = (uint)borders.ChildElements.Count;

            CellStyleFormats cellStyleFormats = new CellStyleFormats();
            cellStyleFormats.Append(new CellFormat
            {
                NumberFormatId = 0u,
                FontId = 0u,
                FillId = 0u,
                BorderId = 0u
            });
            cellStyleFormats.Count = (uint)cellStyleFormats.ChildElements.Count;

            CellFormats cellFormats = new CellFormats();
            cellFormats.Append(new CellFormat
            {
                NumberFormatId = 0u,
                FontId = 0u,
                FillId = 0u,
                BorderId = 0u,
                FormatId = 0u
            });
            cellFormats.Count = (uint)cellFormats.ChildElements.Count;

            // Left empty with count 0 here; AddNumberFormat fills it and AddStylesheetPart
            // recounts it.
            NumberingFormats numberingFormats = new NumberingFormats();
            numberingFormats.Count = (uint)numberingFormats.ChildElements.Count;

            // The children are appended in the element order the SpreadsheetML schema requires for
            // a stylesheet. Reordering these calls gives a part that does not match the schema.
            stylesheet.Append(numberingFormats);
            stylesheet.Append(fonts);
            stylesheet.Append(fills);
            stylesheet.Append(borders);
            stylesheet.Append(cellStyleFormats);
            stylesheet.Append(cellFormats);

            CellStyles cellStyles = new CellStyles(new CellStyle
            {
                Name = StringResourceDecoder.Decrypt("", 61614),
                FormatId = 0u,
                BuiltinId = 0u
            });
            cellStyles.Count = (uint)cellStyles.ChildElements.Count;
            stylesheet.Append(cellStyles);
            stylesheet.Append(new DifferentialFormats { Count = 0u });

            TableStyles tableStyles = new TableStyles
            {
                Count = 0u,
                DefaultTableStyle = StringResourceDecoder.Decrypt("", 59516),
                DefaultPivotStyle = StringResourceDecoder.Decrypt("", 59709)
            };
            stylesheet.Append(tableStyles);

            return stylesheet;
        }

        /// <summary>
        /// Appends a numbering format with the next free id, plus a cell format that uses it with
        /// the default font, fill and border. The new cell format's position in the list becomes a
        /// usable style index.
        /// </summary>
        private void AddNumberFormat(Stylesheet stylesheet, string formatCode)
        {
            uint formatId = _numberFormatId++;

            stylesheet.NumberingFormats.Append(new NumberingFormat
            {
                NumberFormatId = formatId,
                FormatCode = formatCode
            });

            stylesheet.CellFormats.Append(new CellFormat
            {
                NumberFormatId = formatId,
                FontId = 0u,
                FillId = 0u,
                BorderId = 0u,
                FormatId = 0u,
                ApplyNumberFormat = true,
                ApplyFont = true
            });
        }

        // Replaces characters that are not allowed in XML by an escaped code
        private static string EscapeInvalidXmlChars(string text)
        {
            // Null passes through, so WriteCell can forward it unchanged.
            if (text == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder(text.Length);
            // The loop works on UTF-16 code units, so each half of a surrogate pair is checked on
            // its own. Both halves fall in 0xD800 to 0xDFFF and are escaped, so characters above
            // 0xFFFF never pass through intact.
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (IsValidXmlChar(c))
                {
                    sb.Append(c);
                }
                else
                {
                    // Each invalid character is replaced by a prefix, then its numeric code
                    // formatted by the second string, then a closing underscore, so one bad
                    // character becomes several valid ones.
                    sb.Append(StringResourceDecoder.Decrypt("", 58768)).AppendFormat(StringResourceDecoder.Decrypt("", 59793), (int)c).Append('_');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Accepts tab, line feed, carriage return and the ranges 0x20 to 0xD7FF, 0xE000 to 0xFFFD
        /// and 0x10000 to 0x10FFFF, which are the characters XML 1.0 allows. For example, 0x01 and
        /// 0xFFFE return false while 0x41 returns true.
        /// </summary>
        private static bool IsValidXmlChar(int c)
        {
            if (c == 0x9)
            {
                return true;
            }
            else if (c == 0xA)
            {
                return true;
            }
            else if (c == 0xD)
            {
                return true;
            }
            else if (c < 0x20)
            {
                return false;
            }
            else if (c <= 0xD7FF)
            {
                return true;
            }
            else if (c < 0xE000)
            {
                return false;
            }
            else if (c <= 0xFFFD)
            {
                return true;
            }
            else if (c < 0x10000)
            {
                return false;
            }

            // Only values of 0x10000 and above reach this point. A char argument never gets here,
            // because char values stop at 0xFFFF.
            return c <= 0x10FFFF;
        }
        #endregion
    }
}
