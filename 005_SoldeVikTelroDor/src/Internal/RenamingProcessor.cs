/*
 * Expands a user-defined rename mask into concrete dataset names and runs the renaming as an
 * undoable ArcGIS Pro operation. ApplyRenamingAsync chooses the datasets, passes them to a
 * MultiRenameOperation on the project's operation manager together with the shared renamingResults
 * list, and then reports every entry in that list. MaskPipelineBuilder.CreatePipeline wraps the
 * raw mask in a chain of steps. Each step first awaits its inner step and then substitutes its own
 * placeholders, so the bracket check runs first and the case change runs last. MaskSettings holds
 * the mask, counter, search/replace and case options, and MaskSettingsSerializer writes them to
 * XML and reads them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.Executors;
using Resources = SoldeVik.TelroDor.Properties.Resources;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The instance owns the result list and reuses it: the list is handed to the rename operation
    /// and read back afterwards for reporting.
    /// </summary>
    public sealed class RenamingProcessor
    {
        public const string PlaceholderPrefix = "_";
        /// <summary>
        /// The same list object is passed into MultiRenameOperation and enumerated after the queued
        /// work ends, so whatever that operation adds here is what gets reported.
        /// </summary>
        private List<RichTextBoxHelpers.RenamingResultInfo> renamingResults = [];

        /// <summary>
        /// Returns the list itself rather than a copy, so callers see entries added later.
        /// </summary>
        public IEnumerable<RichTextBoxHelpers.RenamingResultInfo> RenamingResults => renamingResults;

        /// <summary>
        /// UndoAsync undoes the operation on top of the project's undo stack. That is the rename
        /// added by ApplyRenamingAsync only if nothing else was added since. The returned task is
        /// not awaited, so this method returns before the undo completes.
        /// </summary>
        public void UndoResults()
        {
            Project.Current.OperationManager.UndoAsync();
        }

        /// <summary>
        /// Does the work on the queued task, logs any failure and shows an error box instead of
        /// rethrowing, disposes the dialog in every case, and then reports results. Because
        /// reporting sits outside the try block, it also runs after a caught failure, showing
        /// whatever entries were added before the error.
        /// </summary>
        public async Task ApplyRenamingAsync(ObservableCollection<RenamingDataset> toRename)
        {
            var progressDialog = new ProgressDialog(Resources.RenamingProgressMessage, string.Empty, 1u, true);
            // Wrapping the dialog in a cancelable source gives one progressor, which is shared by
            // QueuedTask.Run and the ProgressTracker below.
            var progressorSource = new CancelableProgressorSource(progressDialog);

            try
            {
                // QueuedTask.Run executes the lambda on ArcGIS Pro's main CIM thread, which
                // geodatabase and operation-manager calls need. Exceptions thrown inside reach the
                // catch below through this await.
                await QueuedTask.Run(() =>
                {
                    progressDialog.Show();
                    // The tracker reports through the same progressor the dialog displays. It is
                    // disposed in the finally block, even when building the operation throws.
                    var tracker = new ProgressTracker(progressorSource.Progressor);
                    try
                    {
                        List<RenamingDataset> datasetsToRename;
                        // If at least one item is checked, only the checked items are renamed;
                        // with none checked, all are. For example, 5 items with 2 checked gives 2
                        // datasets, and 5 items with 0 checked gives all 5. ToList takes a
                        // snapshot, so later changes to the observable collection do not reach the
                        // operation.
                        if (toRename.Any(dataset => dataset.IsChecked))
                            datasetsToRename = toRename.Where(dataset => dataset.IsChecked).ToList();
                        else
                            datasetsToRename = toRename.ToList();

                        var operation = new MultiRenameOperation(datasetsToRename, renamingResults, tracker);
                        // Adding the operation to the manager puts it on the undo stack, which is
                        // where UndoResults later undoes it from.
                        Project.Current.OperationManager.AddUndoOperation(operation);
                    }
                    finally
                    {
                        tracker?.Dispose();
                    }
                }, progressorSource.Progressor, TaskCreationOptions.None);
            }
            catch (Exception exc)
            {
                // Every exception type lands here, including cancellation from the progressor, and
                // each is logged and then shown as the same generic error message.
                SingletonHolder0275.LogException(exc);
                MessageBox.Show(Resources.RenamingErrorMessage, Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs whether or not the queued work failed, so the dialog never outlives this
                // call.
                progressDialog.Dispose();
            }

            // Each stored result is passed to the rich-text reporter in list order.
            foreach (var result in renamingResults)
                RichTextBoxHelpers.ReportResult(result);
        }

        /// <summary>
        /// Value bundle for one mask configuration. Equality compares the mask text, the case
        /// option, and the nested counter and searcher settings by value.
        /// </summary>
        public class MaskSettings : IEquatable<MaskSettings>
        {
            /// <summary>
            /// Defaults are an empty mask, unchanged case, a counter at start 1 / step 1 / one
            /// digit, and a searcher whose two strings are null.
            /// </summary>
            public MaskSettings()
            {
                Mask = string.Empty;
                Case = CaseSettings.Unchanged;
                Counter = new MaskSettings.CounterSettings();
                Searcher = new MaskSettings.SearcherSettings();
            }

            public string Mask { get; set; }

            public CounterSettings Counter { get; set; }

            public SearcherSettings Searcher { get; set; }

            public CaseSettings Case { get; set; }

            /// <summary>
            /// A null nested setting equals only another null. A non-null Counter or Searcher
            /// delegates to its own Equals, which returns false when the other side is null.
            /// string.Equals treats two null masks as equal and compares ordinally.
            /// </summary>
            public bool Equals(MaskSettings other)
            {
                return other != null && string.Equals(Mask, other.Mask)
                && ((Counter == null && other.Counter == null) || (Counter != null && Counter.Equals(other.Counter)))
                && ((Searcher == null && other.Searcher == null) || (Searcher != null && Searcher.Equals(other.Searcher)))
                && Case.Equals(other.Case);
            }

            /// <summary>
            /// Counter options read by CounterStep. Start and Step are nullable, and the last valid
            /// rounded values are kept in the internal fields.
            /// </summary>
            public class CounterSettings : IEquatable<CounterSettings>
            {
                /// <summary>
                /// Holds the last rounded non-null Start, so CounterStep still has a start when
                /// Start is later set to null. For example, Start 3.6 stores 4, and a later Start
                /// of null keeps using 4.
                /// </summary>
                internal double? lastCorrectStartAt = 1.0;
                /// <summary>
                /// Same fallback for Step. It starts at 1, so a counter whose Step was never set
                /// still advances by one per index.
                /// </summary>
                internal double? lastCorrectStepBy = 1.0;
                public CounterSettings()
                {
                    Start = 1.0;
                    Step = 1.0;
                    Digits = 1;
                }

                /// <summary>
                /// Null is allowed. CounterStep then uses lastCorrectStartAt, and the serializer
                /// writes an empty element that loads back as null.
                /// </summary>
                public double? Start { get; set; }

                public double? Step { get; set; }

                /// <summary>
                /// Used as the number of '0' characters in a custom numeric format. A value of 3
                /// turns 7 into "007" and leaves 1234 as "1234". A value of 0 gives an empty
                /// format, which .NET treats as the general format. A negative value throws from
                /// the string constructor.
                /// </summary>
                public int Digits { get; set; }
                public SequenceType SequenceType { get; set; }
                /// <summary>
                /// Compares only the four public properties. The lastCorrect fields are ignored,
                /// and two null Start or Step values count as equal.
                /// </summary>
                public bool Equals(CounterSettings other)
                {
                    return other != null
                    && Start.Equals(other.Start) && Step.Equals(other.Step) && Digits.Equals(other.Digits)
                    && SequenceType.Equals(other.SequenceType);
                }
            }

            /// <summary>
            /// Plain text search/replace options applied by SearchReplaceStep once every
            /// placeholder has been expanded.
            /// </summary>
            public class SearcherSettings : IEquatable<SearcherSettings>
            {
                public string SearchFor { get; set; }

                public string ReplaceWith { get; set; }

                /// <summary>
                /// Ordinal comparison of both strings, with null equal to null.
                /// </summary>
                public bool Equals(SearcherSettings other)
                {
                    return other != null
                    && string.Equals(SearchFor, other.SearchFor) && string.Equals(ReplaceWith, other.ReplaceWith);
                }
            }

            /// <summary>
            /// Applied by CaseStep as the final transformation of the expanded name.
            /// </summary>
            public enum CaseSettings
            {
                Unchanged = 0,
                AllLowercase,
                AllUppercase,
                FirstLetterUppercase
            }

            /// <summary>
            /// All is the zero value, so a fresh CounterSettings holds All. The loader substitutes
            /// Workspace only when a counter element exists but lacks this value.
            /// </summary>
            public enum SequenceType
            {
                All = 0,
                Workspace,
            }
        }

        /// <summary>
        /// Maps each MaskVariable to the token text shown to users and to the regex pattern that
        /// the pipeline steps search for, and maps date/time elements to their mask letters.
        /// </summary>
        public class MaskVariables
        {
            /// <summary>
            /// Matches a bracketed N followed by two numbers joined by a dash, such as [N2-5], and
            /// captures both numbers.
            /// </summary>
            private const string NameRangePattern = "\\[N(\\d+)-(\\d+)\\]";
            /// <summary>
            /// Each of these date/time patterns captures a run of the letters Y, M, D, h, m, s,
            /// underscore, hyphen and space after a keyword and any single character. For example,
            /// [currentDT.YMD] captures YMD.
            /// </summary>
            private const string CurrentDateTimePattern = "\\[currentDT.([YMDhms_\\- ]+)\\]";
            private const string CurrentTimePattern = "\\[currentTM.([hms_\\- ]+)\\]";
            private const string CreationDateTimePattern = "\\[creationDT.([YMDhms_\\- ]+)\\]";
            private const string CreationTimePattern = "\\[creationTM.([hms_\\- ]+)\\]";
            /// <summary>
            /// The keyword-free form matches a bracket containing only format letters and
            /// separators, such as [YMD_hms].
            /// </summary>
            private const string DefaultDateTimePattern = "\\[([YMDhms_\\- ]+)\\]";
            /// <summary>
            /// Searched linearly by GetStringRepresentation and GetRegexPattern. Each MaskVariable
            /// member has exactly one entry here; a member added without an entry would make First
            /// throw InvalidOperationException.
            /// </summary>
            private static readonly KeyValuePair<MaskVariable, string>[] MaskStrings = [
                new KeyValuePair<MaskVariable, string>(MaskVariable.Name, StringResourceDecoder.Decrypt("", 62149)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.NameRange, StringResourceDecoder.Decrypt("", 61754)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.Counter, StringResourceDecoder.Decrypt("", 61281)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.LayerName, StringResourceDecoder.Decrypt("", 58831)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.GeometryType, StringResourceDecoder.Decrypt("", 62367)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.GeodatabaseName, StringResourceDecoder.Decrypt("", 59385)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.SpatialReferenceName, StringResourceDecoder.Decrypt("", 60240)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.SpatialReferenceAbbreviation, StringResourceDecoder.Decrypt("", 63077)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.SpatialReferenceAlias, StringResourceDecoder.Decrypt("", 57985)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.DatumName, StringResourceDecoder.Decrypt("", 63332)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.DatumAbbreviation, StringResourceDecoder.Decrypt("", 57606)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.DatumAlias, StringResourceDecoder.Decrypt("", 57653)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.UnitName, StringResourceDecoder.Decrypt("", 60676)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.UnitAbbreviation, StringResourceDecoder.Decrypt("", 60195)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.UnitAlias, StringResourceDecoder.Decrypt("", 62509)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.StatisticsFieldsCount, StringResourceDecoder.Decrypt("", 58459)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.CurrentDate, StringResourceDecoder.Decrypt("", 62294)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.CurrentTime, StringResourceDecoder.Decrypt("", 57843)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.CreationDate, StringResourceDecoder.Decrypt("", 59884)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.CreationTime, StringResourceDecoder.Decrypt("", 59853)),
                new KeyValuePair<MaskVariable, string>(MaskVariable.DefaultDateTime, StringResourceDecoder.Decrypt("", 63656)),
            ];
            /// <summary>
            /// One entry per DateTimeFormatElement. DateTimeStep builds its conversion table from
            /// these values and uses them as regex keys.
            /// </summary>
            private static readonly Dictionary<DateTimeFormatElement, string> DateTimeFormatElements = new Dictionary<DateTimeFormatElement, string>
            {
                { DateTimeFormatElement.DateY, StringResourceDecoder.Decrypt("", 59822) },
                { DateTimeFormatElement.DateM, StringResourceDecoder.Decrypt("", 62396) },
                { DateTimeFormatElement.DateD, StringResourceDecoder.Decrypt("", 61470) },
                { DateTimeFormatElement.TimeH, StringResourceDecoder.Decrypt("", 60821) },
                { DateTimeFormatElement.TimeM, StringResourceDecoder.Decrypt("", 58211) },
                { DateTimeFormatElement.TimeS, StringResourceDecoder.Decrypt("", 58899) },
            };

            /// <summary>
            /// The last three entries repeat the resource keys used for DateY, DateM and DateD in
            /// the element table.
            /// </summary>
            public static readonly IReadOnlyList<string> DateDefaultFormats = [
                StringResourceDecoder.Decrypt("", 62616), StringResourceDecoder.Decrypt("", 60968), StringResourceDecoder.Decrypt("", 62547), StringResourceDecoder.Decrypt("", 57938), StringResourceDecoder.Decrypt("", 59444), StringResourceDecoder.Decrypt("", 57830), StringResourceDecoder.Decrypt("", 58342),
                StringResourceDecoder.Decrypt("", 57709),
                StringResourceDecoder.Decrypt("", 59822), StringResourceDecoder.Decrypt("", 62396), StringResourceDecoder.Decrypt("", 61470)
            ];
            /// <summary>
            /// The last three entries repeat the resource keys of TimeH, TimeM and TimeS.
            /// </summary>
            public static readonly IReadOnlyList<string> TimeDefaultFormats =
            [
                StringResourceDecoder.Decrypt("", 60038),
                StringResourceDecoder.Decrypt("", 58064), StringResourceDecoder.Decrypt("", 61472), StringResourceDecoder.Decrypt("", 60897),
                StringResourceDecoder.Decrypt("", 60821), StringResourceDecoder.Decrypt("", 58211), StringResourceDecoder.Decrypt("", 58899),
            ];

            /// <summary>
            /// DefaultDateTime has a fixed text of its own. Every other variable is a shared prefix
            /// followed by its table value.
            /// </summary>
            public static string GetStringRepresentation(MaskVariable variable)
            {
                if (variable == MaskVariable.DefaultDateTime)
                    return StringResourceDecoder.Decrypt("", 63236);
                var format = MaskStrings.First(m => m.Key == variable);
                return StringResourceDecoder.Decrypt("", 59535) + format.Value;
            }

            /// <summary>
            /// The six variables whose patterns carry capture groups get dedicated pattern strings.
            /// The rest are a shared prefix plus the table value. Steps pass the result straight to
            /// new Regex, so any regex metacharacters in it take effect.
            /// </summary>
            public static string GetRegexPattern(MaskVariable variable)
            {
                switch (variable)
                {
                    case MaskVariable.NameRange:
                        return StringResourceDecoder.Decrypt("", 59055);
                    case MaskVariable.CurrentDate:
                        return StringResourceDecoder.Decrypt("", 58738);
                    case MaskVariable.CurrentTime:
                        return StringResourceDecoder.Decrypt("", 58539);
                    case MaskVariable.CreationDate:
                        return StringResourceDecoder.Decrypt("", 63125);
                    case MaskVariable.CreationTime:
                        return StringResourceDecoder.Decrypt("", 61492);
                    case MaskVariable.DefaultDateTime:
                        return StringResourceDecoder.Decrypt("", 57777);
                }
                var format = MaskStrings.First(m => m.Key == variable);
                return StringResourceDecoder.Decrypt("", 58016) + format.Value;
            }

            /// <summary>
            /// Returns an empty string instead of throwing for a value with no entry. Every named
            /// element has one, so only out-of-range casts reach that fallback.
            /// </summary>
            internal static string GetDateTimeFormat(DateTimeFormatElement dateTimeFormatElement)
            {
                if (!DateTimeFormatElements.TryGetValue(dateTimeFormatElement, out var dateTimeFormat))
                    dateTimeFormat = string.Empty;
                return dateTimeFormat;
            }

            /// <summary>
            /// Keys for DateTimeFormatElements. Lookups go by value, so the member order here does
            /// not affect behaviour.
            /// </summary>
            internal enum DateTimeFormatElement
            {
                DateY,
                DateD,
                DateM,
                TimeH,
                TimeM,
                TimeS,
            }
        }

        /// <summary>
        /// Assembles the chain of expansion steps; callers then call ExpandAsync on the returned
        /// outer step once per dataset.
        /// </summary>
        public class MaskPipelineBuilder
        {
            /// <summary>
            /// Checks the three reference arguments and then nests the steps, innermost first.
            /// Execution order is: bracket check, name, name range, counter, date/time, geometry
            /// type, layer name, geodatabase name, spatial reference, unit, search/replace, case.
            /// Search/replace therefore also sees substituted values, and case is applied to the
            /// finished text.
            /// </summary>
            internal static MaskStepBase CreatePipeline(string mask, MaskSettings.CounterSettings counter, MaskSettings.SearcherSettings searcher, MaskSettings.CaseSettings caseSettings)
            {
                if (mask == null) throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58811));
                if ((counter == null)) throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 61000));
                if ((searcher == null)) throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57953));

                return new CaseStep(
                    new SearchReplaceStep(
                        new UnitStep(
                            new SpatialReferenceStep(
                                new GeodatabaseNameStep(
                                    new LayerNameStep(
                                        new GeometryTypeStep(
                                            new DateTimeStep(
                                                new CounterStep(
                                                    new NameRangeStep(
                                                        new NameStep(
                                                            new BracketContentStep(mask))),
                                                    counter))))))),
                        searcher),
                    caseSettings);
            }

            /// <summary>
            /// Every step carries the raw user mask. The history constructor copies the inner
            /// step's Mask rather than any expanded text, so this.Mask is the same unexpanded
            /// string in each step of a chain.
            /// </summary>
            internal abstract class MaskStepBase
            {
                internal MaskStepBase(string mask)
                {
                    if (mask == null)
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57992));
                    }
                    Mask = mask;
                }

                internal MaskStepBase(MaskStepBase history)
                {
                    if (history == null)
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 61614));
                    }
                    Mask = history.Mask;
                }

                protected string Mask { get; set; }

                /// <summary>
                /// Produces the name for one dataset. The index is the counter multiplier, so index
                /// 0 yields the counter's start value.
                /// </summary>
                internal abstract Task<string> ExpandAsync(RenamingDataset dataset, int index);
            }

            /// <summary>
            /// Gate step at the core of the chain. Its result is either the mask unchanged or an
            /// empty string, and later steps carry an empty string through without adding text.
            /// </summary>
            internal class BracketContentStep : MaskStepBase
            {
                internal BracketContentStep(string path) : base(path)
                {
                }

                /// <summary>
                /// Brackets must be balanced and unnested. "a[x]b" is returned as is. "a[[x]]"
                /// fails at the first ']' because the depth is 2, "a]b" fails at ']' with depth 0,
                /// and "a[b" fails at the end with depth 1. An opening bracket nested inside
                /// another is only rejected once a ']' or the end of the mask is reached.
                /// </summary>
                internal override Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58684));
                    }

                    // Current bracket depth. A ']' is accepted only when exactly one '[' is open.
                    int interm = 0;
                    var m = this.Mask;
                    for (int k = 0; (k < m.Length); k++)
                    {
                        switch (m[k])
                        {
                            case '[':
                                interm++;
                                break;
                            case ']':
                                if ((interm == 1))
                                {
                                    interm--;
                                }
                                else
                                {
                                    return Task.FromResult(string.Empty);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // Any bracket left open at the end makes the whole mask invalid.
                    if ((interm <= 0))
                    {
                        return Task.FromResult(this.Mask);
                    }
                    return Task.FromResult(string.Empty);
                }
            }

            /// <summary>
            /// Decorator base for every expansion step: it stores the inner step and, by default,
            /// simply returns that step's output.
            /// </summary>
            internal abstract class MaskTransformStep : MaskStepBase
            {
                protected MaskStepBase innerStep;

                internal MaskTransformStep(MaskStepBase history) : base(history)
                {
                    innerStep = history;
                }

                /// <summary>
                /// Derived steps call this through base.ExpandAsync to obtain the inner output
                /// before applying their own replacements.
                /// </summary>
                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57743));
                    }

                    string result = await this.innerStep.ExpandAsync(refItem, counter);
                    return result;
                }
            }

            /// <summary>
            /// Replaces every name token with the dataset's original name without its extension.
            /// </summary>
            internal class NameStep : MaskTransformStep
            {
                private readonly string namePattern = MaskVariables.GetRegexPattern(MaskVariable.Name);

                internal NameStep(MaskStepBase history) : base(history)
                {
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58446));
                    }

                    string maskbatch = await base.ExpandAsync(refItem, counter);
                    Regex regex = new Regex(this.namePattern);
                    // Strips any directory part and the last extension: "roads.shp" becomes
                    // "roads" and "a.b.c" becomes "a.b". A null OriginalName yields null, which
                    // Regex.Replace rejects with ArgumentNullException.
                    string replacement = Path.GetFileNameWithoutExtension(refItem.OriginalName);
                    string replacementBatch = regex.Replace(maskbatch, replacement);
                    return replacementBatch;
                }
            }

            /// <summary>
            /// Replaces each range token with a slice of the original name, without its extension.
            /// </summary>
            internal class NameRangeStep : MaskTransformStep
            {
                private readonly string nameRangePattern = MaskVariables.GetRegexPattern(MaskVariable.NameRange);

                internal NameRangeStep(MaskStepBase history) : base(history)
                {
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57454));
                    }

                    string mask = await base.ExpandAsync(refItem, counter);
                    string name = refItem.OriginalName;
                    // Null or empty names are kept as they are. With an empty name, every range
                    // falls past the end and is removed below.
                    string str = name;
                    if (!string.IsNullOrEmpty(name))
                    {
                        str = Path.GetFileNameWithoutExtension(name);
                    }

                    Regex regex = new Regex(this.nameRangePattern);
                    // Matches are found in the raw mask, but each replacement uses a count of 1,
                    // hitting the first remaining token in the expanded text. Raw and expanded
                    // tokens are therefore paired in order of appearance.
                    foreach (Match match in regex.Matches(this.Mask))
                    {
                        // Range numbers are 1-based and inclusive. They become 0-based and are
                        // clamped at 0, so N0 and N1 both start at the first character. A number
                        // too large for int makes int.Parse throw OverflowException.
                        int startI = int.Parse(match.Groups[1].Value) - 1;
                        startI = ((startI > 0) ? startI : 0);
                        int endI = int.Parse(match.Groups[2].Value) - 1;
                        endI = ((endI > 0) ? endI : 0);
                        // No replacement is made for a match whose start lies after its end.
                        if ((startI <= endI))
                        {
                            // Example with name "roadsmain" (9 characters): [N3-20] gives start 2
                            // and end 19, clamped to 8, length 7, producing "adsmain". [N12-15]
                            // starts at index 11, past the end, so the token is removed.
                            endI = ((endI < str.Length) ? endI : (str.Length - 1));
                            if ((startI < str.Length))
                            {
                                int lengthNr = (endI - startI) + 1;
                                string replv = str.Substring(startI, lengthNr);
                                mask = regex.Replace(mask, replv, 1);
                                continue;
                            }
                            mask = regex.Replace(mask, string.Empty, 1);
                        }
                    }

                    return mask;
                }
            }

            internal class DateTimeStep : MaskTransformStep
            {
                /// <summary>
                /// DefaultDateTime belongs with the creation patterns, so a bare date token takes
                /// the file's creation time and not the current time.
                /// </summary>
                private readonly List<string> creationPatterns = [MaskVariables.GetRegexPattern(MaskVariable.CreationDate), MaskVariables.GetRegexPattern(MaskVariable.CreationTime), MaskVariables.GetRegexPattern(MaskVariable.DefaultDateTime)];
                private readonly List<string> currentPatterns = [MaskVariables.GetRegexPattern(MaskVariable.CurrentDate), MaskVariables.GetRegexPattern(MaskVariable.CurrentTime)];
                /// <summary>
                /// Keys are the mask letters from MaskVariables and are used as regex patterns in
                /// FormatDate; values go to DateTime.ToString. If two elements resolved to the same
                /// text, this initializer would throw ArgumentException whenever the step is
                /// constructed.
                /// </summary>
                private readonly Dictionary<string, string> formatConversions = new()
                {
                    { MaskVariables.GetDateTimeFormat(MaskVariables.DateTimeFormatElement.DateY), StringResourceDecoder.Decrypt("", 63338) },
                    { MaskVariables.GetDateTimeFormat(MaskVariables.DateTimeFormatElement.DateM), StringResourceDecoder.Decrypt("", 62605) },
                    { MaskVariables.GetDateTimeFormat(MaskVariables.DateTimeFormatElement.DateD), StringResourceDecoder.Decrypt("", 60763) },
                    { MaskVariables.GetDateTimeFormat(MaskVariables.DateTimeFormatElement.TimeH), StringResourceDecoder.Decrypt("", 62808) },
                    { MaskVariables.GetDateTimeFormat(MaskVariables.DateTimeFormatElement.TimeM), StringResourceDecoder.Decrypt("", 60159) },
                    { MaskVariables.GetDateTimeFormat(MaskVariables.DateTimeFormatElement.TimeS), StringResourceDecoder.Decrypt("", 63160) }
                };

                internal DateTimeStep(MaskStepBase history) : base(history)
                {
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 62806));
                    }

                    string maskbatch = await base.ExpandAsync(refItem, counter);
                    DateTime? creation = GetCreationDate(refItem);
                    maskbatch = ReplaceDatePatterns(maskbatch, creationPatterns, creation);
                    // Creation tokens are replaced before current-time tokens, each group through
                    // the same matching routine.
                    maskbatch = ReplaceDatePatterns(maskbatch, currentPatterns, DateTime.Now);

                    return maskbatch;
                }

                private DateTime? GetCreationDate(RenamingDataset refItem)
                {
                    string path = refItem.Path;
                    // A null path gives null, which later removes creation tokens. Otherwise the
                    // file system creation time is converted to local time and round-tripped
                    // through a current-culture string, dropping fractional seconds.
                    return path == null ? null : DateTime.Parse(File.GetCreationTimeUtc(path).ToLocalTime().ToString());
                }

                /// <summary>
                /// For each pattern, matches are taken from the raw mask and each is replaced once,
                /// in order, in the accumulating text. The captured letters are rendered with the
                /// date, or replaced by an empty string when the date is null.
                /// </summary>
                private string ReplaceDatePatterns(string mask, IEnumerable<string> regPatterns, DateTime? date)
                {
                    foreach (string regPattern in regPatterns)
                    {
                        Regex regex = new Regex(regPattern);
                        IEnumerator matchIterator = regex.Matches(this.Mask).GetEnumerator();
                        while (matchIterator.MoveNext())
                        {
                            string datetimeFormat = ((Match)matchIterator.Current).Groups[1].Value;
                            if ((!(date is null)))
                            {
                                datetimeFormat = FormatDate(date.Value, datetimeFormat);
                            }
                            else
                            {
                                datetimeFormat = string.Empty;
                            }

                            mask = regex.Replace(mask, datetimeFormat, 1);
                        }
                    }

                    return mask;
                }

                /// <summary>
                /// Each conversion key is replaced in turn by the date rendered with its .NET
                /// format. Text inserted by an earlier conversion is scanned again by the later
                /// ones.
                /// </summary>
                private string FormatDate(DateTime date, string format)
                {
                    foreach (KeyValuePair<string, string> conversionPair in this.formatConversions)
                    {
                        format = new Regex(conversionPair.Key).Replace(format, date.ToString(conversionPair.Value));
                    }

                    return format;
                }
            }

            /// <summary>
            /// Replaces counter tokens with start + index × step, padded to the configured digit
            /// count.
            /// </summary>
            internal class CounterStep : MaskTransformStep
            {
                private readonly string counterPattern = MaskVariables.GetRegexPattern(MaskVariable.Counter);
                private readonly MaskSettings.CounterSettings counterSettings;

                internal CounterStep(MaskStepBase history, MaskSettings.CounterSettings counter) : base(history)
                {
                    if ((counter == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 61197));
                    }
                    else
                    {
                        this.counterSettings = counter;
                    }
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57864));
                    }

                    string maskbatch = await base.ExpandAsync(refItem, counter);
                    Regex regex = new Regex(this.counterPattern);
                    // Math.Round uses banker's rounding: 2.5 becomes 2 and 3.5 becomes 4. The
                    // rounded value is stored, so a later null Start falls back to it.
                    if ((!(this.counterSettings.Start is null)))
                    {
                        double startAt = Math.Round((double)this.counterSettings.Start);
                        this.counterSettings.lastCorrectStartAt = startAt;
                    }

                    if ((!(this.counterSettings.Step is null)))
                    {
                        double stepBy = Math.Round((double)this.counterSettings.Step);
                        this.counterSettings.lastCorrectStepBy = stepBy;
                    }

                    // Example: Start 10, Step 5, index 3 gives 10 + 15 = 25, shown as "025" with
                    // Digits 3. Start 1, Step -1, index 3 gives -2, shown as "-002" with Digits 3.
                    double? numeric = this.counterSettings.lastCorrectStartAt;
                    double double1 = counter;
                    double? step = this.counterSettings.lastCorrectStepBy;
                    double? offset = step is not null ? double1 * (double)step : null;
                    double? value = (numeric is not null) & (offset is not null) ? numeric.Value + offset.Value : null;

                    // The cast truncates toward zero, but the operands are already whole after
                    // rounding.
                    int number = (int)(double)value;
                    // Invariant culture keeps the digits free of locale-specific signs. Every
                    // counter token in the text receives the same number.
                    return regex.Replace(maskbatch, number.ToString(new string('0', this.counterSettings.Digits), CultureInfo.InvariantCulture));
                }
            }

            /// <summary>
            /// Replaces geometry-type tokens with a short shape name, or with nothing when the
            /// dataset is not a feature class.
            /// </summary>
            internal class GeometryTypeStep : MaskTransformStep
            {
                private readonly string geometryTypePattern = MaskVariables.GetRegexPattern(MaskVariable.GeometryType);

                internal GeometryTypeStep(MaskStepBase history) : base(history)
                {
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 59681));
                    }

                    string maskbatch = await base.ExpandAsync(refItem, counter);
                    GeometryType? gtype = null;
                    // Tables and other non-feature datasets give a null cast here, leaving gtype
                    // null and the replacement empty.
                    Dataset dataset = await refItem.GetDataset();
                    var featureClass = dataset as FeatureClass;
                    // Definition queries must run on the queued CIM thread. gtype is captured and
                    // assigned inside the lambda.
                    await QueuedTask.Run(() =>
                    {
                        if (featureClass != null)
                        {
                            gtype = featureClass.GetDefinition().GetShapeType();
                        }
                    });

                    string gtypeStr = (gtype == null) ? string.Empty : GetGeometryName(gtype.Value);
                    maskbatch = new Regex(this.geometryTypePattern).Replace(maskbatch, gtypeStr);
                    return maskbatch;
                }

                /// <summary>
                /// Five common shape types map to fixed names. Any other type uses its enum name
                /// with a fixed substring removed and is lowercased in the current culture.
                /// </summary>
                private static string GetGeometryName(GeometryType gtype)
                {
                    switch (gtype)
                    {
                        case GeometryType.Point:
                            return StringResourceDecoder.Decrypt("", 61905);
                        case GeometryType.Multipoint:
                            return StringResourceDecoder.Decrypt("", 61610);
                        case GeometryType.Polyline:
                            return StringResourceDecoder.Decrypt("", 59806);
                        case GeometryType.Polygon:
                            return StringResourceDecoder.Decrypt("", 63441);
                        case GeometryType.Multipatch:
                            return StringResourceDecoder.Decrypt("", 59528);
                        default:
                            return gtype.ToString().Replace(StringResourceDecoder.Decrypt("", 60871), string.Empty).ToLower();
                    }
                }
            }

            /// <summary>
            /// Replaces layer-name tokens with the name read from the map member. Anything other
            /// than a Layer or StandaloneTable, or no member at all, gives an empty string.
            /// </summary>
            internal class LayerNameStep : MaskTransformStep
            {
                private readonly string layerNamePattern = MaskVariables.GetRegexPattern(MaskVariable.LayerName);

                internal LayerNameStep(MaskStepBase history) : base(history)
                {
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 59642));
                    }

                    string maskbatch = await base.ExpandAsync(refItem, counter);
                    Regex regex = new Regex(this.layerNamePattern);
                    string layerName = string.Empty;
                    if ((refItem.DataLayer != null))
                    {
                        var layer = refItem.DataLayer as Layer;
                        if ((layer != null))
                        {
                            layerName = LayerNameReader.GetName(layer);
                        }
                        else if ((refItem.DataLayer is StandaloneTable standaloneTable))
                        {
                            layerName = LayerNameReader.GetName(standaloneTable);
                        }
                    }

                    maskbatch = regex.Replace(maskbatch, layerName);
                    return maskbatch;
                }
            }

            /// <summary>
            /// Replaces geodatabase-name tokens with the workspace file name without its extension,
            /// so "data/city.gdb" becomes "city". A missing metadata group or DBName gives an empty
            /// string.
            /// </summary>
            internal class GeodatabaseNameStep : MaskTransformStep
            {
                private readonly string geodatabaseNamePattern = MaskVariables.GetRegexPattern(MaskVariable.GeodatabaseName);

                internal GeodatabaseNameStep(MaskStepBase history) : base(history)
                {
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58094));
                    }

                    string maskbatch = await base.ExpandAsync(refItem, counter);
                    Regex regex = new Regex(this.geodatabaseNamePattern);
                    string gdbName = string.Empty;
                    ItemMetadata metadata = refItem.WorkspaceGroup;
                    if ((metadata != null) && metadata.DBName != null)
                    {
                        gdbName = Path.GetFileNameWithoutExtension(metadata.DBName);
                    }

                    maskbatch = regex.Replace(maskbatch, gdbName);
                    return maskbatch;
                }
            }

            /// <summary>
            /// Final step of the chain. It changes letter case in the current culture and leaves
            /// null or empty results alone.
            /// </summary>
            internal class CaseStep : MaskTransformStep
            {
                private readonly MaskSettings.CaseSettings caseSettings;

                internal CaseStep(MaskStepBase history, MaskSettings.CaseSettings caseSettings) : base(history)
                {
                    this.caseSettings = caseSettings;
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57501));
                    }

                    string maskbatch = await base.ExpandAsync(refItem, counter);
                    if (!(string.IsNullOrEmpty(maskbatch)))
                    {
                        var c = this.caseSettings;
                        switch (c)
                        {
                            case MaskSettings.CaseSettings.Unchanged:
                                break;
                            case MaskSettings.CaseSettings.AllLowercase:
                                maskbatch = maskbatch.ToLower();
                                break;
                            case MaskSettings.CaseSettings.AllUppercase:
                                maskbatch = maskbatch.ToUpper();
                                break;
                            case MaskSettings.CaseSettings.FirstLetterUppercase:
                                // Example: "rOADS_main" becomes "Roads_main". A one-character
                                // string works because Substring(1) returns an empty string.
                                maskbatch = maskbatch.Substring(0, 1).ToUpper() + maskbatch.Substring(1).ToLower();
                                break;
                            default:
                                // Reached only by enum values cast from undefined integers.
                                throw new ArgumentOutOfRangeException(StringResourceDecoder.Decrypt("", 62697) + (object)this.caseSettings);
                        }
                    }

                    return maskbatch;
                }
            }

            /// <summary>
            /// Runs after every placeholder is expanded and before the case change, so it can alter
            /// substituted values.
            /// </summary>
            internal class SearchReplaceStep : MaskTransformStep
            {
                private readonly MaskSettings.SearcherSettings searcher;

                internal SearchReplaceStep(MaskStepBase history, MaskSettings.SearcherSettings search) : base(history)
                {
                    if ((search == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58751));
                    }

                    this.searcher = search;
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57471));
                    }

                    string maskbatch = await base.ExpandAsync(refItem, counter);
                    if (!(string.IsNullOrEmpty(maskbatch)))
                    {
                        if ((!string.IsNullOrEmpty(this.searcher.SearchFor)))
                        {
                            // string.Replace is ordinal and case-sensitive and replaces every
                            // occurrence. A null ReplaceWith removes the occurrences. An empty
                            // SearchFor skips the step, since Replace would reject it.
                            maskbatch = maskbatch.Replace(this.searcher.SearchFor, this.searcher.ReplaceWith);
                        }
                    }

                    return maskbatch;
                }
            }

            /// <summary>
            /// Replaces spatial-reference name tokens with the feature class's spatial reference
            /// name, or with an empty string for non-feature datasets or an unnamed reference.
            /// </summary>
            internal class SpatialReferenceStep : MaskTransformStep
            {
                private readonly string spatialReferenceNamePattern = MaskVariables.GetRegexPattern(MaskVariable.SpatialReferenceName);
                private readonly string spatialReferenceAbbreviationPattern = MaskVariables.GetRegexPattern(MaskVariable.SpatialReferenceAbbreviation);
                private readonly string spatialReferenceAliasPattern = MaskVariables.GetRegexPattern(MaskVariable.SpatialReferenceAlias);

                internal SpatialReferenceStep(MaskStepBase history) : base(history)
                {
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 59633));
                    }

                    string text = await base.ExpandAsync(refItem, counter);
                    // The async lambda overload makes QueuedTask.Run wait for the inner task. The
                    // captured text variable is therefore updated before it is returned below.
                    await QueuedTask.Run(async () =>
                    {
                        Dataset dataset = await refItem.GetDataset();
                        SpatialReference sref = (dataset as FeatureClass)?.GetDefinition().GetSpatialReference();
                        Regex regex = new Regex(this.spatialReferenceNamePattern);
                        string replace = (sref != null) ? (sref.Name ?? string.Empty) : string.Empty;
                        text = regex.Replace(text, replace);
                    });
                    return text;
                }
            }

            /// <summary>
            /// Replaces unit-name tokens with the spatial reference's unit name. A failure is
            /// logged and the text from the inner steps is returned unchanged.
            /// </summary>
            internal class UnitStep : MaskTransformStep
            {
                private readonly string unitNamePattern = MaskVariables.GetRegexPattern(MaskVariable.UnitName);
                private readonly string unitAbbreviationPattern = MaskVariables.GetRegexPattern(MaskVariable.UnitAbbreviation);
                private readonly string unitAliasPattern = MaskVariables.GetRegexPattern(MaskVariable.UnitAlias);

                internal UnitStep(MaskStepBase history) : base(history)
                {
                }

                internal override async Task<string> ExpandAsync(RenamingDataset refItem, int counter)
                {
                    if ((refItem == null))
                    {
                        throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58146));
                    }

                    string text = await base.ExpandAsync(refItem, counter);
                    try
                    {
                        await QueuedTask.Run(async () =>
                        {
                            Dataset dataset = await refItem.GetDataset();
                            SpatialReference sref = (dataset as FeatureClass)?.GetDefinition().GetSpatialReference();
                            Regex regex = new Regex(this.unitNamePattern);
                            string replace;
                            // No spatial reference gives an empty string. A reference whose unit
                            // or unit name is null instead gets the fallback text from the next
                            // statement.
                            if (sref == null)
                            {
                                replace = string.Empty;
                            }
                            else
                            {
                                Unit unit = sref.Unit;
                                replace = (unit != null) ? unit.Name : null;
                            }

                            replace ??= StringResourceDecoder.Decrypt("", 61220);
                            text = regex.Replace(text, replace);
                        });
                    }
                    catch (Exception exc)
                    {
                        // Exceptions from the dataset or definition calls are logged and swallowed
                        // here.
                        SingletonHolder0275.LogException(exc);
                    }

                    return text;
                }
            }
        }

        /// <summary>
        /// Stores MaskSettings as an XML document with one root. Every value, including those held
        /// in fields named as attributes, is written as a child element.
        /// </summary>
        public static class MaskSettingsSerializer
        {
            private static readonly XName RootName = XName.Get(StringResourceDecoder.Decrypt("", 61410));
            private static readonly XName MaskAttributeName = XName.Get(StringResourceDecoder.Decrypt("", 62943));
            private static readonly XName CounterElementName = XName.Get(StringResourceDecoder.Decrypt("", 57567));
            private static readonly XName StartAttributeName = XName.Get(StringResourceDecoder.Decrypt("", 60062));
            private static readonly XName StepAttributeName = XName.Get(StringResourceDecoder.Decrypt("", 62335));
            private static readonly XName DigitsAttributeName = XName.Get(StringResourceDecoder.Decrypt("", 59080));
            private static readonly XName SequenceTypeAttributeName = XName.Get(StringResourceDecoder.Decrypt("", 60948));
            private static readonly XName SearcherElementName = XName.Get(StringResourceDecoder.Decrypt("", 63418));
            private static readonly XName SearchForAttributeName = XName.Get(StringResourceDecoder.Decrypt("", 61890));
            private static readonly XName ReplaceWithAttributeName = XName.Get(StringResourceDecoder.Decrypt("", 62289));
            private static readonly XName CaseAttributeName = XName.Get(StringResourceDecoder.Decrypt("", 61971));
            /// <summary>
            /// The first argument is the file path and the second the settings; both are required.
            /// Enums are written by name. A null Start or Step produces an empty element, which
            /// LoadMaskSettings reads back as null.
            /// </summary>
            public static void SaveMaskSettings(string a, RenamingProcessor.MaskSettings b)
            {
                if ((b == null))
                {
                    throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58985));
                }
                if (string.IsNullOrEmpty(a))
                {
                    throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 59982));
                }
                XDocument xDoc = new XDocument(new object[] {
                    new XElement(RootName)});
                if (xDoc.Element(RootName) != null)
                {
                    xDoc.Element(RootName).Add(new XElement(MaskAttributeName, b.Mask));
                    xDoc.Element(RootName).Add(new XElement(CounterElementName, new object[] {
                        new XElement(StartAttributeName, b.Counter.Start),
                        new XElement(StepAttributeName, b.Counter.Step),
                        new XElement(DigitsAttributeName, b.Counter.Digits),
                        new XElement(SequenceTypeAttributeName, b.Counter.SequenceType.ToString())}));
                    xDoc.Element(RootName).Add(new XElement(SearcherElementName, new object[] {
                        new XElement(SearchForAttributeName, b.Searcher.SearchFor),
                        new XElement(ReplaceWithAttributeName, b.Searcher.ReplaceWith)}));
                    xDoc.Element(RootName).Add(new XElement(CaseAttributeName, b.Case.ToString()));
                }
                // XDocument.Save creates the file or overwrites an existing one.
                xDoc.Save(a);
            }

            /// <summary>
            /// Returns null when the root element is missing. A missing file makes XDocument.Load
            /// throw, and bad numbers or enum names throw from the parsers. Missing child elements
            /// fall back to defaults.
            /// </summary>
            public static RenamingProcessor.MaskSettings LoadMaskSettings(string a)
            {
                if (string.IsNullOrEmpty(a))
                {
                    throw new ArgumentException(StringResourceDecoder.Decrypt("", 60265));
                }
                XElement xEMaskSettings = XDocument.Load(a).Element(RootName);
                if ((xEMaskSettings == null))
                {
                    return null;
                }
                string mask = ReadString(xEMaskSettings, MaskAttributeName);
                RenamingProcessor.MaskSettings.CounterSettings counterSettings = new RenamingProcessor.MaskSettings.CounterSettings();
                XElement xEMaskSettingsCount = xEMaskSettings.Element(CounterElementName);
                if ((xEMaskSettingsCount != null))
                {
                    // A missing Start or Step element gives 1, and an empty one gives null. This
                    // mirrors how SaveMaskSettings writes null.
                    counterSettings.Start = ReadDouble(xEMaskSettingsCount, StartAttributeName, 1);
                    counterSettings.Step = ReadDouble(xEMaskSettingsCount, StepAttributeName, 1);
                    counterSettings.Digits = ReadInt(xEMaskSettingsCount, DigitsAttributeName, 1);
                    // Defaults to Workspace only when the counter block exists. Without a counter
                    // block, CounterSettings keeps its zero value, All.
                    counterSettings.SequenceType = ReadValue(xEMaskSettingsCount, SequenceTypeAttributeName, RenamingProcessor.MaskSettings.SequenceType.Workspace);
                }
                RenamingProcessor.MaskSettings.SearcherSettings searcherSettings = new RenamingProcessor.MaskSettings.SearcherSettings();
                XElement xEMaskSettingsSearch = xEMaskSettings.Element(SearcherElementName);
                // Without a searcher block, both strings stay null. With the block present but a
                // child missing, ReadString returns an empty string instead.
                if ((xEMaskSettingsSearch != null))
                {
                    searcherSettings.SearchFor = ReadString(xEMaskSettingsSearch, SearchForAttributeName);
                    searcherSettings.ReplaceWith = ReadString(xEMaskSettingsSearch, ReplaceWithAttributeName);
                }
                RenamingProcessor.MaskSettings.CaseSettings caseSettings = ReadValue(xEMaskSettings, CaseAttributeName, RenamingProcessor.MaskSettings.CaseSettings.Unchanged);
                RenamingProcessor.MaskSettings maskSettings1 = new RenamingProcessor.MaskSettings();
                maskSettings1.Mask = mask;
                maskSettings1.Counter = counterSettings;
                maskSettings1.Searcher = searcherSettings;
                maskSettings1.Case = caseSettings;
                return maskSettings1;
            }

            /// <summary>
            /// A missing child element yields an empty string, never null.
            /// </summary>
            private static string ReadString(XElement a, XName b)
            {
                XElement xE = a.Element(b);
                if ((xE != null))
                {
                    return xE.Value;
                }
                return string.Empty;
            }

            private static int ReadInt(XElement a, XName b, int c)
            {
                XElement xE = a.Element(b);
                if ((xE != null))
                {
                    // int.Parse uses the current culture and throws FormatException on non-numeric
                    // text.
                    return int.Parse(xE.Value);
                }
                return c;
            }

            private static double? ReadDouble(XElement a, XName b, double c)
            {
                XElement xE = a.Element(b);
                if ((xE != null))
                {
                    // The XElement conversion to double? uses XmlConvert, which is
                    // culture-invariant, so "1.5" parses the same under any locale. Non-numeric
                    // text throws FormatException.
                    return xE.Value.Length == 0 ? null : (double?)xE;
                }
                return c;
            }

            private static T0 ReadValue<T0>(XElement a, XName b, T0 c)
            {
                XElement xE = a.Element(b);
                if ((xE != null))
                {
                    // Enum.Parse is case-sensitive and also accepts numeric strings. Any other
                    // text throws ArgumentException.
                    return (T0)Enum.Parse(typeof(T0), xE.Value);
                }
                return c;
            }
        }

        /// <summary>
        /// Placeholder kinds the mask can contain. Name is 0, and every member has an entry in
        /// MaskVariables' token table.
        /// </summary>
        public enum MaskVariable
        {
            Name = 0,
            NameRange,
            Counter,
            LayerName,
            GeometryType,
            GeodatabaseName,
            SpatialReferenceName,
            SpatialReferenceAbbreviation,
            SpatialReferenceAlias,
            DatumName,
            DatumAbbreviation,
            DatumAlias,
            UnitName,
            UnitAbbreviation,
            UnitAlias,
            StatisticsFieldsCount,
            CurrentDate,
            CreationDate,
            CurrentTime,
            CreationTime,
            DefaultDateTime
        }
    }
}
