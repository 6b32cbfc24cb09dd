/*
 * Pairs a diagram item with the ids of its current parents and, optionally, its previous parents.
 * The two static methods turn a list of such entries into item-to-parent-ids pairs for either set.
 * Both keep input order and emit one pair per entry, so a repeated item gives repeated pairs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Almevan.Shared;

namespace Almevan.Server.Interface
{
    public class DiagramItemParent
    {
        public DiagramItemParent(DiagramItem diagramItem, List<string> currentParentIds)
        {
            DiagramItem = diagramItem;
            CurrentParentIds = currentParentIds;
        }

        public DiagramItemParent(DiagramItem diagramItem, List<string> currentParentIds, List<string> oldParentIds)
            : this(diagramItem, currentParentIds)
        {
            OldParentIds = oldParentIds;
        }

        public DiagramItem DiagramItem { get; set; }

        public List<string> CurrentParentIds { get; set; }

        /// <summary>
        /// Stays null when the two-argument constructor is used, so GetOldParentAssociation then
        /// yields pairs with a null list.
        /// </summary>
        public List<string> OldParentIds { get; set; }

        #region Static Method

        public static List<KeyValuePair<DiagramItem, List<string>>> GetCurrentParentAssociation(List<DiagramItemParent> diagramItemParents)
        {
            var list = new List<KeyValuePair<DiagramItem, List<string>>>();
            foreach (var diagramItemParent in diagramItemParents)
            {
                // The pair holds the same list instance, not a copy, so later changes to an
                // entry's list show through in the result.
                list.Add(new KeyValuePair<DiagramItem, List<string>>(diagramItemParent.DiagramItem, diagramItemParent.CurrentParentIds));
            }
            return list;
        }

        public static List<KeyValuePair<DiagramItem, List<string>>> GetOldParentAssociation(List<DiagramItemParent> diagramItemParents)
        {
            var list = new List<KeyValuePair<DiagramItem, List<string>>>();
            foreach (var diagramItemParent in diagramItemParents)
            {
                list.Add(new KeyValuePair<DiagramItem, List<string>>(diagramItemParent.DiagramItem, diagramItemParent.OldParentIds));
            }
            return list;
        }

        #endregion
    }
}
