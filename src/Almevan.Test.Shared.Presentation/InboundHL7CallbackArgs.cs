/*
 * Carries the task lineage, inbound message task execution and generator context together as one
 * argument object for an inbound HL7 callback.
 */
using Almevan.Test.BusinessObject;
using Almevan.Shared.HL7;

namespace Almevan.Test.Shared.Presentation
{
    public class InboundHL7CallbackArgs
    {
        /// <summary>
        /// Leaves all three properties null until a caller sets them.
        /// </summary>
        public InboundHL7CallbackArgs()
        {
        }

        /// <summary>
        /// Stores each argument as given, with no null checks.
        /// </summary>
        public InboundHL7CallbackArgs(TaskLineage taskLineage, InboundMessageTaskExecution taskExecution, Almevan.Shared.GeneratorContext generatorContext)
        {
            TaskLineage = taskLineage;
            this.TaskExecution = taskExecution;
            this.GeneratorContext = generatorContext;
        }
        public TaskLineage TaskLineage { get; set; }
        public InboundMessageTaskExecution TaskExecution { get; set; }
        public Almevan.Shared.GeneratorContext GeneratorContext { get; set; }
    }
}
