/*
 * Pairs a RoutingRule, held in RuleSet, with a RuleAction, held in ID. The copy constructor copies
 * both references, so the copy shares those objects, and a null argument throws
 * NullReferenceException.
 */
namespace Almevan.Connectors.Ensemble
{
    public class Rule
    {
        #region Constructors

        #region Rule

        public Rule()
        {
        }

        #endregion

        #region Rule

        public Rule(Rule copy)
        {
            RuleSet = copy.RuleSet;
            ID = copy.ID;
        }

        #endregion

        #endregion

        #region Properties

        #region RuleSet

        public RoutingRule RuleSet
        {
            get;
            set;
        }

        #endregion

        #region ID

        public RuleAction ID
        {
            get;
            set;
        }

        #endregion		

        #endregion
    }
}
