/*
 * Null-tolerant accessors for the fields of a CallParam's context, so callers need not check both
 * the parameter and its Context. Each returns an empty string when the parameter or its Context is
 * null, and otherwise returns the stored field as is.
 */
using Almevan.Shared.Util;
using System;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public static class CallParamExtension
    {
        /// <summary>
        /// The empty-string fallback covers only a missing parameter or context. A present context
        /// whose field is null still returns null, so callers cannot assume a non-null result.
        /// </summary>
        public static string GetUsername(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.Username;
        }

        public static string GetFirstName(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.FirstName;
        }

        public static string GetLastName(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.LastName;
        }

        public static string GetOrganization(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.Organization;
        }

        /// <summary>
        /// Returns the machine id as the client sent it. The default CallContext constructor builds
        /// it through RegistrationUtil.GetMachineIdWithDate.
        /// </summary>
        public static string GetMachineId(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.MachineId;
        }

        public static string GetApplicationCode(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.ApplicationCode;
        }

        /// <summary>
        /// CallResult.SetClientVersion also uses this, so a result stores an empty version when the
        /// parameter has no context.
        /// </summary>
        public static string GetVersion(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.Version;
        }

        /// <summary>
        /// Returns the operating-system name gathered on the client side, as carried in the
        /// context.
        /// </summary>
        public static string GetOSName(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.OsName;
        }

        public static string GetOSArchitecture(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.OsArchitecture;
        }

        public static string GetOSLanguage(this CallParam callParam)
        {
            if (callParam == null || callParam.Context == null)
            {
                return string.Empty;
            }
            return callParam.Context.OsLanguage;
        }
    }
}
