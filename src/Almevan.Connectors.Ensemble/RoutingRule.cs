/*
 * Links an id and full name to a source Item. The copy constructor copies references, so the copy
 * and the original share one Source instance; a separate Item needs Item's own copy constructor.
 */
namespace Almevan.Connectors.Ensemble
{
    public class RoutingRule
    {
        #region Constructors

        #region RoutingRule

        public RoutingRule()
        {
        }

        #endregion

        #region RoutingRule

        public RoutingRule(string id, string fullName, Item source)
        {
            ID = id;
            FullName = fullName;
            Source = source;
        }

        #endregion

        #region RoutingRule

        public RoutingRule(RoutingRule copy)
        {
            // A null copy throws NullReferenceException.
            ID = copy.ID;
            FullName = copy.FullName;
            Source = copy.Source;
        }

        #endregion

        #endregion

        #region Properties

        #region ID

        public string ID
        {
            get;
            set;
        }

        #endregion

        #region FullName

        public string FullName
        {
            get;
            set;
        }

        #endregion

        #region Source

        public Item Source
        {
            get;
            set;
        }

        #endregion		

        #endregion
    }
}
