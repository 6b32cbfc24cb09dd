/*
 * Maps ExecutionStatus values to localized display names and to lists of display-name and value
 * pairs, flags failed statuses, and picks which of two statuses to show when they are combined.
 * Both list builders end in GetKeyValuePairs(params), which takes each label from GetDisplayName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Resources;

namespace Almevan.Test.BusinessObject
{
    public static partial class ExecutionStatusUtil
    {
        /// <summary>
        /// The resource key is the prefix plus the enum member name, so Failed looks up
        /// namExecutionStatus_Failed.
        /// </summary>
        public static String GetDisplayName(this ExecutionStatus executionStatus)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namExecutionStatus_" + executionStatus);
        }

        public static List<KeyValuePair<String, ExecutionStatus>> GetKeyValuePairs()
        {
            return GetKeyValuePairs(EnumUtil.GetAll<ExecutionStatus>().ToArray());
        }

        public static List<KeyValuePair<String, ExecutionStatus>> GetKeyValuePairs(params ExecutionStatus[] types)
        {
            return types.Select(entry => new KeyValuePair<String, ExecutionStatus>(entry.GetDisplayName(), entry)).ToList();
        }

        /// <summary>
        /// Enumerable.Except has set semantics, so each remaining status appears once, in the order
        /// EnumUtil.GetAll yields them.
        /// </summary>
        public static List<KeyValuePair<String, ExecutionStatus>> GetKeyValuePairsExcept(params ExecutionStatus[] types)
        {
            return GetKeyValuePairs(EnumUtil.GetAll<ExecutionStatus>().Except(types).ToArray());
        }

        /// <summary>
        /// Stopped counts as a failure alongside the three failed states.
        /// </summary>
        public static Boolean IsFailedStatus(this ExecutionStatus executionStatus)
        {
            return executionStatus == ExecutionStatus.ExecutionFailed ||
                   executionStatus == ExecutionStatus.ValidationFailed ||
                   executionStatus == ExecutionStatus.Failed ||
                   executionStatus == ExecutionStatus.Stopped;
        }

        /// <summary>
        /// A lower number wins and a tie keeps currentStatus. For example, current Succeeded (6)
        /// and new Failed (3) give Failed, while current Failed (3) and new Skipped (5) keep
        /// Failed. A new Running always wins, yet a current Running (7) gives way to Succeeded (6).
        /// </summary>
        public static ExecutionStatus GetStatusDisplayPriority(ExecutionStatus currentStatus, ExecutionStatus newStatus)
        {
            if (newStatus == ExecutionStatus.Running)
            {
                return ExecutionStatus.Running;
            }

            Dictionary<ExecutionStatus, Int32> executionStatusPriority = new Dictionary<ExecutionStatus, Int32>();
            Int32 counter = 1;
            executionStatusPriority[ExecutionStatus.Stopped] = counter++;
            executionStatusPriority[ExecutionStatus.ExecutionFailed] = counter++;
            executionStatusPriority[ExecutionStatus.Failed] = counter++;
            executionStatusPriority[ExecutionStatus.ValidationFailed] = counter++;
            executionStatusPriority[ExecutionStatus.Skipped] = counter++;
            executionStatusPriority[ExecutionStatus.Succeeded] = counter++;
            executionStatusPriority[ExecutionStatus.Running] = counter++;
            executionStatusPriority[ExecutionStatus.NotStarted] = counter++;

            // A status missing from this map makes the dictionary indexer throw
            // KeyNotFoundException.
            if (executionStatusPriority[newStatus] >= executionStatusPriority[currentStatus])
            {
                return currentStatus;
            }

            return newStatus;
        }
    }
}
