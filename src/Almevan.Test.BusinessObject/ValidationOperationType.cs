/*
 * Names validation operations: containment checks and regular-expression matches or mismatches.
 */
namespace Almevan.Test.BusinessObject
{
	public enum ValidationOperationType
	{
		MustContain,
		MustNotContain,
		ContainAtLeast,
		MatchingRegex,
		MustNotMatchRegex
	}
}
