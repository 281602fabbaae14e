/*
 * Describes a drop-down button with its name, image and tooltip, plus its list items, each with a
 * name, tooltip, image and an Action handler.
 */
using System;
using System.Drawing;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Customization
{
	public class DropDownButtonConfiguration
	{
		public string Name { get; set; }
		public Bitmap Image { get; set; }

		[LocalizationRequired]
		public string ToolTip { get; set; }

		public ButtonConfiguration[] DropDownItemsConfiguration { get; set; }
	}

	public class ButtonConfiguration
	{
		public string Name { get; set; }
		public string ToolTip { get; set; }
		public Bitmap Image { get; set; }
		public Action ClickHandler { get; set; }
	}
}
