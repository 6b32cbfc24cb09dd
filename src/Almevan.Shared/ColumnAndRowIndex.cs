/*
 * Keeps one shared list of row indexes and, for each column, a position in that list. SetRowIndex
 * appends a row and points its column at the new entry; GetRowIndex moves a column one position
 * forward and returns the row stored there, or -1 once the end is passed. Calling GetRowIndex with
 * a column marked by SetResetPoint discards rows, positions and reset points together, so later
 * calls start from empty.
 */
using System.Collections.Generic;

namespace Almevan.Shared
{
  public class ColumnAndRowIndex
  {
    private List<int> _rowIndexes;
    private Dictionary<int, int> _columnIndexes;
    private HashSet<int> _resetPoints;

    private List<int> RowIndexes
    {
      get
      {
        if (_rowIndexes == null)
        {
          _rowIndexes = new List<int>();
        }
        return _rowIndexes;
      }
    }

    private bool ContainsRowIndex
    {
      get
      {
        // Tests the field before the property so that asking does not create an empty list.
        return _rowIndexes != null && this.RowIndexes.Count > 0;
      }
    }

    private Dictionary<int, int> ColumnIndexes
    {
      get
      {
        if (_columnIndexes == null)
        {
          _columnIndexes = new Dictionary<int, int>();
        }
        return _columnIndexes;
      }
    }

    private bool ContainsColumnIndex
    {
      get
      {
        return _columnIndexes != null && this.ColumnIndexes.Count > 0;
      }
    }

    private HashSet<int> ResetPoints
    {
      get
      {
        if (_resetPoints == null)
        {
          _resetPoints = new HashSet<int>();
        }
        return _resetPoints;
      }
    }

    public bool ContainsResetPoint
    {
      get
      {
        return _resetPoints != null && this.ResetPoints.Count > 0;
      }
    }

    public int GetRowIndex(int columnIndex)
    {
      if (!ContainsRowIndex)
        return -1;

      if (ContainsResetPoint && ResetPoints.Contains(columnIndex))
      {
        //we arrived at the end of a loop for a specific column, resetting
        //goal is to be able to start over

        _rowIndexes = null;
        _columnIndexes = null;
        _resetPoints = null;

        return -1; //nothing was done
      }

      // A column never set or advanced gets -1 here, so its next position is 0 and it starts at
      // the first stored row.
      int currentRowIndex = GetCurrentRowIndexForColumn(columnIndex);
      int nextRowIndex = currentRowIndex + 1;
      // Example: after SetRowIndex(3, 10) and SetRowIndex(3, 20) the list is [10, 20] and column 3
      // sits at 1, so GetRowIndex(3) returns -1, while GetRowIndex(5) returns 10, then 20, then
      // -1.
      if (nextRowIndex < RowIndexes.Count)
      {
        ColumnIndexes[columnIndex] = nextRowIndex;
        return RowIndexes[nextRowIndex];
      }

      return -1;//nothing was done
    }

    public void SetRowIndex(int columnIndex, int rowIndex)
    {
      RowIndexes.Add(rowIndex);
      // The column points at the entry just added, so the next GetRowIndex for it moves past that
      // row.
      ColumnIndexes[columnIndex] = RowIndexes.Count - 1;
    }

    public void SetResetPoint(int columnIndex)
    {
      ResetPoints.Add(columnIndex);
    }

    private int GetCurrentRowIndexForColumn(int columnIndex)
    {
      if (ContainsColumnIndex && ColumnIndexes.ContainsKey(columnIndex))
        return ColumnIndexes[columnIndex];

      return -1;
    }
  }
}
