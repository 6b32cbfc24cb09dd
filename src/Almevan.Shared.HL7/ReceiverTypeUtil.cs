/*
 * Turns ReceiverType values into localized display names and into name-value pairs, for every enum
 * value or for a chosen set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;
using System.Diagnostics.CodeAnalysis;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
  public static class ReceiverTypeUtil
  {
    #region Public Methods (3)

    public static string GetDisplayName(this ReceiverType type)
    {
      // The lookup key is "lblReceiverType_" followed by the member name from ToString, so
      // renaming a member changes which resource entry is read.
      return ResourceUtil.GetResource(Resource.ResourceManager, "lblReceiverType_" + type.ToString());
    }

    public static List<KeyValuePair<string, ReceiverType>> GetKVPs()
    {
      return GetKVPs(EnumUtil.GetAll<ReceiverType>().ToArray());
    }

    public static List<KeyValuePair<string, ReceiverType>> GetKVPs(params ReceiverType[] receiverTypes)
    {
      // The pairs keep the order of the given array, and a repeated value gives a repeated pair.
      return receiverTypes.Select(entry => new KeyValuePair<string, ReceiverType>(GetDisplayName(entry), entry)).ToList();
    }

    #endregion Public Methods
  }
}
