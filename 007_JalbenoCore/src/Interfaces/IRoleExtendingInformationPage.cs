using System.Drawing;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Seite für die Rollenansicht.
/// </summary>
public interface IRoleExtendingInformationPage
{
    /// <summary>
    /// Gibt die Rolle an.
    /// </summary>
    ts_DataRole Role { get; set; }

    /// <summary>
    /// Gibt die Saison an.
    /// </summary>
    ts_DataSeason Season { get; set; }

    /// <summary>
    /// Gets the caption.
    /// </summary>
    /// <value>The caption.</value>
    [LocalizationRequired(true)]
    string Caption { get; }

    /// <summary>
    /// Gets the image.
    /// </summary>
    /// <value>The image.</value>
    [CanBeNull]
    Image Image { get; }

    /// <summary>
    /// Gets the index of the order.
    /// </summary>
    /// <value>The index of the order.</value>
    int OrderIndex { get; }

    /// <summary>
    /// Saves the changes to the given Role.
    /// </summary>
    void Save();

    /// <summary>
    /// Loads the changed entry from the database into the user interface.
    /// </summary>
    void LoadData();
}
