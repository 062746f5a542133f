/*
 * Checks tool-dialog parameters and proposed output or field names, and returns an IMessageLog of
 * errors and warnings. Validate picks a checker from a static table keyed by parameter type. The
 * source, output and output-file checkers test one rule after another and stop at the first that
 * fails. The field-name checkers share one pattern: they count the existing fields, append the
 * proposed fields after them, and pass the whole list to vva.drqc. They then skip past the
 * existing count and match the remaining results back to parameter keys by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Utilities;
using XtFieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// <para>Contains methods that validate value of XtParameter.</para>
    /// <para>This is internal class and should not be used outside of XTools framework.</para>
    /// </summary>
    internal static class ParameterValidator
    {
        /// <summary>
        /// Maps a parameter's Type to its checker, for example SourceItemList to
        /// BuildDatasetOptions. Dictionary lookup uses Type equality, so a subclass of a listed
        /// type only matches if Slot431.cppe yields the listed type itself. A type with no entry
        /// goes to vpn.drfc in Validate.
        /// </summary>
        private static readonly Dictionary<Type, Func<IParameter, IMessageLog>> Validators =
            new Dictionary<Type, Func<IParameter, IMessageLog>>
            {
                [typeof(SourceItemList)] = BuildDatasetOptions,
                [typeof(OutputFeatureClassParameter)] = ResolveDatasetItem,
                [typeof(OutputFileParameter2)] = ResolveContainerItem,
                [typeof(DatasetParameter)] = ResolveRasterItem,
                [typeof(DatasetOutputParameter)] = ValidateFeatureDatasetItem,
                [typeof(OutputFileParameter)] = ValidateOutputFile
            };

        /// <summary>
        /// Validates a dialog parameter.
        /// </summary>
        /// <param name="parameter">Parameter being validated.</param>
        /// <returns>Returns dialog validation.</returns>
        public static IMessageLog Validate(IParameter parameter)
        {
            // Validate arguments
            if (parameter == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 57511));

            // A registered type runs its checker through vtf.drmm. Any other type runs vpn.drfc,
            // so adding a parameter type to the table changes which path it takes here.
            if (Validators.TryGetValue(Slot431.cppe(parameter), out var validateMethod))
                return vtf.drmm(validateMethod, parameter);
            else
                return vpn.drfc(parameter);
        }

        /// <summary>
        /// Validates a source list parameter.
        /// </summary>
        /// <param name="parameter">Parameter being validated.</param>
        /// <returns>Returns parameter validation.</returns>
        public static IMessageLog BuildDatasetOptions(IParameter parameter)
        {
            // Validate arguments
            if (parameter == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 60656));

            // Each checker is public and can be called directly, not only through Validate. So
            // each one repeats the type test and throws an argument exception when the wrong
            // parameter kind arrives.
            if (!(parameter is SourceItemList sourceList))
                throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 59623), StringResourceDecoder.Decrypt("", 60656));

            // When vtg.drmo holds, every item in the list is checked and messages are keyed by
            // item name in a KeyedValidationResults<string>. Otherwise only the single data source
            // below is checked.
            if (vtg.drmo(sourceList))
            {
                KeyedValidationResults<string> results = vth.drmq();

                // When cvhs reports true, the results object is returned before any item is
                // examined.
                if (ParameterEnabledChecker.cvhs(parameter))
                    return results;

                // The enumeration is copied into an array once, so the loop indexes a fixed
                // snapshot of the list.
                IDataSource[] sources = vti.drms(sourceList).ToArray();
                for (int i = 0; i < sources.Length; i++)
                {
                    IDataSource item = sources[i];
                    string name = InstanceHolder04310.ctas(item);
                    // Only items that are FailedDataSource produce messages. Every other item
                    // passes without adding anything to results.
                    if (item is FailedDataSource gdb)
                    {
                        // File and enterprise geodatabase failures get the path-formatted vtl.drmy
                        // message at Medium. Mobile geodatabase failures get vtm.drna at Low. Any
                        // other UpdateMode adds nothing for the item.
                        switch (vtj.drmu(gdb))
                        {
                            case UpdateMode.FileGeodatabase:
                            case UpdateMode.EnterpriseGeodatabase:
                                StaticHolder057.cwby(vtk.drmw(results, name), SingletonHolder3315.cofi(vtl.drmy(), name), ErrorSeverity.Medium);
                                break;
                            case UpdateMode.MobileGeodatabase:
                                StaticHolder057.cwby(vtk.drmw(results, name), vtm.drna(), ErrorSeverity.Low);
                                break;
                        }
                    }
                }
                return results;
            }

            // This is the single-source path, which returns a plain IMessageLog instead of keyed
            // results.
            if (ParameterEnabledChecker.cvhs(parameter))
                return StaticHolder326.cwws();

            string path = InstanceHolder05610.ctbs(parameter);
            IDataSource dataSource = InstanceHolder4628.GetDataSource(sourceList);
            // If no data source can be obtained, a Medium message that includes the parameter's
            // path is returned.
            if (dataSource == null)
                return vpm.drfa(SingletonHolder3315.cofi(vtl.drmy(), path), ErrorSeverity.Medium);

            // A data source that is not a FailedDataSource needs no further checks.
            if (!(dataSource is FailedDataSource source))
                return StaticHolder326.cwws();

            // The UpdateMode and the dataset type from DatasetTypeProvider.cutw together choose
            // the message. For example, a mobile geodatabase source whose type is RasterDataset
            // returns vtq.drni at High, while the same type in a file geodatabase returns it at
            // Medium. Mobile sources of any other dataset type get vtm.drna at Low. An UpdateMode
            // not listed passes.
            switch (vtj.drmu(source))
            {
                case UpdateMode.FileGeodatabase:
                    // The file and enterprise cases test the same types in the same order and give
                    // the same messages, all at Medium. They fall back to the path-formatted
                    // vtl.drmy message.
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.File)
                        return vpm.drfa(SingletonHolder3315.cofi(vto.drne(), path), ErrorSeverity.Medium);
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.Container)
                        return vpm.drfa(vtp.drng(), ErrorSeverity.Medium);
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.RasterDataset)
                        return vpm.drfa(vtq.drni(), ErrorSeverity.Medium);
                    return vpm.drfa(SingletonHolder3315.cofi(vtl.drmy(), path), ErrorSeverity.Medium);
                case UpdateMode.EnterpriseGeodatabase:
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.File)
                        return vpm.drfa(SingletonHolder3315.cofi(vto.drne(), path), ErrorSeverity.Medium);
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.Container)
                        return vpm.drfa(vtp.drng(), ErrorSeverity.Medium);
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.RasterDataset)
                        return vpm.drfa(vtq.drni(), ErrorSeverity.Medium);
                    return vpm.drfa(SingletonHolder3315.cofi(vtl.drmy(), path), ErrorSeverity.Medium);
                case UpdateMode.MobileGeodatabase:
                    // For mobile geodatabases the file, container and raster cases are raised to
                    // High, unlike the two cases above.
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.File)
                        return vpm.drfa(vtr.drnk(), ErrorSeverity.High);
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.Container)
                        return vpm.drfa(vtp.drng(), ErrorSeverity.High);
                    if (DatasetTypeProvider.cutw(vtn.drnc(sourceList)) == XtDatasetType.RasterDataset)
                        return vpm.drfa(vtq.drni(), ErrorSeverity.High);
                    return vpm.drfa(vtm.drna(), ErrorSeverity.Low);
                default:
                    return StaticHolder326.cwws();
            }
        }

        /// <summary>
        /// <para>Validates dataset path.</para>
        /// </summary>
        /// <param name="path">Path being validated.</param>
        /// <returns>Returns parameter validation.</returns>
        internal static IMessageLog ResolveDatastorePath(string path)
        {
            // The message is built once with the path and reused by every failure return below,
            // including the catch.
            string message = SingletonHolder3315.cofi(vtl.drmy(), path);

            // Try to get Datastore from the path
            var (success, datastore, _, datasetName) = DatastoreOpener.drno(path, null);

            // A path that cannot be opened as a datastore fails here, before the try block, with
            // nothing to dispose.
            if (!success)
                return vpm.drfa(message, ErrorSeverity.Medium);

            try
            {
                // The datastore's own path is used in the checks that follow, not the path the
                // caller passed in.
                string datastorePath = vtv.drns(vtu.drnq(datastore));
                // When InstanceHolder4717.cuhq holds for the datastore path and Slot260.cpca holds
                // for InstanceHolder0529.crni of it, the shared Medium message is returned.
                if (InstanceHolder4717.cuhq(datastorePath) && Slot260.cpca(InstanceHolder0529.crni(datastorePath)))
                    return vpm.drfa(message, ErrorSeverity.Medium);

                // Only shapefile file-system datastores go on to vty.drny, which is given the
                // datastore path and the dataset name. Other file-system types fall through to the
                // final return.
                if (datastore is FileSystemDatastore fs)
                {
                    if (vtw.drnu(fs) is FileSystemConnectionPath connectionPath &&
                        vtx.drnw(connectionPath) == FileSystemDatastoreType.Shapefile)
                        return vty.drny(StaticHolder326.cwws(), datastorePath, datasetName);
                }
                else if (datastore is Geodatabase gdb)
                    return vtz.droa(StaticHolder326.cwws(), gdb, datasetName);
            }
            catch
            {
                // Any exception from the checks above is turned into the shared Medium message
                // instead of propagating to the dialog.
                return vpm.drfa(message, ErrorSeverity.Medium);
            }
            finally
            {
                // The finally block runs on every exit from the try, including its returns and the
                // catch. This releases the datastore opened above on each path, and the
                // null-conditional call covers a null datastore.
                datastore?.Dispose();
            }

            // This is reached by non-shapefile file-system datastores and by datastore kinds that
            // are neither file-system nor geodatabase.
            return StaticHolder326.cwws();
        }

        /// <summary>
        /// <para>Validates an output feature class parameter.</para>
        /// </summary>
        /// <param name="parameter">Parameter being validated.</param>
        /// <returns>Returns parameter validation.</returns>
        public static IMessageLog ResolveDatasetItem(IParameter parameter)
        {
            // Validate arguments
            if (parameter == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 62194));

            // An OutputFeatureClassParameter is required. Any other parameter type throws instead
            // of returning a message.
            if (!(parameter is OutputFeatureClassParameter dataset))
                throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 62547), StringResourceDecoder.Decrypt("", 62194));

            // The same vua.droc check serves ResolveContainerItem and ResolveRasterItem. The three
            // methods differ only in the parameter type they require.
            return vua.droc(dataset);
        }

        /// <summary>
        /// <para>Validates an output file parameter.</para>
        /// </summary>
        /// <param name="parameter">Parameter being validated.</param>
        /// <returns>Returns parameter validation.</returns>
        public static IMessageLog ResolveContainerItem(IParameter parameter)
        {
            // Validate arguments
            if (parameter == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 62556));

            // An OutputFileParameter2 is required. This is the key this checker has in the
            // Validators table.
            if (!(parameter is OutputFileParameter2 dataset))
                throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 57840), StringResourceDecoder.Decrypt("", 62556));

            return vua.droc(dataset);
        }

        /// <summary>
        /// <para>Validates a dataset parameter.</para>
        /// </summary>
        /// <param name="parameter">Parameter being validated.</param>
        /// <returns>Returns parameter validation.</returns>
        public static IMessageLog ResolveRasterItem(IParameter parameter)
        {
            // Validate arguments
            if (parameter == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 61303));

            // A DatasetParameter is required. This is the key this checker has in the Validators
            // table.
            if (!(parameter is DatasetParameter dataset))
                throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 61152), StringResourceDecoder.Decrypt("", 61303));

            return vua.droc(dataset);
        }

        /// <summary>
        /// <para>Validates output path.</para>
        /// </summary>
        /// <param name="parameter">Parameter being validated.</param>
        /// <returns>Returns parameter validation.</returns>
        public static IMessageLog ValidateFeatureDatasetItem(IParameter parameter)
        {
            // Validate arguments
            if (parameter == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 59013));

            // A DatasetOutputParameter is required. Only the type is tested, and the parameter is
            // used through its interface from here on.
            if (!(parameter is DatasetOutputParameter))
                throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 63714), StringResourceDecoder.Decrypt("", 59013));

            // A Derived parameter returns without any checks, before the enabled test and before a
            // datastore is opened.
            var t = InstanceHolder4477.csru(parameter);

            // return result if unevaluated
            if (t == ParameterType.Derived)
                return StaticHolder326.cwws();

            if (ParameterEnabledChecker.cvhs(parameter))
                return StaticHolder326.cwws();

            // The path is read only after the early exits, so skipped parameters never reach
            // DatastoreOpener.drno.
            string path = InstanceHolder05610.ctbs(parameter);

            var message = SingletonHolder3315.cofi(vtl.drmy(), path);
            // The tuple gives whether the open succeeded, the datastore, any feature dataset the
            // path points into, and the final dataset name.
            var (success, datastore, featureDataset, datasetName) = DatastoreOpener.drno(path, null);

            if (success == false)
                return vpm.drfa(message, ErrorSeverity.Medium);

            // A path that resolves inside a feature dataset is rejected with vub.droe before any
            // name checks run.
            if (featureDataset != null)
                return vpm.drfa(vub.droe(), ErrorSeverity.Medium);

            try
            {
                var datastorePath = vtv.drns(vtu.drnq(datastore));

                // The output name taken from the path must be one of three accepted strings, an
                // empty string or null. The comparison uses the vuc.drog comparer, not string
                // equality.
                var outputName = Slot271.GetValue(path);

                var valid = new[]
                {
                    StringResourceDecoder.Decrypt("", 59488),
                    StringResourceDecoder.Decrypt("", 62789),
                    StringResourceDecoder.Decrypt("", 62504),
                    string.Empty,
                    null
                }.Contains(outputName, vuc.drog());
                // If the output name is not accepted, a vud.droi message formatted with the whole
                // path is returned at Medium.
                if (!valid)
                    return vpm.drfa(SingletonHolder3315.cofi(
                        vud.droi(), path),
                        ErrorSeverity.Medium);

                // The length limits apply only when cnwv holds for the output name and the
                // datastore is not a Geodatabase. In that case a dataset name longer than 13, or a
                // path longer than 128, as measured by StaticInstanceHolder256.GetLength, is
                // Critical. For example, a dataset name of length 14 fails even when the path is
                // short.
                if (SingletonHolder2215.cnwv(outputName) && !(datastore is Geodatabase))
                {
                    if (StaticInstanceHolder256.GetLength(datasetName) > 13 || StaticInstanceHolder256.GetLength(path) > 128)
                        return vpm.drfa(SingletonHolder3315.cofi(vue.drok(), path),
                            ErrorSeverity.Critical);

                    // Within the same branch, vuf.drom must accept the datastore path and dataset
                    // name, or the shared Medium message is returned.
                    if (!vuf.drom(datastorePath, datasetName))
                        return vpm.drfa(message, ErrorSeverity.Medium);
                }

                //Check that string is valid for output storage type (test datastore)
                switch (datastore)
                {
                    // vug.droo tests the dataset name against the datastore path, and
                    // validatedName is passed by reference. A failure message names the dataset,
                    // not the full path.
                    case FileSystemDatastore fs:
                        string validatedName = datasetName;
                        if (!vug.droo(datastorePath, datasetName, ref validatedName))
                            return vpm.drfa(SingletonHolder3315.cofi(
                                vuh.droq(),
                                datasetName),
                                ErrorSeverity.Medium);

                        // This is the same datastore-path test as in ResolveDatastorePath, but
                        // here it reports vuh.droq with the full path.
                        if (InstanceHolder4717.cuhq(datastorePath) && Slot260.cpca(InstanceHolder0529.crni(datastorePath)))
                            return vpm.drfa(SingletonHolder3315.cofi(vuh.droq(), path), ErrorSeverity.Medium);

                        if (vtw.drnu(fs) is FileSystemConnectionPath c &&
                            vtx.drnw(c) == FileSystemDatastoreType.Shapefile)
                            return vty.drny(StaticHolder326.cwws(), datastorePath, datasetName);

                        // Non-shapefile file-system datastores pass.
                        break;

                    // Geodatabases are checked by vtz.droa against the dataset name alone.
                    case Geodatabase gdb:
                        return vtz.droa(StaticHolder326.cwws(), gdb, datasetName);
                }
            }
            catch
            {
                // Exceptions inside the try become the shared Medium message.
                return vpm.drfa(message, ErrorSeverity.Medium);
            }

            return StaticHolder326.cwws();
        }

        /// <summary>
        /// Validates output file parameter.
        /// </summary>
        /// <param name="parameter">Parameter being validated.</param>
        /// <returns>Returns dialog validation.</returns>
        private static IMessageLog ValidateOutputFile(IParameter parameter)
        {
            // Validate arguments
            if (parameter == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 60080));

            if (!(parameter is OutputFileParameter fileParameter))
                throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 58949), StringResourceDecoder.Decrypt("", 60080));

            // When cvhs reports true, the output file is not checked.
            if (ParameterEnabledChecker.cvhs(parameter))
                return StaticHolder326.cwws();

            string filePath = vui.dros(fileParameter);

            // The directory is checked before the file name, so a path with neither reports the
            // directory message.
            var directory = InstanceHolder0529.crni(filePath);
            if (Slot260.cpca(directory))
                return vpm.drfa(vuj.drou(), ErrorSeverity.Medium);

            var fileName = InstanceHolder4649.dexh(filePath);
            if (Slot260.cpca(fileName))
                return vpm.drfa(vuk.drow(), ErrorSeverity.Medium);

            // The branch depends on whether InstanceHolder4338.cues returns the default value of
            // its type. The default case requires the file to exist already. Any other value goes
            // on to the directory and creation checks further down.
            if (InstanceHolder4338.cues(parameter) == default)
            {
                // In this branch a file that does not exist is reported with the vto.drne message
                // at Medium, formatted with the file path.
                if (!Slot243.FileExists(filePath))
                    return vpm.drfa(SingletonHolder3315.cofi(vto.drne(), filePath), ErrorSeverity.Medium);

                // The fields offered by each of the parameter's filters are collected into one
                // array.
                var existFields = vul.droy(fileParameter).SelectMany(filter => ColumnValuesProvider.cuxo(filter)).ToArray();
                // If the filters offer no fields, there is nothing to match the file name against,
                // so the check passes.
                if (existFields.Length == 0)
                    return StaticHolder326.cwws();

                var fieldName = Slot271.GetValue(filePath);
                // Slot271.GetValue of the path must match one of the collected fields under
                // SingletonHolder1029.Matches. Otherwise vtr.drnk is reported at Medium.
                if (!existFields.Any(f => SingletonHolder1029.Matches(f, fieldName)))
                    return vpm.drfa(vtr.drnk(), ErrorSeverity.Medium);

                return StaticHolder326.cwws();
            }

            // validatedName starts as null here, unlike in ValidateFeatureDatasetItem where it
            // starts as the dataset name.
            string validatedName = null;
            if (!vug.droo(directory, fileName, ref validatedName))
                return vpm.drfa(vun.drpc(), ErrorSeverity.Medium);

            // A name that vuo.drpe rejects for this directory is Critical, which is the only
            // Critical result in this method.
            if (!vuo.drpe(directory, fileName))
                return vpm.drfa(vup.drpg(), ErrorSeverity.Critical);

            // If InstanceHolder4717.cuhq does not hold for the directory, the vuq.drpi message
            // formatted with the directory is returned.
            if (!InstanceHolder4717.cuhq(directory))
                return vpm.drfa(SingletonHolder3315.cofi(
                    vuq.drpi(), directory),
                    ErrorSeverity.Medium);

            // When vur.drpk is false for the directory and file name, the output passes. Only when
            // it is true is the behaviour setting below consulted.
            if (!vur.drpk(directory, fileName))
                return StaticHolder326.cwws();

            // The BehaviorSettings singleton decides the outcome. If its check holds, the result
            // is a Medium warning; otherwise it is a Low error.
            if (StaticHolder0163.dois(XtSingleton<BehaviorSettings>.Instance))
                return vut.drpo(vus.drpm(), WarningLevel.Medium);

            return vpm.drfa(vuu.drpq(), ErrorSeverity.Low);
        }

        /// <summary>
        /// Apply field values from raw parameters to valid fields
        /// </summary>
        /// <typeparam name="TParam">Type of the parameter keys.</typeparam>
        /// <param name="results">Validation results to fill.</param>
        /// <param name="parameters">Parameters with proposed field names.</param>
        /// <param name="profile">Field type profile of the target.</param>
        /// <param name="fields">Fields that already exist.</param>
        /// <param name="datasetType">Dataset type.</param>
        /// <param name="ruleValidator">Additional rule validator.</param>
        private static void ApplyFieldValidation<TParam>(
            IValidationResultSet<TParam> results,
            IParameterSet<TParam> parameters,
            FieldTypeProfile profile,
            IEnumerable<FieldDescriptor> fields,
            ValidationDatasetType datasetType,
            IRuleValidator ruleValidator)
            where TParam : struct
        {
            // Without an Items collection, results are left untouched and no proposed field is
            // checked.
            if (parameters.Items is null) return;
            // The hash set gives fast membership tests for the keys that appear in Items.
            var dict = new HashSet<TParam>(parameters.Items);

            var mfields = vuv.drps(fields);
            var descriptions = parameters.Descriptions;
            var em = parameters.Lookup;

            // The count is taken before any proposal is appended. It marks where the existing
            // fields end in the list passed to vva.drqc.
            var totalFields = SingletonHolder2898.dfyb(mfields);
            var ids = new List<TParam>();

            // A Lookup key missing from Items gets a High vuw.drpu error and is not appended.
            // Every other key appends one field with the proposed name and the parameter's type,
            // and ids records the key in the same order. This keeps ids[i] paired with the i-th
            // appended field.
            foreach (var entry in em)
            {
                var param = descriptions[entry.Key];
                if (!dict.Contains(entry.Key))
                {
                    StaticHolder057.cwby(results[entry.Key], vuw.drpu(), ErrorSeverity.High);
                    continue;
                }

                vux.drpw(mfields, new FieldDescriptor
                {
                    Name = entry.Value,
                    Type = StaticHolder327.cwwu(param)
                });
                ids.Add(entry.Key);
            }

            // create options
            var validationOptions = vuy.drpy();
            // The parameters' labels go into the options passed to vva.drqc. This method adds no
            // type-compatibility check, unlike CreateDatasetFieldResult.
            vuz.drqa(validationOptions, parameters.Labels);

            // Skipping totalFields entries leaves only the entries for the appended proposals, in
            // ids order. For example, with 5 existing fields and 3 Lookup keys of which one is
            // missing from Items, 7 fields are passed and Skip(5) keeps 2 entries, matched to
            // ids[0] and ids[1].
            var buildFields =
                vva.drqc(
                        mfields,
                        profile,
                        profile,
                        totalFields,
                        ruleValidator,
                        validationOptions)
                    .Skip(totalFields)
                    .ToList();

            // The loop runs em.Count times but only handles the first ids.Count indices. With one
            // rejected key, the last index is skipped.
            for (var index = 0; index < em.Count; index++)
            {
                if (index >= ids.Count)
                    continue;

                var key = ids[index];
                var control = results[key];
                var fd = vvb.drqe(buildFields, index);
                var param = descriptions[key];
                // A key with a null description gets no message.
                if (param == null)
                    continue;

                // isExisting comes from the Existing flag of the parameter's editing type. It
                // selects the warning path below and is passed on to vvh.drqq.
                bool isExisting = SingletonHolder3535.HasFlag(StaticHolder295.cwui(param), XtParameterEditingType.Existing);
                // An existing-field proposal that passes the vvc, vvd and vve tests and satisfies
                // vvf.drqm, and where either cwww is false or vvg.drqo holds, gets a High warning
                // instead of an error.
                if (!vvc.drqg(fd) && !vvd.drqi(fd) && !vve.drqk(fd) && isExisting &&
                    vvf.drqm(fd) && (!StaticHolder328.cwww(param) || vvg.drqo(fd)))
                {
                    vvj.drqu(control, vvi.drqs(), WarningLevel.High);
                    continue;
                }

                // Otherwise the message from vvh.drqq is recorded as a High error, unless
                // Slot260.cpca holds for it.
                var value = vvh.drqq(fd, isExisting);
                if (Slot260.cpca(value))
                    continue;
                StaticHolder057.cwby(control, value, ErrorSeverity.High);
            }
        }

        /// <summary>
        /// Validates field parameters against the table of the selected source.
        /// </summary>
        /// <param name="messages">Validation messages.</param>
        /// <param name="parameters">Parameters with proposed field names.</param>
        /// <param name="sources">Selected sources.</param>
        /// <typeparam name="TParam">Type of the parameter keys.</typeparam>
        public static void ValidateTableFields<TParam>(IMessageLog messages, IParameterSet<TParam> parameters, IDataSourceCollection2 sources)
            where TParam : struct
        {
            // Validate arguments
            ArgumentGuard.NotNull(sources, StringResourceDecoder.Decrypt("", 58677));
            // messages is not guarded, so a null log fails later at the cast.
            ArgumentGuard.NotNull(parameters, StringResourceDecoder.Decrypt("", 59053));

            var dictionary = parameters.Lookup;
            // A null or empty Lookup means there are no proposals to check.
            if (dictionary is null || dictionary.Count == 0)
                return;

            // Only a resolved source that is an IFieldSource can supply fields, so any other
            // source ends validation silently.
            if (ParameterResolver.cvoq(sources) is not IFieldSource mapMember)
                return;

            //Check fields against table or feature layer
            var dataset = mapMember.ToSource()?.GetTable();
            var table = dataset == null ? null : MapTableResolver.drqy(dataset);
            if (table == null)
                return;

            // The table's fields are converted to FieldDescriptors. Their count becomes the
            // existing-field boundary inside ApplyFieldValidation.
            var fields = FieldListReader.drgg(table).Select(field => new FieldDescriptor
            {
                Name = FieldNameFactory.drse(field),
                Type = FieldTypeConverter.drsi(FieldDefinitionResolver.drsg(field))
            }).ToList();

            var datastore = vvm.drra(mapMember);
            // The profile comes from the source's datastore when vvm.drra finds one, and otherwise
            // from vvn.drrc.
            var profile = datastore != null ? vvo.drre(datastore) : vvn.drrc();

            // Sources that expose geometry are treated as feature classes, and all others as
            // tables.
            var datasetType = mapMember is IGeometryDataSource ? ValidationDatasetType.FeatureClass : ValidationDatasetType.Table;
            // The cast throws InvalidCastException if the log passed in does not also implement
            // IValidationResultSet<TParam>. No rule validator is supplied.
            ApplyFieldValidation((IValidationResultSet<TParam>)messages, parameters, profile, fields, datasetType, null);
        }

        /// <summary>
        /// <para>Validates proposed field names against the given fields.</para>
        /// </summary>
        /// <param name="parameters">Parameters with proposed field names.</param>
        /// <returns>Validation results.</returns>
        public static IValidationResultSet<TParam> CreateFieldCollection<TParam>(IParameterSet<TParam> parameters, FieldTypeProfile profile, IEnumerable<FieldDescriptor> fields, ValidationDatasetType datasetType, IRuleValidator ruleValidator = null)
            where TParam : struct
        {
            // Validate arguments
            ArgumentGuard.NotNull(parameters, StringResourceDecoder.Decrypt("", 59953));
            ArgumentGuard.NotNull(profile, StringResourceDecoder.Decrypt("", 60973));

            // The base field list comes from SingletonHolder2868.dfxv, and any caller fields are
            // passed to SingletonHolder2888.dfxz together with it.
            var type = SingletonHolder2868.dfxv();
            // When fields is null, only the base list is used.
            if (fields is not null)
            {
                // If the base list already has an OID field, OID fields from the caller are
                // filtered out before dfxz. The Geometry test below works the same way. Both
                // filters are deferred Where queries, evaluated when dfxz enumerates them.
                if (type.Any(p => InstanceHolder0949.cteq(p) == XtFieldType.OID))
                    fields = fields.Where(p => !(InstanceHolder0949.cteq(p) == XtFieldType.OID));
                if (type.Any(p => InstanceHolder0949.cteq(p) == XtFieldType.Geometry))
                    fields = fields.Where(p => !(InstanceHolder0949.cteq(p) == XtFieldType.Geometry));

                SingletonHolder2888.dfxz(type, fields);
            }

            var res = new KeyedValidationResults<TParam>();
            // The base list, not the caller's fields argument, is what ApplyFieldValidation
            // receives.
            ApplyFieldValidation(res, parameters, profile, type, datasetType, ruleValidator);
            return res;
        }

        /// <summary>
        /// <para>Validates proposed output names in a datastore.</para>
        /// </summary>
        /// <param name="datastore">Target datastore.</param>
        /// <param name="parameters">Parameters with proposed names.</param>
        /// <returns>Validation results.</returns>
        public static IValidationResultSet<TParam> CreateDatastoreResult<TParam>(Datastore datastore, IParameterSet<TParam> parameters) where TParam : struct
        {
            // Validate arguments
            if (parameters is null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 58052));

            // One result set collects messages for every Lookup key.
            var res = new KeyedValidationResults<TParam>();

            var pathDict = parameters.Lookup;
            foreach (var path in pathDict)
            {
                var name = path.Value;
                var param = res[path.Key];

                // This finds values that occur more than once under default equality and tests
                // whether any of them matches this name under Slot248.cpbc. For values "a", "a",
                // "b", both "a" entries get a Low vvp.drrg message and skip the datastore check,
                // while "b" goes on. The grouping is rebuilt for each entry.
                if (pathDict.GroupBy(p => p.Value).Where(pa => pa.Count() > 1).
                    Select(p => p.Key).Where(v => Slot248.cpbc(v, name)).ToList().Count > 0)
                {
                    StaticHolder057.cwby(param, vvp.drrg(), ErrorSeverity.Low);
                    continue;
                }

                //full path
                try
                {
                    // The datastore path is read inside the try, so a failure here is reported
                    // only for the current key.
                    var datastorePath = vtv.drns(vtu.drnq(datastore));
                    if (datastore is FileSystemDatastore fsd)
                    {
                        if (vtw.drnu(fsd) is FileSystemConnectionPath fscp &&
                            vtx.drnw(fscp) == FileSystemDatastoreType.Shapefile)
                        {
                            // For shapefile folders the name is combined with a fixed decoded
                            // suffix through cnrl before vty.drny checks it against the folder.
                            var addPath = SingletonHolder1515.cnrl(name, StringResourceDecoder.Decrypt("", 60316));
                            vty.drny(param, datastorePath, addPath);
                        }
                    }
                    else if (datastore is Geodatabase gdb)
                    {
                        // Geodatabases check the bare name, and vtz.droa writes into this key's
                        // result.
                        vtz.droa(param, gdb, name);
                    }
                }
                catch (System.Exception)
                {
                    // A failure on one key records a High vuw.drpu error for that key, and the
                    // loop goes on with the next.
                    StaticHolder057.cwby(param, vuw.drpu(), ErrorSeverity.High);
                }
            }

            return res;
        }

        /// <summary>
        /// <para>Marks proposed names that occur more than once.</para>
        /// </summary>
        /// <param name="parameters">Parameters with proposed names.</param>
        /// <returns>Validation results.</returns>
        public static IValidationResultSet<TParam> GroupDuplicateNames<TParam>(IParameterSet<TParam> parameters, bool flag = false) where TParam : struct
        {
            // Validate arguments
            if (parameters is null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 61764));

            var res = new KeyedValidationResults<TParam>();
            // Names are grouped by their NameFormatter.Format form. The query is deferred, so the
            // grouping is redone on each FirstOrDefault call below.
            var temp = parameters.Lookup.Values.GroupBy(value => NameFormatter.Format(value));

            foreach (var key in parameters.Lookup.Keys)
            {
                var param = res[key];
                var name = parameters.Lookup[key];

                // The group is found by comparing its key, taken through vwe.drsk, with this
                // name's formatted form using SingletonHolder2835.cobp.
                var group = temp.FirstOrDefault(g => SingletonHolder2835.cobp(vwe.drsk(g), NameFormatter.Format(name)));

                if (group is null)
                    continue;

                // Skip(1).Any() is true only for a group of two or more. Two keys whose names
                // format to the same string are both flagged Low, and a key with a unique
                // formatted name is not.
                if (!group.Skip(1).Any())
                    continue;

                StaticHolder057.cwby(param, vvp.drrg(), ErrorSeverity.Low);
            }

            return res;
        }

        /// <summary>
        /// Validates proposed field names against the fields of a source.
        /// </summary>
        /// <param name="parameters">Parameters with proposed field names.</param>
        /// <param name="source">Source with existing fields.</param>
        /// <returns>Validation results.</returns>
        public static IValidationResultSet<TParam> CreateDatasetFieldResult<TParam>(IParameterSet<TParam> parameters, IFieldSource source, IRuleValidator ruleValidator = null)
            where TParam : struct
        {
            if (parameters == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 61140));
            if (source == null)
                throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 57551));

            var res = new KeyedValidationResults<TParam>();

            IDictionary<TParam, ParameterDescription> options = parameters.Descriptions;

            // Existing fields come straight from the source's field definitions, not from a
            // resolved table as in ValidateTableFields.
            var fieldDescriptions = (from f in InstanceHolder04910.ctbe(source)
                                     select new FieldDescriptor
                                     {
                                         Name = InstanceHolder0599.ctby(f),
                                         Type = InstanceHolder0629.ctce(f)
                                     }).ToList();

            var mapMapping = vvm.drra(source);
            // The profile comes from the source's datastore when one is found, and otherwise from
            // vvn.drrc, as in ValidateTableFields.
            var d = mapMapping != null ? vvo.drre(mapMapping) : vvn.drrc();

            var totalFields = SingletonHolder2898.dfyb(fieldDescriptions);
            var ids = new List<TParam>();
            var lookup = parameters.Lookup;

            // A null Items returns the still-empty result set, after the existing fields have
            // already been read.
            if (parameters.Items is null)
                return res;

            var dict = new HashSet<TParam>(parameters.Items);
            // This follows the same append-and-record pattern as ApplyFieldValidation: a key
            // missing from Items gets a High error, and each accepted key's proposal is appended
            // and added to ids in order.
            foreach (var f in lookup)
            {
                var param = options[f.Key];
                if (!dict.Contains(f.Key))
                {
                    StaticHolder057.cwby(res[f.Key], vuw.drpu(), ErrorSeverity.High);
                    continue;
                }

                vux.drpw(fieldDescriptions, new FieldDescriptor
                {
                    Name = f.Value,
                    Type = StaticHolder327.cwwu(param)
                });
                ids.Add(f.Key);
            }

            // create options
            var validationOptions = vuy.drpy();
            vuz.drqa(validationOptions, parameters.Labels);
            // Unlike ApplyFieldValidation, this adds AreFieldTypesCompatible to the options, so
            // vva.drqc can use it when comparing field types.
            vvq.drri(validationOptions, AreFieldTypesCompatible);

            var buildFields =
                vva.drqc(
                        fieldDescriptions,
                        d,
                        d,
                        totalFields,
                        ruleValidator,
                        validationOptions)
                    .Skip(totalFields).ToList();

            // The index t pairs buildFields[t] with ids[t], and indices past ids.Count are
            // skipped.
            for (var t = 0; t < lookup.Count; t++)
            {
                if (t >= ids.Count)
                    continue;

                var control = res[ids[t]];
                var fl = vvb.drqe(buildFields, t);
                var param = options[ids[t]];
                if (param == null)
                    continue;

                // When vve.drqk holds, a High error is built from the vvr.drrk text and the name
                // taken through vvs.drrm and cteo.
                if (vve.drqk(fl))
                {
                    StaticHolder057.cwby(control,
                        SingletonHolder3315.cofi(vvr.drrk(), InstanceHolder0939.cteo(vvs.drrm(fl))),
                        ErrorSeverity.High);
                    continue;
                }

                // In this method a proposal meeting the existing-field condition is accepted
                // silently. ApplyFieldValidation gives the same case a warning instead.
                if (vvf.drqm(fl) && (!StaticHolder328.cwww(param) || vvg.drqo(fl)))
                    continue;

                // checkExisting is always true here, whatever the parameter's editing flags are.
                var value = vvh.drqq(fl, true);
                if (Slot260.cpca(value))
                    continue;
                StaticHolder057.cwby(control, value, ErrorSeverity.High);
            }

            return res;
        }

        public static bool AreFieldTypesCompatible(XtFieldType first, XtFieldType second)
        {
            // Argument order matters: only the set for first is searched.
            // AreFieldTypesCompatible(A, B) and AreFieldTypesCompatible(B, A) can therefore
            // differ.
            return StaticHolder330.cwxa(first).Contains(second);
        }

        /// <summary>
        /// <para>Validates a field parameter against the table of the selected source.</para>
        /// <para>Warning! Do not subscribe to layer event handlers.</para>
        /// </summary>
        /// <param name="messages">Validation messages.</param>
        /// <param name="field">Parameter to be validated</param>
        /// <param name="sources">Selected sources</param>
        public static void ValidateDatasetFields(IMessageLog messages, FieldParameter field, IDataSourceCollection2 sources)
        {
            // Validate arguments
            ArgumentGuard.NotNull(field, StringResourceDecoder.Decrypt("", 63002));
            // messages is not checked for null.
            ArgumentGuard.NotNull(sources, StringResourceDecoder.Decrypt("", 60821));

            // return if not apply existing
            if (!InstanceHolder0959.ctes(field) || DataSourceEmptyChecker.cunu(field))
                return;

            if (ParameterResolver.cvoq(sources) is not IFieldSource featureLayer)
                return;

            if (ParameterEnabledChecker.cvhs(sources))
                return;

            // validate layer fields
            var table = MapTableResolver.drqy(featureLayer.ToSource()?.GetTable());
            if (table == null)
                return;

            var profile = vvo.drre(DatasetMetadataSource.drro(table));
            if (profile == null)
                return;

            // The field parameter becomes a single FieldDescriptor, which is validated against the
            // table's fields.
            var parentField = new FieldDescriptor
            {
                Name = StaticHolder2792.czsm(field),
                Type = vvu.drrq(field)
            };
            var tableFields =
                (from f in FieldListReader.drgg(table)
                 select new FieldDescriptor
                 {
                     Name = FieldNameFactory.drse(f),
                     Type = FieldTypeConverter.drsi(FieldDefinitionResolver.drsg(f)),
                 }).ToList();

            // The parent is inserted right after the table fields, with no additional fields, and
            // checkExisting is true. This is the only caller that reaches the existing-field
            // warning in ValidateParentField.
            ValidateParentField(messages, parentField, tableFields, null, profile, false, true);
        }

        /// <summary>
        /// <para>Validates a field parameter against the fields of the selected source.</para>
        /// <para>Warning! Do not subscribe to layer event handlers.</para>
        /// </summary>
        /// <param name="messages">Validation messages.</param>
        /// <param name="field">Parameter to be validated</param>
        /// <param name="sources">Selected sources</param>
        /// <param name="target">Target dataset</param>
        public static void ValidateFeatureFields(IMessageLog messages, FieldParameter field, IDataSourceCollection2 sources, IDatasetSource target, IEnumerable<FieldDescriptor> additionalFields = null, bool appendParentLast = true)
        {
            // Validate arguments
            ArgumentGuard.NotNull(field, StringResourceDecoder.Decrypt("", 61787));
            ArgumentGuard.NotNull(sources, StringResourceDecoder.Decrypt("", 61203));
            ArgumentGuard.NotNull(target, StringResourceDecoder.Decrypt("", 57493));

            // return if not apply existing
            if (!InstanceHolder0959.ctes(field) || DataSourceEmptyChecker.cunu(field))
                return;

            // Validation is skipped if cvhs reports true for either the sources or the target.
            if (ParameterEnabledChecker.cvhs(sources) || ParameterEnabledChecker.cvhs(target))
                return;

            if (ParameterResolver.cvoq(sources) is not IFieldSource l)
                return;

            // The profile comes from the target dataset, while the compared fields come from the
            // source.
            var profile = vvw.drru(koi.cvgm(target));
            if (profile == null)
                return;

            var parentField = new FieldDescriptor
            {
                Name = StaticHolder2792.czsm(field),
                Type = vvu.drrq(field)
            };
            // The source's field definitions become the base list. Any additional fields are
            // merged in ValidateParentField.
            var childFields = InstanceHolder04910.ctbe(l).Select(f => new FieldDescriptor
            {
                Name = InstanceHolder0599.ctby(f),
                Type = InstanceHolder0629.ctce(f)
            }).ToList();

            ValidateParentField(messages, parentField, childFields, additionalFields, profile, appendParentLast, false);
        }

        /// <summary>
        /// <para>Validates a key field parameter against the fields of the selected source.</para>
        /// <para>Warning! Do not subscribe to layer event handlers.</para>
        /// </summary>
        /// <param name="messages">Validation messages.</param>
        /// <param name="field">Parameter to be validated</param>
        /// <param name="sources">Selected sources</param>
        /// <param name="target">Target dataset</param>
        public static void ValidateOidFields(IMessageLog messages, FieldParameter field, IDataSourceCollection2 sources, IDatasetSource target, IEnumerable<FieldDescriptor> additionalFields = null, bool appendParentLast = true)
        {
            // Validate arguments
            ArgumentGuard.NotNull(field, StringResourceDecoder.Decrypt("", 62126));
            ArgumentGuard.NotNull(sources, StringResourceDecoder.Decrypt("", 58010));
            ArgumentGuard.NotNull(target, StringResourceDecoder.Decrypt("", 60825));

            // return if not apply existing
            if (!InstanceHolder0959.ctes(field) || DataSourceEmptyChecker.cunu(field))
                return;

            if (ParameterEnabledChecker.cvhs(sources) || ParameterEnabledChecker.cvhs(target))
                return;

            if (ParameterResolver.cvoq(sources) is not IFieldSource l)
                return;

            // A source that fails vvx.drrw gets a High error, but validation continues, so further
            // messages can follow.
            if (!vvx.drrw(l))
                StaticHolder057.cwby(messages, StaticInstanceHolder094.cqcw(vvy.drry(), Array.Empty<object>()), ErrorSeverity.High);

            var dt = vvw.drru(koi.cvgm(target));
            if (dt == null)
                return;

            var definitions = InstanceHolder04910.ctbe(l);
            // The source's first OID field is looked up, and FieldMetadataReader.dria on it picks
            // the parent's type.
            var oidField = definitions.FirstOrDefault(fft => InstanceHolder0629.ctce(fft) == XtFieldType.OID);
            // The parent's type follows the OID: BigInteger when dria holds, and Integer
            // otherwise.
            var parentField = new FieldDescriptor
            {
                Name = StaticHolder2792.czsm(field),
                Type = FieldMetadataReader.dria(oidField) ? XtFieldType.BigInteger : XtFieldType.Integer
            };
            var childFields = definitions.Select(fft => new FieldDescriptor
            {
                Name = InstanceHolder0599.ctby(fft),
                Type = InstanceHolder0629.ctce(fft)
            }).ToList();

            ValidateParentField(messages, parentField, childFields, additionalFields, dt, appendParentLast, false);
        }

        /// <summary>
        /// <para>Validates a field parameter against the target dataset.</para>
        /// </summary>
        /// <param name="messages">Validation messages.</param>
        /// <param name="field">Parameter to be validated</param>
        /// <param name="target">Target dataset</param>
        public static void ValidateFieldDescriptors(IMessageLog messages, FieldParameter field, IDatasetSource target, IEnumerable<FieldDescriptor> additionalFields = null, bool appendParentLast = true)
        {
            // Validate arguments
            ArgumentGuard.NotNull(field, StringResourceDecoder.Decrypt("", 62891));
            ArgumentGuard.NotNull(target, StringResourceDecoder.Decrypt("", 62987));

            // return if not apply existing
            if (!InstanceHolder0959.ctes(field) || DataSourceEmptyChecker.cunu(field))
                return;

            if (ParameterEnabledChecker.cvhs(target))
                return;

            var profile = vvw.drru(koi.cvgm(target));
            if (profile == null)
                return;

            var parentField = new FieldDescriptor
            {
                Name = StaticHolder2792.czsm(field),
                Type = vvu.drrq(field)
            };

            // Only the base list from SingletonHolder2868.dfxv, plus any additional fields, is
            // compared against the parent.
            var fields = SingletonHolder2868.dfxv();
            ValidateParentField(messages, parentField, fields, additionalFields, profile, appendParentLast, false);
        }

        /// <summary>
        /// Validates one field descriptor against a field list. It places the parent at a known
        /// index, builds all fields through vva.drqc, and reads back only the parent's entry.
        /// </summary>
        private static void ValidateParentField(
            IMessageLog messages,
            FieldDescriptor parentField,
            IEnumerable<FieldDescriptor> fields,
            IEnumerable<FieldDescriptor> additionalFields,
            FieldTypeProfile profile,
            bool appendParentLast,
            bool checkExisting = false)
        {
            // validate layer fields
            var mfields = fields.ToList();

            // totalFields counts only the base fields, before the parent and any additional fields
            // are added.
            var totalFields = SingletonHolder2898.dfyb(mfields);

            // The value -1 is only a placeholder, since one of the two branches below always sets
            // the index.
            var parentFieldIndex = -1;

            // When the parent is not last, it goes straight after the base fields. For example,
            // with 4 base fields and 2 additional ones, the parent's index is 4 here and would be
            // 6 if appended last.
            if (!appendParentLast)
            {
                parentFieldIndex = SingletonHolder2898.dfyb(mfields);
                vux.drpw(mfields, parentField);
            }

            // OID and Geometry fields among the additional fields are dropped when the list
            // already has one, as in CreateFieldCollection.
            if (additionalFields is not null)
            {
                if (mfields.Any(p => InstanceHolder0949.cteq(p) == XtFieldType.OID))
                    additionalFields = additionalFields.Where(p => !(InstanceHolder0949.cteq(p) == XtFieldType.OID));
                if (mfields.Any(p => InstanceHolder0949.cteq(p) == XtFieldType.Geometry))
                    additionalFields = additionalFields.Where(p => !(InstanceHolder0949.cteq(p) == XtFieldType.Geometry));

                SingletonHolder2888.dfxz(mfields, additionalFields);
            }

            if (appendParentLast)
            {
                parentFieldIndex = SingletonHolder2898.dfyb(mfields);
                vux.drpw(mfields, parentField);
            }

            // build field
            var buildField =
                vva.drqc(
                        mfields,
                        profile,
                        profile,
                        totalFields,
                        null,
                        null)
                    .ElementAt(parentFieldIndex);

            // The message is built with checkExisting, which is true only for
            // ValidateDatasetFields.
            var message = vvh.drqq(buildField, checkExisting);
            // When SingletonHolder2215.cnwv does not hold for the message, it is logged as a High
            // error and nothing further is checked.
            if (!SingletonHolder2215.cnwv(message))
            {
                StaticHolder057.cwby(messages, message, ErrorSeverity.High);
                return;
            }

            // Callers with checkExisting false stop here. Only ValidateDatasetFields reaches the
            // checks below.
            if (!checkExisting)
                return;

            // When vve.drqk holds, no message is added.
            if (vve.drqk(buildField))
                return;

            // A parent satisfying vvf.drqm gets the High vvi.drqs warning, matching the warning
            // path in ApplyFieldValidation.
            if (vvf.drqm(buildField))
                vvj.drqu(messages, vvi.drqs(), WarningLevel.High);
        }
    }
}
