using System.Collections.Generic;

namespace TelraTia.PackDefinitionModule
{
	/// <summary>
	/// A named group of items, free or sold in the store under the pack's name.
	/// </summary>
	public class Pack
	{
		public string Name { get; set; }
		public bool IsFree { get; set; }
		/// <summary>
		/// The pack of the items every player has from the start.
		/// </summary>
		public bool IsDefaultPack { get; set; }
		public List<string> Items { get; set; } = new List<string>();

		public override string ToString()
		{
			return Name;
		}
	}
}
