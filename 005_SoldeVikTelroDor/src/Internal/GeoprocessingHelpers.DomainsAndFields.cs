/*
 * Starts ArcGIS Pro geoprocessing work asynchronously and returns each result as a
 * Task<IGPResult>. Most methods copy their arguments, an optional CancellationToken and, where
 * offered, GPExecuteToolFlags into a struct state machine of their own. They then set its state to
 * -1, start it through an AsyncTaskMethodBuilder and hand back that builder's task, so the real
 * work runs in the state machine's MoveNext. ExecuteWithValuesAsync is the exception: it packs its
 * arguments into a value array and calls ExecuteTool directly with the summary tool, and
 * ExecuteTableToolAsync reaches it by turning a Table into a path string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal {
    
	internal static partial class GeoprocessingHelpers {
        /// <summary>
        /// Builder is assigned before Start because the state machine completes its task through
        /// that builder. Start runs MoveNext at once on the caller's thread until the first await
        /// that is not yet complete, so any work before that await finishes before this method
        /// returns.
        /// </summary>
        public static Task<IGPResult> ExecuteToolAsync(string firstPart, string secondPart, string thirdPart, string fourthPart,
            CancellationToken? cancellationToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None) {
            var machine = default(CombinePathsStateMachine);
            machine.Builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.FirstPart = firstPart;
            machine.SecondPart = secondPart;
            machine.ThirdPart = thirdPart;
            machine.FourthPart = fourthPart;
            machine.CancellationToken = cancellationToken;
            machine.ExecuteFlags = executeFlags;
            // By the usual async convention, -1 marks the machine as not yet started, so MoveNext
            // runs from its beginning.
            machine.State = -1;
            // Start takes the struct by ref and runs it in place. If MoveNext suspends, the
            // builder moves a boxed copy to the heap, which is why every field has to be set
            // before this call.
            machine.Builder.Start(ref machine);
            // Task is read after Start. If the machine already finished without suspending, this
            // is an already completed task.
            return machine.Builder.Task;
        }

        /// <summary>
        /// Uses the same start sequence as ExecuteToolAsync with a different state machine. All
        /// four strings, the token and the flags are stored unchanged.
        /// </summary>
        public static Task<IGPResult> ExecuteToolWithArgsAsync(string parameter1, string parameter2, string parameter3, string parameter4,
            CancellationToken? cancellationToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None) {
            var machine = default(ExecuteToolAsyncState);
            machine.builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.parameter1 = parameter1;
            machine.parameter2 = parameter2;
            machine.parameter3 = parameter3;
            machine.parameter4 = parameter4;
            machine.cancellationToken = cancellationToken;
            machine.executeFlags = executeFlags;
            machine.state = -1;
            machine.builder.Start(ref machine);
            return machine.builder.Task;
        }

        /// <summary>
        /// CodedValue gives "Coded Value Domain" and Range gives "Range Domain". Any other value,
        /// including an undefined numeric cast, falls back to the enum's ToString, so a value cast
        /// from 7 yields "7".
        /// </summary>
        private static string ToDisplayName(this DomainType domainType) {
            switch (domainType) {
                case DomainType.CodedValue:
                    return "Coded Value Domain";
                case DomainType.Range:
                    return "Range Domain";
                default:
                    return domainType.ToString();
            }
        }

        /// <summary>
        /// This method does no validation of its own. It only captures the table, field, domain
        /// name, field type and domain type for the state machine.
        /// </summary>
        public static Task<IGPResult> CreateFieldDomainAsync(string tableName, string fieldName,
            string domainName, FieldType fieldType, DomainType domainType,
            CancellationToken? cancellation = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None) {
            var machine = default(CreateFieldDomainState);
            machine.Builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.TableName = tableName;
            machine.FieldName = fieldName;
            machine.DomainName = domainName;
            machine.FieldType = fieldType;
            machine.DomainType = domainType;
            machine.Cancellation = cancellation;
            machine.Flags = flags;
            machine.State = -1;
            machine.Builder.Start(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// The nullable parameters let callers leave out the field name, field type, domain type
        /// and split and merge policies. Omitted values are stored as null, and the state machine
        /// decides how to treat them.
        /// </summary>
        public static Task<IGPResult> CreateDomainAsync(string domainName, string tableName,
            string fieldName = null, DomainFieldType? fieldType = null, DomainType? domainType = null,
            DomainSplitPolicy? splitPolicy = null, DomainMergePolicy? mergePolicy = null,
            CancellationToken? cancellation = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None) {
            var machine = default(CreateDomainState);
            machine.Builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.DomainName = domainName;
            machine.TableName = tableName;
            machine.FieldName = fieldName;
            machine.FieldType = fieldType;
            machine.DomainType = domainType;
            machine.SplitPolicy = splitPolicy;
            machine.MergePolicy = mergePolicy;
            machine.Cancellation = cancellation;
            machine.Flags = flags;
            machine.State = -1;
            machine.Builder.Start(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// Only a source and a target path are captured, together with the optional token and
        /// flags.
        /// </summary>
        public static Task<IGPResult> ExecuteBasicToolAsync(string sourcePath, string targetPath,
            CancellationToken? cancelToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None) {
            var machine = default(ExecuteBasicState);
            machine.builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.sourcePath = sourcePath;
            machine.targetPath = targetPath;
            machine.cancelToken = cancelToken;
            machine.executeFlags = executeFlags;
            machine.state = -1;
            machine.builder.Start(ref machine);
            return machine.builder.Task;
        }

        /// <summary>
        /// Holds three string inputs and follows the same builder and Start sequence as the methods
        /// above.
        /// </summary>
        public static Task<IGPResult> ExecuteToolWithNoteAsync(string input1, string input2, string input3,
            CancellationToken? cancellationToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None) {
            var machine = default(ExecuteWithNoteState);
            machine.Builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.Input1 = input1;
            machine.Input2 = input2;
            machine.Input3 = input3;
            machine.CancellationToken = cancellationToken;
            machine.ExecuteFlags = executeFlags;
            machine.State = -1;
            machine.Builder.Start(ref machine);
            return machine.Builder.Task;
        }

        public static Task<IGPResult> ExecuteWithValuesAsync(string input, string target, object value,
            IEnumerable<string> fields = null, bool delete = false,
            CancellationToken? cancellationToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None) {
            // The five entries are, in order: input, target, value, the field names copied to an
            // array (or null when fields is null), and a keyword chosen by delete. For example,
            // fields {"A","B"} with delete false gives [input, target, value, ["A","B"],
            // "SAVE_FIELD"]. ToArray enumerates the sequence once, right here.
            IReadOnlyList<string> values = InstanceHolder40611.MakeValueArray(new object[] { input, target, value, fields != null ? fields.ToArray() : null, (delete ? "DELETE_FIELD" : "SAVE_FIELD") });
            // No state machine is built here. The task from ExecuteTool is returned directly, with
            // the token and flags forwarded and null as the last argument.
            return InstanceHolder41211.ExecuteTool(ToolNames.SummaryTool, values, cancellationToken, executeFlags, null);
        }

        /// <summary>
        /// GetPathString turns the Table into a path string. Every other argument is passed to
        /// ExecuteWithValuesAsync unchanged.
        /// </summary>
        public static Task<IGPResult> ExecuteTableToolAsync(Table table, string target, object value,
            IEnumerable<string> fields = null, bool delete = false,
            CancellationToken? cancellationToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None)
            => ExecuteWithValuesAsync(InstanceHolder13812.GetPathString(table), target, value, fields, delete, cancellationToken, executeFlags);

        /// <summary>
        /// The items sequence is stored as given and is not enumerated here, unlike the field list
        /// in ExecuteWithValuesAsync, which is copied with ToArray.
        /// </summary>
        public static Task<IGPResult> ExecuteToolWithListAsync(string firstInput, string secondInput,
            IEnumerable<string> items,
            CancellationToken? cancelToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None) {
            var machine = default(EnumerableInputToolRun);
            machine.Builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.FirstInput = firstInput;
            machine.SecondInput = secondInput;
            machine.Items = items;
            machine.CancelToken = cancelToken;
            machine.ExecuteFlags = executeFlags;
            machine.State = -1;
            machine.Builder.Start(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// Three string arguments and an item sequence are captured. As in
        /// ExecuteToolWithListAsync, the sequence is kept as the enumerable itself.
        /// </summary>
        public static Task<IGPResult> ExecuteSpatialToolAsync(string firstArgument, string secondArgument, string thirdArgument, IEnumerable<string> items,
            CancellationToken? cancellationToken = null, GPExecuteToolFlags executeFlags = GPExecuteToolFlags.None) {
            var machine = default(ExecuteSpatialState);
            machine.Builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.FirstArgument = firstArgument;
            machine.SecondArgument = secondArgument;
            machine.ThirdArgument = thirdArgument;
            machine.Items = items;
            machine.CancellationToken = cancellationToken;
            machine.ExecuteFlags = executeFlags;
            machine.State = -1;
            machine.Builder.Start(ref machine);
            return machine.Builder.Task;
        }

        /// <summary>
        /// The defaults are precision 9, scale 0, length 255, an empty alias and domain, nullable
        /// and not required. Unlike the other methods, neither AddField overload takes
        /// GPExecuteToolFlags; only a cancellation token can be passed.
        /// </summary>
        public static Task<IGPResult> AddField(string table, string fieldName, FieldType fieldType,
            int fieldPrecision = 9, int fieldScale = 0,
            int fieldLength = 255, string fieldAlias = "",
            bool isNullable = true, bool isRequired = false,
            string domain = "",
            CancellationToken? cancellationToken = null) {
            var machine = default(AddFieldAsyncState);
            machine.builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.fieldName = table;
            machine.fieldAlias = fieldName;
            machine.fieldType = fieldType;
            machine.length = fieldPrecision;
            machine.precision = fieldScale;
            machine.scale = fieldLength;
            machine.defaultValue = fieldAlias;
            machine.isNullable = isNullable;
            machine.isRequired = isRequired;
            machine.domainName = domain;
            machine.cancellationToken = cancellationToken;
            machine.state = -1;
            machine.builder.Start(ref machine);
            return machine.builder.Task;
        }

        /// <summary>
        /// This overload has the same defaults as the string one but keeps the Table object itself
        /// in its own state machine, AddFieldAsyncState2, instead of a path string.
        /// </summary>
        public static Task<IGPResult> AddField(Table table, string fieldName, FieldType fieldType,
            int fieldPrecision = 9, int fieldScale = 0,
            int fieldLength = 255, string fieldAlias = "",
            bool isNullable = true, bool isRequired = false,
            string domain = "",
            CancellationToken? cancellationToken = null) {
            var machine = default(AddFieldAsyncState2);
            machine.Builder = AsyncTaskMethodBuilder<IGPResult>.Create();
            machine.Table = table;
            machine.FieldName = fieldName;
            machine.FieldType = fieldType;
            machine.FieldLength = fieldPrecision;
            machine.FieldPrecision = fieldScale;
            machine.FieldScale = fieldLength;
            machine.AliasName = fieldAlias;
            machine.IsNullable = isNullable;
            machine.IsRequired = isRequired;
            machine.DefaultValue = domain;
            machine.CancellationToken = cancellationToken;
            machine.State = -1;
            machine.Builder.Start(ref machine);
            return machine.Builder.Task;
        }
    }
}
