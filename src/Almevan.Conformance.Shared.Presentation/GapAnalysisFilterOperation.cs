/*
 * Wraps values from two separate enums, the shared filter operation enum and the gap-analysis one,
 * behind one type so either kind of filter operation can be held, compared and shown the same way.
 * A fixed set of static instances, one per supported operation, is built through private
 * constructors, and the lookup methods return these shared instances rather than new ones. The
 * Enum overload picks one of the two typed lookups from the runtime enum type. Equality, hashing
 * and text go through the wrapped enum value, and ordering only applies between wrappers of the
 * same enum type.
 */
using System;
using System.Dynamic;

namespace Almevan.Conformance.Shared.Presentation {
    /// <summary>
    /// Class link to the native filter operation type
    /// </summary>
    public class GapAnalysisFilterOperationTypeWrapper : IComparable {
        #region Attributes 

        /// <summary>
        /// Instances wrapping the shared filter operation enum; these are the values returned by
        /// the lookup that takes that enum.
        /// </summary>
        public static GapAnalysisFilterOperationTypeWrapper EQUALS = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.Equals);

        public static GapAnalysisFilterOperationTypeWrapper GREATER_THAN = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.GreaterThan);

        public static GapAnalysisFilterOperationTypeWrapper GREATHER_THAN_OR_EQUALS = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.GreaterThanOrEquals);

        public static GapAnalysisFilterOperationTypeWrapper LESS_THAN = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.LessThan);

        public static GapAnalysisFilterOperationTypeWrapper LESS_THAN_OR_EQUALS = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.LessThanOrEquals);

        public static GapAnalysisFilterOperationTypeWrapper LIKE = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.Like);

        public static GapAnalysisFilterOperationTypeWrapper EXISTS = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.Exists);

        public static GapAnalysisFilterOperationTypeWrapper EMPTY = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.Empty);

        public static GapAnalysisFilterOperationTypeWrapper REGEX = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.Regex);

        public static GapAnalysisFilterOperationTypeWrapper IN = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.In);

        public static GapAnalysisFilterOperationTypeWrapper IN_TABLE = new GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType.InTable);

        /// <summary>
        /// Instances wrapping the gap-analysis enum, used for operations that compare against
        /// another specification.
        /// </summary>
        public static GapAnalysisFilterOperationTypeWrapper EQUALS_OTHER_SPECIFICATION = new GapAnalysisFilterOperationTypeWrapper(GapAnalysisFilterOperationType.EqualsOtherSpecification);

        public static GapAnalysisFilterOperationTypeWrapper GREATER_THAN_OTHER_SPECIFICATION = new GapAnalysisFilterOperationTypeWrapper(GapAnalysisFilterOperationType.GreaterThanOtherSpecification);

        public static GapAnalysisFilterOperationTypeWrapper GREATHER_THAN_OR_EQUALS_OTHER_SPECIFICATION = new GapAnalysisFilterOperationTypeWrapper(GapAnalysisFilterOperationType.GreaterThanOrEqualsOtherSpecification);

        public static GapAnalysisFilterOperationTypeWrapper LESS_THAN_OTHER_SPECIFICATION = new GapAnalysisFilterOperationTypeWrapper(GapAnalysisFilterOperationType.LessThanOtherSpecification);

        public static GapAnalysisFilterOperationTypeWrapper LESS_THAN_OR_EQUALS_OTHER_SPECIFICATION = new GapAnalysisFilterOperationTypeWrapper(GapAnalysisFilterOperationType.LessThanOrEqualsOtherSpecification);

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        private GapAnalysisFilterOperationTypeWrapper() {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private GapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType filterOperationType) {
            // The value is boxed into the Enum-typed property, which is how one property holds
            // either enum type.
            OperationType = filterOperationType;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private GapAnalysisFilterOperationTypeWrapper(GapAnalysisFilterOperationType filterOperationType) {
            OperationType = filterOperationType;
        }

        #endregion

        /// <summary>
        /// Holds a value of one of the two enum types; the lookups and CompareTo tell them apart
        /// with type tests on this property.
        /// </summary>
        public Enum OperationType { get; private set; }

        #region Methods

        /// <summary>
        /// Sends the value to the typed overload that matches its runtime enum type, so callers
        /// holding only an Enum still get a shared instance.
        /// </summary>
        public static GapAnalysisFilterOperationTypeWrapper GetGapAnalysisFilterOperationTypeWrapper(Enum filterOperationType) {
            if (filterOperationType is Almevan.Shared.FilterOperationType) {
                return GetGapAnalysisFilterOperationTypeWrapper((Almevan.Shared.FilterOperationType) filterOperationType);
            } else if (filterOperationType is GapAnalysisFilterOperationType) {
                return GetGapAnalysisFilterOperationTypeWrapper((GapAnalysisFilterOperationType) filterOperationType);
            }
            // Reached for null or for any enum type other than the two wrapped ones, so callers
            // must handle a null result.
            return null;
        }

        /// <summary>
        /// Maps each listed shared operation to its static instance, so repeated lookups of the
        /// same operation return the same object.
        /// </summary>
        public static GapAnalysisFilterOperationTypeWrapper GetGapAnalysisFilterOperationTypeWrapper(Almevan.Shared.FilterOperationType filterOperationType) {
            switch (filterOperationType) {
                case Almevan.Shared.FilterOperationType.GreaterThan:
                return GREATER_THAN;
                case Almevan.Shared.FilterOperationType.GreaterThanOrEquals:
                return GREATHER_THAN_OR_EQUALS;
                case Almevan.Shared.FilterOperationType.LessThan:
                return LESS_THAN;
                case Almevan.Shared.FilterOperationType.LessThanOrEquals:
                return LESS_THAN_OR_EQUALS;
                case Almevan.Shared.FilterOperationType.Like:
                return LIKE;
                case Almevan.Shared.FilterOperationType.Exists:
                return EXISTS;
                case Almevan.Shared.FilterOperationType.Regex:
                return REGEX;
                case Almevan.Shared.FilterOperationType.In:
                return IN;
                case Almevan.Shared.FilterOperationType.InTable:
                return IN_TABLE;
                case Almevan.Shared.FilterOperationType.Empty:
                return EMPTY;
                // Equals and any member not listed above fall here, so an unknown shared operation
                // becomes EQUALS rather than an error.
                default:
                return EQUALS;
            }
        }

        /// <summary>
        /// Maps the gap-analysis operations to their static instances, in the same way as the
        /// shared-enum overload.
        /// </summary>
        public static GapAnalysisFilterOperationTypeWrapper GetGapAnalysisFilterOperationTypeWrapper(GapAnalysisFilterOperationType filterOperationType) {
            switch (filterOperationType) {
                case GapAnalysisFilterOperationType.GreaterThanOtherSpecification:
                return GREATER_THAN_OTHER_SPECIFICATION;
                case GapAnalysisFilterOperationType.GreaterThanOrEqualsOtherSpecification:
                return GREATHER_THAN_OR_EQUALS_OTHER_SPECIFICATION;
                case GapAnalysisFilterOperationType.LessThanOtherSpecification:
                return LESS_THAN_OTHER_SPECIFICATION;
                case GapAnalysisFilterOperationType.LessThanOrEqualsOtherSpecification:
                return LESS_THAN_OR_EQUALS_OTHER_SPECIFICATION;
                // EqualsOtherSpecification and any unlisted gap-analysis member end up as
                // EQUALS_OTHER_SPECIFICATION.
                default:
                return EQUALS_OTHER_SPECIFICATION;
            }
        }

        #region Object override methods

        public override bool Equals(object obj) {
            // Anything that is not a wrapper, null included, is unequal; wrappers go on to the
            // typed overload.
            return obj is GapAnalysisFilterOperationTypeWrapper && Equals((GapAnalysisFilterOperationTypeWrapper) obj);
        }

        public bool Equals(GapAnalysisFilterOperationTypeWrapper otherFilterOperationTypeWrapper) {
            // A null argument is unequal instead of causing a dereference.
            if (otherFilterOperationTypeWrapper == null) {
                return false;
            }
            return OperationType == otherFilterOperationTypeWrapper.OperationType;
        }

        public override string ToString() {
            // Gives the name of the wrapped enum member, for example "GreaterThan" for
            // GREATER_THAN.
            return OperationType.ToString();
        }

        public override int GetHashCode() {
            // Hashes the wrapped enum value, so the hash depends on the operation and not on which
            // instance holds it.
            return OperationType.GetHashCode();
        }

        #endregion Object override methods

        #region IComparable Members

        /// <summary>
        /// Non-wrapper arguments, null included, sort after this instance.
        /// </summary>
        public int CompareTo(object obj) {
            if (obj is GapAnalysisFilterOperationTypeWrapper) {
                return CompareTo((GapAnalysisFilterOperationTypeWrapper) obj);
            }
            return 1;
        }

        /// <summary>
        /// Orders two wrappers by the enum values they wrap, for example LESS_THAN against
        /// GREATER_THAN gives the same sign as comparing those two shared enum members.
        /// </summary>
        public int CompareTo(GapAnalysisFilterOperationTypeWrapper otherFilterOperationTypeWrapper) {
            if (otherFilterOperationTypeWrapper != null) {
                // Both sides must wrap the same enum type, since Enum.CompareTo throws
                // ArgumentException when the types differ.
                if ((OperationType is Almevan.Shared.FilterOperationType && otherFilterOperationTypeWrapper.OperationType is Almevan.Shared.FilterOperationType)
                    || (OperationType is GapAnalysisFilterOperationType && otherFilterOperationTypeWrapper.OperationType is GapAnalysisFilterOperationType)) {
                    return OperationType.CompareTo(otherFilterOperationTypeWrapper.OperationType);
                }
            }
            // Reached for a null argument or for wrappers of different enum types; such pairs have
            // no real order, and the result is 1 whichever side is asked.
            return 1;
        }
        #endregion IComparable Members

        #endregion
    }
}
