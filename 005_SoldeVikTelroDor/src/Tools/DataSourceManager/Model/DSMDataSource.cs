/*
 * Describes a dataset by datastore folder, dataset name, workspace prog ID, workspace type and
 * validity flag. Two instances are equal when their combined full paths match exactly.
 */
using System;
using System.IO;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Tools.DataSourceManager.Model
{
    public class DSMDataSource
    {
        private readonly string _datasourcePath;
        private readonly bool _isValid;
        private readonly string _datasetName;
        private WorkspaceFactory _workspaceType;
        private string _workspaceFactoryProgId;
        public DSMDataSource(string path, string datasetName, string workspaceFactoryProgID, WorkspaceFactory? workspaceType, bool isValid = true)
        {
            _datasourcePath = path;
            _datasetName = datasetName;
            WorkspaceFactoryProgID = workspaceFactoryProgID;
            // A missing workspace type is stored as the value -1.
            this.WorkspaceType = workspaceType ?? (WorkspaceFactory)(-1);
            _isValid = isValid;
        }

        public string DatastorePath { get => _datasourcePath; }
        /// <summary>
        /// Path.Combine joins the two parts, so datastore "C:\data" and name "roads" give
        /// "C:\data\roads".
        /// </summary>
        public string FullPath { get => Path.Combine(DatastorePath, Name); }
        public bool IsValid { get => _isValid; }
        public string Name { get => _datasetName; }
        public WorkspaceFactory WorkspaceType { get => _workspaceType; internal set => _workspaceType=value; }
        public string WorkspaceFactoryProgID { get => _workspaceFactoryProgId; internal set => _workspaceFactoryProgId=value; }

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so "C:\A\x" and "c:\a\x" are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is DSMDataSource)) return false;
            // ReSharper disable once PossibleNullReferenceException
            return string.Equals(FullPath, ((DSMDataSource)obj).FullPath);
        }

        /// <summary>
        /// Paths equal under ordinal comparison also have equal case-insensitive hashes, so equal
        /// objects still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return 2018552787 + StringComparer.CurrentCultureIgnoreCase.GetHashCode(FullPath);
        }
    }
}
