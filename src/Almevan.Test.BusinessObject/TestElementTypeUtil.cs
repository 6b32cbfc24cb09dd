/*
 * Supplies helpers for TestElementType values: a localized display label looked up by a resource
 * key built from the enum name and value, and a way to read that type from a suite, scenario,
 * action or task object, whether a definition or an execution.
 */
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Resources;

namespace Almevan.Test.BusinessObject
{
    public static partial class TestElementTypeUtil
    {
        public static string GetDisplayName(this TestElementType type)
        {
            // The key is "lbl" plus the enum name plus an underscore plus the value's name, so a
            // value named X looks up "lblTestElementType_X".
            return Resource.ResourceManager.GetResource($"lbl{nameof(TestElementType)}_{type}");
        }

        public static TestElementType? GetTestElementTypeFromObject(object theObject)
        {
            // Cases are tested top to bottom, so an object that matches more than one listed type
            // takes the first matching case.
            switch (theObject)
            {
                case ScenarioSuiteDefinition def:
                    return def.Type;
                case ScenarioSuiteExecution exe:
                    return exe.Type;
                case ScenarioDefinition def:
                    return def.Type;
                case ScenarioExecution exe:
                    return exe.Type;
                case ActionDefinition def:
                    return def.Type;
                case ActionExecution exe:
                    return exe.Type;
                case BaseTaskDefinition def:
                    return def.Type;
                case BaseTaskExecution exe:
                    return exe.Type;
                default:
                    break;
            }

            // Any other type reaches here, and so does a null argument, because type patterns
            // never match null.
            return null;
        }
    }
}
