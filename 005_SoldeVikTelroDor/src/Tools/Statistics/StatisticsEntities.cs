/*
 * Entity Framework context for tool usage statistics, opened over a connection supplied by the
 * caller. The DbContext base fills its DbSet properties when an instance is constructed. The
 * database initializer is registered from the model builder when the model is first built.
 */
namespace SoldeVik.TelroDor.Tools.Statistics {
    using System.Data.Entity;
    
    
    public class StatisticsEntities : DbContext {
        private System.Data.Entity.DbSet<Tool> tools;
        
        private System.Data.Entity.DbSet<Statistic> statistics;
        
        private System.Data.Entity.DbSet<PropertyGroup> propertyGroups;
        
        private System.Data.Entity.DbSet<Property> properties;
        
        private System.Data.Entity.DbSet<Product> product;

        /// <summary>
        /// When the flag is true, disposing the context also disposes the connection; when false,
        /// the caller keeps ownership and must close it.
        /// </summary>
        public StatisticsEntities(System.Data.Common.DbConnection existingConnection, bool contextOwnsConnectionstring) : 
                base(existingConnection, contextOwnsConnectionstring) {
        }

        /// <summary>
        /// Runs once per context type, when Entity Framework first builds the model; the
        /// initializer is created from this same builder.
        /// </summary>
        protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder) => Database.SetInitializer<StatisticsEntities>(StatisticsDatabaseInitializer.Create(modelBuilder));

        /// <summary>
        /// No code here assigns the backing fields; the DbContext base sets these public DbSet
        /// properties through their setters.
        /// </summary>
        public virtual DbSet<Tool> Tools {
            get {
                return this.tools;
            }
            set {
                this.tools = value;
            }
        }
        
        public virtual DbSet<Statistic> Statistics {
            get {
                return this.statistics;
            }
            set {
                this.statistics = value;
            }
        }
        
        public virtual DbSet<PropertyGroup> PropertyGroups {
            get {
                return this.propertyGroups;
            }
            set {
                this.propertyGroups = value;
            }
        }
        
        public virtual DbSet<Property> Properties {
            get {
                return this.properties;
            }
            set {
                this.properties = value;
            }
        }
        
        public virtual DbSet<Product> Product {
            get {
                return this.product;
            }
            set {
                this.product = value;
            }
        }
    }
}
