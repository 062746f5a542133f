/*
 * Holds a definition query's name and where clause as plain settable strings in a class marked
 * Serializable, and converts to and from DefinitionQuery.
 */
using System;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;

namespace SoldeVik.TelroDor.Tools.LayerProperties
{
    [Serializable]
    internal sealed class DefinitionQueryWrapper
    {
        /// <summary>
        /// Unwrap and Wrap build the same thing: a new DefinitionQuery from the current Name and
        /// WhereClause.
        /// </summary>
        public DefinitionQuery Unwrap() => new DefinitionQuery(Name, WhereClause);

        public DefinitionQuery Wrap() => new DefinitionQuery(Name, WhereClause);

        /// <summary>
        /// The empty-string defaults hold only until a constructor runs, and both constructors
        /// overwrite them with whatever values they are given.
        /// </summary>
        public string Name { get; set; } = string.Empty;
        public string WhereClause { get; set; } = string.Empty;

        public DefinitionQueryWrapper(string name, string whereClause)
        {
            Name = name;
            WhereClause = whereClause;
        }

        public DefinitionQueryWrapper(DefinitionQuery dq)
        {
            Name = dq.Name;
            WhereClause = dq.WhereClause;
        }
    }
}
