using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Framework.Tools
{
  using System;
  using System.Collections.Generic;
  using C5;

  public static partial class PivotDataclassTable
  {
    /// <summary>
    /// Pivots source into a matrix with one row per distinct row key and one column per distinct column key; each cell
    /// adds up its items with aggregate, starting from 0.
    /// </summary>
    public static Matrixplan<TRow, TCol, int> Matrixplan<TRow, TCol, TData>( IList<TData> source, Func<TData, TRow> rowFunction,
      Func<TData, TCol> colFunction, Func<TData, int, int> aggregate )
      => MatrixplanGeneric<TCol, TRow, int, TData>( source, colFunction, rowFunction, aggregate, null, null );

    /// <summary>
    /// Pivots source into a matrix of the row and column keys (the given lists, else the distinct keys of source); each
    /// cell folds the items of its keys with aggregate, starting from the default value.
    /// </summary>
    public static Matrixplan<TRow, TCol, TValue> MatrixplanGeneric<TCol, TRow, TValue, TData>( IList<TData> source,
      Func<TData, TCol> colFunction, Func<TData, TRow> rowFunction, Func<TData, TValue, TValue> aggregate,
      [CanBeNull] HashedArrayList<TCol> colList, [CanBeNull] HashedArrayList<TRow> rowList )
    {
      BuildKeyLists( source, rowFunction, colFunction, ref rowList, ref colList );
      var matrix = new Matrixplan<TRow, TCol, TValue>( rowList, colList );
      foreach ( var item in source )
      {
        TRow row = rowFunction( item );
        TCol col = colFunction( item );
        matrix.TrySetData( row, col, aggregate( item, matrix.GetData( row, col ) ) );
      }
      return matrix;
    }
  }
}
