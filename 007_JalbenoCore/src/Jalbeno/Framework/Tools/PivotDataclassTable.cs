/*
 * Collects the row and column keys a pivot needs from a list of source items. It fills key lists
 * the caller passes in, or creates new ones when they are null. C5's HashedArrayList ignores a key
 * it already holds, so each key appears once, in order of first appearance.
 */
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Framework.Tools
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using C5;

  public static partial class PivotDataclassTable
  {
    private static void BuildKeyLists<TRow, TCol, TData>( IList<TData> source, Func<TData, TRow> funcY, Func<TData, TCol> funcX,
      [CanBeNull] ref HashedArrayList<TRow> rowList, [CanBeNull] ref HashedArrayList<TCol> colList )
    {
      bool createCol = false;
      bool createRow = false;

      if ( colList == null )
      {
        createCol = true;
        // Half the source count is only a starting capacity; the list grows as keys are added.
        colList = new HashedArrayList<TCol>( source.Count / 2 );
      }

      if ( rowList == null )
      {
        createRow = true;
        rowList = new HashedArrayList<TRow>( source.Count / 2 );
      }

      foreach ( var i in source )
      {
        colList.Add( funcX( i ) );
        rowList.Add( funcY( i ) );
      }

      // Only lists created here are sorted, and only when keys are strings, so keys "b","a" become
      // "a","b"; a caller's list keeps its own order.
      if ( typeof( TCol ) == typeof( string ) && createCol )
        colList.Sort();

      if ( typeof( TRow ) == typeof( string ) && createRow )
        rowList.Sort();
    }
  }
}
