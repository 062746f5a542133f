/*
 * Carries a workspace's factory ID, type and database client as plain strings.
 */
using System;

namespace SoldeVik.TelroDor.Geoprocessing.Data
{
    /// <summary>
    /// An lightweight implementation of a Workspace-like class that can be used in place of an actual Workspace object.
    /// </summary>
    public class GPWorkspaceInfo
    {
        public GPWorkspaceInfo(string factoryID, string type)
        {
            FactoryID = factoryID;
            Type = type;
        }
        public string FactoryID { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public string DBClient { get; set; }
    }
}
