using System.Drawing;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// Where items inserted in a diagram (by an import or a connector) are placed: senders in a column on the left,
    /// interface engines and applications in the middle, receivers on the right, one below the other by index.
    /// </summary>
    public static class DiagramItemUtil
    {
        #region Constants
        private const int LEFT_COLUMN_X = 50;
        private const int MIDDLE_COLUMN_X = 350;
        private const int RIGHT_COLUMN_X = 650;
        private const int FIRST_ROW_Y = 75;
        private const int ROW_HEIGHT = 125;
        #endregion

        #region Methods

        /// <summary>
        /// Location of the index-th item of a kind of inserted item.
        /// </summary>
        public static Point GetDiagramItemInsertLocation(int index, InsertDiagramItemType type)
        {
            int x;
            switch (type)
            {
                case InsertDiagramItemType.In:
                case InsertDiagramItemType.InsertDiagramItemIn:
                case InsertDiagramItemType.BeforeLocation:
                case InsertDiagramItemType.EigrpStars:
                case InsertDiagramItemType.SystemA:
                case InsertDiagramItemType.Down:
                case InsertDiagramItemType.System:
                case InsertDiagramItemType.Device:
                    x = LEFT_COLUMN_X;
                    break;

                case InsertDiagramItemType.Out:
                case InsertDiagramItemType.InsertDiagramItemOut:
                case InsertDiagramItemType.AfterLocation:
                case InsertDiagramItemType.EigrpTriangles:
                case InsertDiagramItemType.SystemB:
                case InsertDiagramItemType.Right:
                case InsertDiagramItemType.Endpoint:
                    x = RIGHT_COLUMN_X;
                    break;

                default:
                    x = MIDDLE_COLUMN_X;
                    break;
            }

            return new Point(x, FIRST_ROW_Y + index * ROW_HEIGHT);
        }

        #endregion
    }
}
