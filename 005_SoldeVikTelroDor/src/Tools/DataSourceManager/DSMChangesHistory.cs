using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DataSourceManager.Model;

namespace SoldeVik.TelroDor.Tools.DataSourceManager
{
  /// <summary>
  /// This class is used to keep track of changes made to a datasource item
  /// </summary>
  public class DSMChangesHistory
  {
    // The initial DataSource of the item
    private DSMDataSource _originalDSource;
    private readonly DSMStateType _originalDSourceState;

    #region Manual DataSource

    // contains the manual datasource replacements history
    private ICollectionView _manual;
    // This collection is used to track the changes made on the manual datasource
    private readonly ObservableCollection<DSMDataSource> _manualInternal;

    #endregion

    #region Auto DataSource

    // contains the automatic datasource replacements history
    private ICollectionView _auto;
    // This collection is used to track the changes made on the auto datasource
    private readonly ObservableCollection<DSMDataSource> _autoInternal;

    #endregion

    public DSMChangesHistory(DSMDataSource originalDataSource, DataSourceComparer rankingComparer)
    {
      if (originalDataSource == null)
        throw new ArgumentNullException("originalDataSource");

      OriginalDataSource = originalDataSource;
      _originalDSourceState = originalDataSource is DSMUnavailableDataSource ? DSMStateType.Unavailable : DSMStateType.Available;

      _autoInternal = new ObservableCollection<DSMDataSource>();
      Auto = new ListCollectionView(_autoInternal);

      _manualInternal = new ObservableCollection<DSMDataSource>();
      Manual = new ListCollectionView(_manualInternal);

      var autoView = Auto as ListCollectionView;
      if (autoView != null && rankingComparer != null)
        autoView.CustomSort = rankingComparer;
    }

    /// <summary>
    /// Will contained the initial DataSource
    /// </summary>
    public DSMDataSource OriginalDataSource
    {
      get { return _originalDSource; }
      set { _originalDSource = value; }
    }

    /// <summary>
    /// Will contained the initial DataSource State (Available | Unavailable)
    /// </summary>
    public DSMStateType OriginalDataSourceState
    {
      get { return _originalDSourceState; }
    }

    /// <summary>
    /// Contains all the possible replacements as defined by the user
    /// </summary   >
    public ICollectionView Manual
    {
      get { return _manual; }
      set { _manual = value; }
    }

    /// <summary>
    /// Collection of the user's defined datasource replacements
    /// </summary>
    public ObservableCollection<DSMDataSource> ManualInternal
    {
      get { return _manualInternal; }
    }

    /// <summary>
    /// Contains all the possible replacements as automatically found when scanning the folder
    /// </summary>
    public ICollectionView Auto
    {
      get { return _auto; }
      set { _auto = value; }
    }

    /// <summary>
    /// Collection of the datasources found automatically during the folder scan
    /// </summary>
    public ObservableCollection<DSMDataSource> AutoInternal
    {
      get { return _autoInternal; }
    }

    /// <summary>
    /// Return the full path of the original datasource
    /// </summary>
    public string OriginalDSFullPath
    {
      get
      {
        if (OriginalDataSource == null)
          return null;

        return OriginalDataSource.FullPath;
      }
    }

    public DSMDataSource GetMostRelevantAuto()
    {
      System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(Auto.Refresh));

      return (DSMDataSource)Auto.OfType<DSMDataSource>().FirstOrDefault();
    }
  }
}
