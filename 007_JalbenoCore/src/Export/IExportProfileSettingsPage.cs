/*
 * One page of export profile settings: a localized caption, a UI control object, and hooks that
 * can veto closing or saving through CancelEventArgs.
 */
using System.ComponentModel;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Export
{
    public interface IExportProfileSettingsPage
    {
        [LocalizationRequired(true)]
        string Caption { get; }

        object PageControl { get; }

        void OnBeforeClosing(CancelEventArgs args);

        void OnBeforeSaving(CancelEventArgs args);

        void RequestRefresh();
    }
}
