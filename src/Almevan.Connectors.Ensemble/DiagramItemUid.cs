/*
 * Packs a data access connection id and an item id into one string joined by "==", and parses such
 * a string back. GetUid and the string constructor reverse each other when the connection id is
 * non-empty and holds no "==".
 */
using System;

namespace Almevan.Connectors.Ensemble
{
    public class DiagramItemUid
    {
        #region Constructor
        public DiagramItemUid()
        {

        }

        public DiagramItemUid(string dataAccessConnectionId, string itemId)
        {
            this.DataAccessConnectionId = dataAccessConnectionId;
            this.ItemId = itemId;
        }

        /// <summary>
        /// Splits at the first "==". For "A==B" the index is 1, giving "A" and "B"; "A==" sets only
        /// the connection id, and "==B" sets neither.
        /// </summary>
        public DiagramItemUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                var index = uid.IndexOf(this.Delimiter);

                if (index > 0 && index < uid.Length)
                {
                    this.DataAccessConnectionId = uid.Substring(0, index);

                    if (index + this.Delimiter.Length < uid.Length)
                    {
                        this.ItemId = uid.Substring(index + this.Delimiter.Length);
                    }
                }
            }
        }
        #endregion


        #region Fields
        private readonly string Delimiter = "==";
        #endregion


        #region Properties
        public string DataAccessConnectionId { get; set; }

        public string ItemId { get; set; }
        #endregion


        #region Methods
        public string GetUid()
        {
            return string.Format("{0}{1}{2}", this.DataAccessConnectionId, this.Delimiter, this.ItemId);
        }
        #endregion
    }
}
