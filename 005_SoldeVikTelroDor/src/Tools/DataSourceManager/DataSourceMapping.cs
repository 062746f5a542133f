using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.TelroDor.Tools.DataSourceManager.Model;

namespace SoldeVik.TelroDor.Tools.DataSourceManager
{
  public sealed class DataSourceMapping
  {
    #region "XML tags"

    private const string XML_TAG_MAPPINGS = "DatasourcesList";
    private const string XML_TAG_MAPPING = "Datasource";
    private const string XML_TAG_OLD = "CurrentDatasource";
    private const string XML_TAG_NEW = "NewDatasource";
    private const string XML_TAG_CHILDREN = "Children";

    #endregion

    #region Constructors

    /// <summary>
    /// This constructor is used internally during the deserialization
    /// </summary>
    private DataSourceMapping() { }

    /// <summary>
    /// Enregistre l'association d'un datasource à remplacer avec un datasource de remplacement.
    /// </summary>
    /// <param name="oldDataSource">le datasource à remplacer</param>
    /// <param name="newDataSource">le datasource de remplacement</param>
    public DataSourceMapping(DSMDataSource oldDataSource, DSMDataSource newDataSource, IEnumerable<DataSourceMapping> children)
    {
      if (oldDataSource == null)
        throw new ArgumentNullException("Parameter 'oldDataSource' cannot be null");

      if (newDataSource == null)
        throw new ArgumentNullException("Parameter 'newDataSource' cannot be null");

      OldDataSourcePath = oldDataSource.FullPath;
      NewDataSourcePath = newDataSource.FullPath;
      Children = children;
    }

    #endregion

    #region "public properties"

    /// <summary>
    /// Retourne le chemin du datasource actuel associé au mappage.
    /// </summary>
    public string OldDataSourcePath { get; private set; }

    /// <summary>
    /// Retourne le chemin du datasource de remplacement associé au mappage.
    /// </summary>
    public string NewDataSourcePath { get; private set; }

    /// <summary>
    /// Retourne les enfants rattachés à ce mappage
    /// </summary>
    public IEnumerable<DataSourceMapping> Children { get; private set; }

    #endregion

    #region "Methods"

    /// <summary>
    /// Convert the object to its XElement representation
    /// </summary>
    /// <returns></returns>
    public XElement ToXElement()
    {
      return new XElement(XML_TAG_MAPPING,
                  new XElement(XML_TAG_OLD, this.OldDataSourcePath),
                  new XElement(XML_TAG_NEW, this.NewDataSourcePath),
                  new XElement(XML_TAG_CHILDREN)
                );
    }

    /// <summary>
    /// Create a new instance of DataSourceMapping from its XElement representation
    /// </summary>
    public static DataSourceMapping FromXElement(XElement element)
    {
      var result = new DataSourceMapping()
      {
        OldDataSourcePath = element.Element(XML_TAG_OLD)?.Value ?? string.Empty,
        NewDataSourcePath = element.Element(XML_TAG_NEW)?.Value ?? string.Empty,
        Children = element.Element(XML_TAG_CHILDREN)?.Elements(XML_TAG_MAPPING).Select(e => DataSourceMapping.FromXElement(e)) ?? Enumerable.Empty<DataSourceMapping>()
      };
      return result;
    }

    #endregion

    #region "Statics Methods"

    /// <summary>
    /// Saves a list of mapping in a file
    /// </summary>
    /// <param name="filePath">the path for the file to create/update</param>
    /// <param name="mappings">the mappings to save</param>
    public static void Serialize(string filePath, IEnumerable<DataSourceMapping> mappings)
    {
      var xDoc = new XDocument(
                            new XElement(XML_TAG_MAPPINGS, mappings.Select(m => m.ToXElement()))
                  );
      xDoc.Save(filePath);
    }

    /// <summary>
    /// Read mappings from a file
    /// </summary>
    /// <param name="filePath">the path of the file containing the mappings</param>
    /// <returns></returns>
    public static IEnumerable<DataSourceMapping> Deserialize(string filePath)
    {
      if (string.IsNullOrWhiteSpace(filePath))
        return Enumerable.Empty<DataSourceMapping>() ;

      try
      {
        var xDoc = XDocument.Load(filePath);
        var result = xDoc.Element(XML_TAG_MAPPINGS).Elements(XML_TAG_MAPPING).Select(e => DataSourceMapping.FromXElement(e));
        return result;
      }
      catch
      {
        return Enumerable.Empty<DataSourceMapping>() ;
      }
    }

    #endregion

    #region "Helpers Methods"

    /// <summary>
    /// Flatten a hierachical structure of mappings
    /// </summary>
    /// <param name="mappings"></param>
    /// <returns></returns>
    public static IEnumerable<DataSourceMapping> FlattenMappings(IEnumerable<DataSourceMapping> mappings)
    {
      foreach (var mapping in mappings)
      {
        if (mapping.Children?.Any() ?? false)
        {
          foreach (var subMapping in FlattenMappings(mapping.Children))
            yield return subMapping;
        }
        else
          yield return mapping;
      }
    }

    #endregion
  }
}
