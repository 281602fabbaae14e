namespace Jalbeno.Core.Customization
{
    /// <summary>
    /// Lets plugins add, hide or disable toolbar items by name and position.
    /// </summary>
    public interface IToolBarCustomizer
    {
        /// <summary>
        /// Gets the index of the item in the toolbar.
        /// </summary>
        /// <returns>The index of -1 if the item was not found.</returns>
        int GetItemIndex(string name);

        /// <summary>
        /// Adds a drop down button at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="buttonConfiguration">The button configuration.</param>
        void AddDropDownButton(int index, DropDownButtonConfiguration buttonConfiguration);

        /// <summary>
        /// Adds a button at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="buttonConfiguration">The button configuration.</param>
        void AddButton(int index, ButtonConfiguration buttonConfiguration);

        /// <summary>
        /// Sets the item visibility of an existing item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        void SetItemVisible(string name, bool visible);

        /// <summary>
        /// Sets the item enabled.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        void SetItemEnabled(string name, bool enabled);
    }
}
