/*
 * Stores statistics in SQLite through Entity Framework Core: each Statistic row records a value
 * for a product, tool, property and property group at a UTC time, and a Tool holds its statistics
 * as a collection. Call Initialize before use to apply migrations.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;


namespace SoldeVik.TelroDor.Tools.Statistics
{
    [Table("Statistics")]
    public class Statistic
    {
        public long ID { get; set; }
        public long ProductId { get; set; }
        public long ToolId { get; set; }
        public long PropertyId { get; set; }
        //multiple products can use the same property, we use the property group to filter by different groups
        public long PropertyGroupId { get; set; }
        /// <summary>
        /// Values sit in separate typed columns; the numeric ones are nullable, so a row can leave
        /// them empty.
        /// </summary>
        public long? IntValue { get; set; }

        public double? DoubleValue { get; set; }
        public string TextValue { get; set; }
        public DateTime DateUTC { get; set; }

        public virtual Product Product { get; set; }

        public virtual Property Properties { get; set; }

        public virtual PropertyGroup PropertyGroup { get; set; }

        public virtual Tool Tools { get; set; }
    }
    public class StatisticsDbContext : DbContext
    {
        private readonly string _connectionString;
        /// <summary>
        /// The string is only read in OnConfiguring, so a bad one fails on first database access,
        /// not here.
        /// </summary>
        public StatisticsDbContext(string connectionString)
        {
            _connectionString = connectionString;
        }
        public virtual DbSet<Tool> Tools { get; set; }
        public virtual DbSet<Statistic> Statistics { get; set; }
        public virtual DbSet<PropertyGroup> PropertyGroups { get; set; }
        public virtual DbSet<Property> Properties { get; set; }
        public virtual DbSet<Product> Product { get; set; }
        public void Initialize()
        {
            Database.Migrate();
        }
        /// <summary>
        /// Lazy-loading proxies need virtual navigation properties, which is why the entities
        /// declare them so.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) =>
                optionsBuilder.UseLazyLoadingProxies(true).UseSqlite(_connectionString, null);
    }

        [Table("Tools")]
        public class Tool
        {
            public Tool()
            {
                // Starting empty lets callers add statistics to a new tool without a null check.
                Statistics = new HashSet<Statistic>();
            }
            public long ID { get; set; }
            public string Name { get; set; }
            public virtual ICollection<Statistic> Statistics { get; set; }
        }

}
