using System.Collections.Generic;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Represents the arguments of the ReleaseLock method: the same lock entries as the Lock method.
    /// </summary>
    public class ReleaseLockParam : LockParam
    {
        /// <summary>
        /// Initializes a new instance of the ReleaseLockParam class.
        /// </summary>
        public ReleaseLockParam()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ReleaseLockParam class.
        /// </summary>
        /// <param name="context">The call context</param>
        /// <param name="lockEntries">The lock entries to release</param>
        public ReleaseLockParam(CallContext context, List<LockEntry> lockEntries)
            : base(context, lockEntries)
        {
        }

        /// <summary>
        /// Gets the name of the method.
        /// </summary>
        public override string GetName()
        {
            return "ReleaseLock";
        }
    }
}
