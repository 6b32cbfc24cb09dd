/*
 * Models one table row as two separate lists, header cells and data cells, each created on first
 * read so callers can add to them directly.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using System.Collections.Generic;

    public class ChannelStatusTr
    {
        #region Fields

        private List<ChannelStatusTh> _ths;
        private List<ChannelStatusTd> _tds;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Never returns null: the list is created on first access, and that same instance is
        /// returned afterwards, so additions persist.
        /// </summary>
        public List<ChannelStatusTh> Ths
        {
            get
            {
                if (this._ths == null)
                {
                    this._ths = new List<ChannelStatusTh>();
                }

                return this._ths;
            }
        }

        /// <summary>
        /// Created lazily like Ths but kept apart from it, so the row does not record how header
        /// and data cells interleave.
        /// </summary>
        public List<ChannelStatusTd> Tds
        {
            get
            {
                if (this._tds == null)
                {
                    this._tds = new List<ChannelStatusTd>();
                }

                return this._tds;
            }
        }

        #endregion Properties
    }
}
