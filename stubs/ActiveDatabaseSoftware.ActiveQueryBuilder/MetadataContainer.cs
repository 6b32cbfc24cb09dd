// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder..MetadataContainer (Active Query Builder, a commercial library not served by a package registry):
// holds the names of the database objects (tables, views) that the query builder offers.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System.Collections.Generic;

    /// <summary>
    /// The database objects known to a <see cref="QueryBuilder"/>.
    /// </summary>
    public class MetadataContainer
    {
        #region Fields

        private readonly List<string> _objectNames = new List<string>();

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the names of the objects.
        /// </summary>
        public IList<string> ObjectNames
        {
            get { return this._objectNames.AsReadOnly(); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Forgets every object.
        /// </summary>
        public void Clear()
        {
            this._objectNames.Clear();
        }

        /// <summary>
        /// Adds the objects read by a metadata provider.
        /// </summary>
        /// <param name="names">The object names.</param>
        internal void AddRange(IEnumerable<string> names)
        {
            this._objectNames.AddRange(names);
        }

        #endregion Methods
    }
}
