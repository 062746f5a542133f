/*
 * Stores usage statistics in a SQLite database under the user's application data folder, through
 * an Entity Framework context. Initialize settles the database file once. It uses the location
 * saved in the current-user registry if that path passes checks; otherwise it takes the first
 * unused default file name, and it records the location in the registry when that file does not
 * exist yet. Add finds or creates the product, tool, property and group rows and writes one
 * statistic per value. GetStatistics reads a date range back as values, and RemoveSendedData
 * deletes a range for one product version. One static lock, shared by every instance, serializes
 * Initialize, Add, GetStatistics and RemoveSendedData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Win32;
using SoldeVik.TelroDor.Core.Statistics;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Statistics;

public class SQLiteStatisticsStorage : IStatisticsStore
{
    private const string DefaultDatabaseExtension = @"db3";
    private const string DefaultDatabaseName = @"UserExperienceData";
    /// <summary>
    /// Registry subkey under HKEY_CURRENT_USER whose Location value holds the full database path.
    /// </summary>
    private const string StatisticsPath = @"Software\SoldeVik\TelroDor\Statistics\";

    /// <summary>
    /// Папка с базой данных
    /// </summary>
    private static string DatabaseFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"SoldeVik", @"TelroDor", @"Api4");
    
    /// <summary>
    /// Defaults match the constants. Initialize may replace them with the registry path's name or a
    /// numbered default name.
    /// </summary>
    internal string DatabaseName { get; set; } = @"UserExperienceData";
    internal string DatabaseExtension { get; set; } = @"db3";

    /// <summary>
    /// ChangeExtension replaces any extension already in the name, so a name such as
    /// UserExperienceData.db3 with extension db3 stays UserExperienceData.db3.
    /// </summary>
    internal string DatabaseFileName => Path.ChangeExtension(this.DatabaseName, this.DatabaseExtension);

    internal string FullPath => Path.Combine(SQLiteStatisticsStorage.DatabaseFolder, this.DatabaseFileName);

    /// <summary>
    /// Static, so every instance shares it. Add re-enters it through GetCurrentProduct and
    /// AddStatistics, which is allowed because C# locks are reentrant on the same thread.
    /// </summary>
    private static readonly object _syncLock = new();
    private static readonly object _registryLock = new();

    public void Initialize()
    {
        lock (_syncLock)
        {
            // Single pass; the return inside leaves both the loop and the lock once initialization
            // has already happened.
            do
            {
                if (this.IsInitialized)
                {
                    return;
                }

                // Проверка полного пути из реестра
                string databaseFullPath = GetDatabaseLocationFromRegistry();

                // Пытаемся открыть пользовательские настройки
                if (SQLiteStatisticsStorage.DatabaseFullPathIsCorrect(databaseFullPath))
                {
                    // Используем полный путь из реестра
                    this.DatabaseName = Path.GetFileName(databaseFullPath);
                    // GetExtension returns the leading dot (".db3"), which is trimmed so FullPath
                    // can rebuild the same path.
                    this.DatabaseExtension = Path.GetExtension(databaseFullPath)?.TrimStart('.');
                }
                else
                {
                    int numberIndex = 1;

                    // Counts upward until no file or folder sits at the path. If
                    // UserExperienceData.db3 and UserExperienceData1.db3 both exist, the loop ends
                    // at UserExperienceData2.db3.
                    while (File.Exists(this.FullPath) || Directory.Exists(this.FullPath))
                    {   
                        this.DatabaseName = $"{DefaultDatabaseName}{numberIndex++}";
                    }
                }

                if (!Directory.Exists(SQLiteStatisticsStorage.DatabaseFolder))
                {
                    Directory.CreateDirectory(SQLiteStatisticsStorage.DatabaseFolder);
                }

                string databaseFullPath2 = this.FullPath;
                // The location is written only while the chosen file does not exist yet, so an
                // existing database accepted from the registry leaves the stored value unchanged.
                if (!File.Exists(databaseFullPath2))
                {
                    SQLiteStatisticsStorage.SaveDatabaseLocationToRegistry(databaseFullPath2);
                }

                // Set only after the folder exists and the name is final, so a failed run can be
                // retried.
                this.IsInitialized = true;
            }
            while (false);
        }
    }

    public bool IsInitialized { get; private set; }
    
    private static string CreateConnectionString(string path)
    {
        var builder = new SqliteConnectionStringBuilder();
        builder.DataSource = path;
        builder.Mode = SqliteOpenMode.ReadWriteCreate;
        builder.ForeignKeys = true;
        // Default command timeout in seconds for commands on this connection.
        builder.DefaultTimeout = 5000;
        // Without pooling, disposing a context really closes the database file instead of
        // returning the connection to a pool.
        builder.Pooling = false;

        return builder.ToString();
    }

    private static SqliteConnection CreateConnection(string path)
    {
        string connectionString = CreateConnectionString(path);
        var connection = new SqliteConnection();
        connection.ConnectionString = connectionString;

        return connection;
    }
    
    /// <summary>
    /// Создать контекст подключения к базе данных
    /// </summary>
    private StatisticsDbContext CreateContext()
    {
        // Uses FullPath as it stands, so before Initialize runs this is the default
        // UserExperienceData.db3 in the data folder.
        StatisticsDbContext context = StatisticsDbContext.Create(CreateConnectionString(this.FullPath));
        // Creates the file and schema if they are missing. It runs on every call, since each
        // public operation builds a fresh context.
        context.Database.EnsureCreated();

        return context;
    }
    
    private static string? GetDatabaseLocationFromRegistry()
    {
        lock (_registryLock)
        {
            try
            {
                using RegistryKey key = Registry.CurrentUser.OpenSubKey(SQLiteStatisticsStorage.StatisticsPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (key != null)
                {
                    return key.GetValue(@"Location")?.ToString();
                }
            }
            catch (Exception exception)
            {
                // Read errors are reported and swallowed, so the caller falls back to a default
                // file name.
                exception.CatchException(@"Ошибка при чтении пути к БД статистики из реестра");
            }

            return null;
        }
    }

    private static void SaveDatabaseLocationToRegistry(string location)
    {
        lock (_registryLock)
        {
            try
            {
                using RegistryKey key = Registry.CurrentUser.OpenSubKey(SQLiteStatisticsStorage.StatisticsPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (key != null)
                {
                    key.SetValue(@"Location", location);
                }
            }
            catch (Exception exception)
            {
                exception.CatchException(@"Ошибка при отмене сохранения пути к БД статистики в реестр");
            }
        }
    }

    private static bool DatabaseFullPathIsCorrect(string databaseFullPath)
    {
        if (String.IsNullOrEmpty(databaseFullPath))
        {
            return false;
        }
            
        try
        {     
            // Если файл лежит не в папке с данными пользователя, это точно левая база данных
            if (!Path.GetDirectoryName(databaseFullPath)
                    .Equals(SQLiteStatisticsStorage.DatabaseFolder, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (String.IsNullOrEmpty(Path.GetFileNameWithoutExtension(databaseFullPath)))
            {
                return false;
            }
            
            if (String.IsNullOrEmpty(Path.GetExtension(databaseFullPath)))
            {
                return false;
            }
            
            // Only a connection object is built and disposed here, without opening it. Any
            // exception from building it rejects the path.
            if (File.Exists(databaseFullPath))
            {
                using SqliteConnection _ = SQLiteStatisticsStorage.CreateConnection(databaseFullPath);
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    private static Product GetCurrentProduct(StatisticsDbContext context)
    {
        lock (_syncLock)
        {
            // Throws if ProductVersion does not parse as a Version. Missing parts come out as -1,
            // so "1.2" gives Build and Revision of -1.
            var version = new Version(Assemblies.CoreVersion.ProductVersion);
            string productName = @"TelroDor";

            Product result = context.Products
                .FirstOrDefault(item => item.MajorVersion == version.Major &&
                                        item.MinorVersion == version.Minor &&
                                        item.Build == version.Build &&
                                        item.Revision == version.Revision &&
                                        item.Name == productName);

            // The new product is saved at once, so later lookups in the same context find it as a
            // database row.
            if (result == null)
            {
                result = context.Products.Add(new Product
                {
                    Name = productName,
                    MajorVersion = version.Major,
                    MinorVersion = version.Minor,
                    Build = version.Build,
                    Revision = version.Revision
                }).Entity;

                context.SaveChanges();
            }

            return result;
        }
    }

    private static void AddStatistics(StatisticsDbContext context, Product product, Tool tool, Property property, PropertyGroup propertyGroup, object value, DateTime utcDateTime)
    {
        lock (_syncLock)
        {
            var statistics = new Statistic
            {
                Product = product,
                Tool = tool,
                Property = property,
                PropertyGroup = propertyGroup,
                DateUTC = utcDateTime
            };

            // int, long and bool all go to Integer, with bool stored as 1 or 0. double goes to
            // Double and string to String. Any other type, or null, leaves all three unset.
            if (value is int)
            {
                statistics.Integer = (int) value;
            }
            
            if (value is long)
            {
                statistics.Integer = (long) value;
            }
            if (value is bool)
            {
                statistics.Integer = ((bool)value) ? 1 : 0;
            }
            if (value is double)
            {
                double val = (double) value;
                statistics.Double = val;
            }
            if (value is string stringValue)
            {
                statistics.String = stringValue;
            }
            // Only tracked here; the caller's SaveChanges writes it.
            context.Statistics.Add(statistics);
        }
    }

    public void Add(IEnumerable<IStatisticsValue> values)
    {
        lock (_syncLock)
        {
            using StatisticsDbContext context = this.CreateContext();
            Product product = GetCurrentProduct(context);
            // One timestamp is used for every value in this call, so values from one batch share
            // the same DateUTC.
            DateTime utcNow = DateTime.UtcNow;

            // Keys differing only in letter case fall into one group and so share one tool lookup.
            foreach (IGrouping<string, IStatisticsValue> group in
                     values.GroupBy(x => x.GroupingKey, x => x, StringComparer.OrdinalIgnoreCase))
            {
                var dbTool = new
                {
                    toolName = group.GetGroupingKeyTool()
                };

                Tool tool = context.Tools.FirstOrDefault(x => x.Name == dbTool.toolName);

                if (tool == null)
                {
                    // The new tool is saved together with the group's first item, inside that
                    // item's transaction.
                    tool = context.Tools.Add(new Tool
                    {
                        Name = dbTool.toolName
                    }).Entity;
                }
                    
                foreach (IStatisticsValue item in group)
                {
                    using IDbContextTransaction transaction = context.Database.BeginTransaction();

                    try
                    {
                        var dbItem = new
                        {
                            propertyName = item.GetKeys(),
                            propertyGroupName = item.GetKeyProperty()
                        };

                        // This queries the database, which finds properties created by earlier
                        // items because each item is saved before the next starts.
                        Property property = context.Properties
                            .FirstOrDefault(x => x.Name == dbItem.propertyName);

                        if (property == null)
                        {
                            property = context.Properties.Add(new Property
                            {
                                Name = dbItem.propertyName
                            }).Entity;
                        }

                        PropertyGroup propertyGroup = context.PropertyGroups
                            .FirstOrDefault(x => x.GroupName == dbItem.propertyGroupName);

                        if (propertyGroup == null)
                        {
                            propertyGroup = context.PropertyGroups.Add(new PropertyGroup
                            {
                                GroupName = dbItem.propertyGroupName
                            }).Entity;
                        } 

                        SQLiteStatisticsStorage.AddStatistics(context, product, tool, property, propertyGroup, item.GetValue(), utcNow);

                        context.SaveChanges();

                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }

            // Writes anything still tracked after the loop.
            context.SaveChanges();
        }
    }

    public IEnumerable<IStatisticsValue> GetStatistics(DateTime startDateUtc, DateTime endDateUtc)
    {
        lock (_syncLock)
        {
            var filter = new
            {
                startDateUtc,
                endDateUtc
            };

            // ToUniversalTime treats Unspecified or Local kinds as local time and leaves Utc
            // values unchanged, so both bounds are compared as UTC. Both ends of the range are
            // inclusive.
            filter = filter with
            {
                startDateUtc = filter.startDateUtc.ToUniversalTime(),
                endDateUtc = filter.endDateUtc.ToUniversalTime()
            };

            using StatisticsDbContext context = this.CreateContext();
            var items = context.Statistics
                .Where(x => x.DateUTC >= filter.startDateUtc && x.DateUTC <= filter.endDateUtc)
                .ToArray();

            // Value is the first non-null of Integer, Double and String. Version is rebuilt as
            // Major.Minor.Build.Revision, for example 1.2.3.4. The result is fully built before
            // the context is disposed.
            return items.Select(x => new StatisticsValue
            {
                ToolName = x.Tool.Name,
                Value = (object)x.Integer ?? (object)x.Double ?? x.String,
                PropertyName = x.Property.Name,
                GroupName = x.PropertyGroup.GroupName,
                Version = $@"{x.Product.MajorVersion}.{x.Product.MinorVersion}.{x.Product.Build}.{x.Product.Revision}"
        }).ToArray();
        }
    }

    public DateTime GetLastSentTime()
    {
        using StatisticsDbContext context = this.CreateContext();
        // Sorting is ascending, so this is the earliest stored DateUTC. With no rows it returns
        // the current UTC time.
        Statistic result = context.Statistics.OrderBy(x => x.DateUTC).FirstOrDefault();

        if (result != null)
        {
            return result.DateUTC;
        }

        return DateTime.UtcNow;
    }

    public void RemoveSendedData(DateTime startDate, DateTime endDate, string version)
    {
        lock (_syncLock)
        {
            var filter = new
            {
                startDate,
                endDate
            };

            // An unparsable version removes nothing and reports nothing.
            if (!Version.TryParse(version, out Version? productVersion))
            {
                return;
            }

            using StatisticsDbContext context = this.CreateContext();

            filter = filter with
            {
                startDate = filter.startDate.ToUniversalTime(),
            };

            filter = filter with
            {
                endDate = filter.endDate.ToUniversalTime()
            };

            // Matches all four version parts exactly. A version string "1.2" gives Build and
            // Revision of -1, so it matches only products stored with those -1 values. The date
            // range is inclusive at both ends.
            Statistic[] items = context.Statistics
                .Where(x => x.DateUTC >= filter.startDate 
                            && x.DateUTC <= filter.endDate
                            && x.Product.MajorVersion == productVersion.Major
                            && x.Product.MinorVersion == productVersion.Minor
                            && x.Product.Build == productVersion.Build
                            && x.Product.Revision == productVersion.Revision)
                .ToArray();

            context.Statistics.RemoveRange(items);
            context.SaveChanges();
        }
    }
}
