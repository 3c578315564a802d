using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace TelraTia.PackDefinitionModule
{
	/// <summary>
	/// The packs of the game and their items, read once from Resources/Packs.json.
	/// </summary>
	public class PackDefinition : Singleton<PackDefinition>
	{
		private const string PACKS_RESOURCE = "Packs";

		public List<Pack> Packs { get; private set; }

		public PackDefinition()
		{
			Packs = JsonSerializer.Deserialize<List<Pack>>(Resources.Load<TextAsset>(PACKS_RESOURCE).text);
		}

		public Pack GetPack(string packName)
		{
			return Packs.Find(pack => pack.Name == packName);
		}

		/// <summary>
		/// The pack holding the item, or null.
		/// </summary>
		public Pack GetPackForItem(string itemId)
		{
			return Packs.Find(pack => pack.Items.Contains(itemId));
		}
	}
}
