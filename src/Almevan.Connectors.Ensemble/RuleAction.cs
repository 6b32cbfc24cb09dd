/*
 * Pairs a Rule with a target Item, and since Rule holds a RuleAction, the two types can reference
 * each other. The copy constructor copies both references without cloning them and throws
 * NullReferenceException when given null.
 */
namespace Almevan.Connectors.Ensemble
{
    public class RuleAction
    {
        #region Constructors

        #region RuleAction

        public RuleAction()
        {
        }

        #endregion

        #region RuleAction

        public RuleAction(RuleAction copy)
        {
            Rule = copy.Rule;
            Target = copy.Target;
        }

        #endregion

        #endregion

        #region Properties

        #region Rule

        public Rule Rule
        {
            get;
            set;
        }

        #endregion

        #region Target

        public Item Target
        {
            get;
            set;
        }

        #endregion		

        #endregion
    }
}
