/*
 * Holds pages, exposes the selected page, and raises events while the selection is changing and
 * after it has changed.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Core.Regions
{
    public interface IPageHost
    {
        void AddPage(IPage page);

        IPage SelectedPage { get; }

        IEnumerable<IPage> Pages { get; }

        event EventHandler SelectedPageChanged;

        event EventHandler SelectedPageChanging;
    }
}
