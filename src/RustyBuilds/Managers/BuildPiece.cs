/*
 * Loads piece prefabs from asset bundles embedded in the assembly, reading each bundle once and
 * caching it by resource name. It keeps per-piece settings that callers fill through the nested
 * holders after construction. Every constructed piece joins one static list that the scene-wake
 * postfix reads, so pieces must exist before it runs. MaterialReplacer reads the same list through
 * Prefabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace RustyBuilds.Managers;

public enum BuildPieceCategory
{
	Building = Piece.PieceCategory.Building,
}

// The game's prefab of a table is "piece_" and its name in lower case.
public enum CraftingTable
{
	StoneCutter,
}

// When the game's scene wakes, each piece's settings go onto its prefab's Piece, and the prefab
// into the scene and the hammer.
[HarmonyPatch(typeof(ZNetScene), "Awake")]
public class BuildPiece
{
	private static readonly Dictionary<string, AssetBundle> bundles = [];
	private static readonly List<BuildPiece> registeredPieces = [];

	internal static IEnumerable<GameObject> Prefabs => registeredPieces.Select(piece => piece.Prefab);

	public readonly GameObject Prefab;
	public readonly LocalizeKey Name = new();
	public readonly LocalizeKey Description = new();
	public readonly RequiredItemList RequiredItems = new();
	public readonly Setting<BuildPieceCategory> Category = new();
	public readonly Setting<CraftingTable> Crafting = new();

	public BuildPiece(string assetBundleFileName, string prefabName)
	{
		if (!bundles.TryGetValue(assetBundleFileName, out AssetBundle bundle))
		{
			bundles[assetBundleFileName] = bundle = AssetBundle.LoadFromStream(typeof(BuildPiece).Assembly.GetManifestResourceStream(assetBundleFileName));
		}
		// A missing prefab throws here, before registration, so the piece never joins the list and
		// AddToScene never meets a null prefab.
		Prefab = bundle.LoadAsset<GameObject>(prefabName) ?? throw new ArgumentException($"The asset bundle {assetBundleFileName} has no prefab {prefabName}");
		registeredPieces.Add(this);
	}

	[HarmonyPostfix]
	private static void AddToScene(ZNetScene __instance)
	{
		// ObjectDB.instance must already be set when the scene wakes, since the hammer's piece
		// table comes from it.
		PieceTable hammer = ObjectDB.instance.GetItemPrefab("Hammer").GetComponent<ItemDrop>().PieceTable;
		foreach (BuildPiece buildPiece in registeredPieces)
		{
			Piece piece = buildPiece.Prefab.GetComponent<Piece>();
			piece.Name = buildPiece.Name.Text;
			piece.Description = buildPiece.Description.Text;
			piece.Category = (Piece.PieceCategory)buildPiece.Category.Value;
			// Example: CraftingTable.StoneCutter becomes "piece_stonecutter".
			piece.CraftingStation = __instance.GetPrefab("piece_" + buildPiece.Crafting.Value.ToString().ToLowerInvariant()).GetComponent<CraftingStation>();
			// Each (item, amount, recover) tuple becomes a game requirement, with the item name
			// resolved to its ItemDrop.
			piece.Resources = [..buildPiece.RequiredItems.Requirements.Select(requirement => new Piece.Requirement
			{
				Item = ObjectDB.instance.GetItemPrefab(requirement.item).GetComponent<ItemDrop>(),
				Amount = requirement.amount,
				Recover = requirement.recover,
			})];
			__instance.Prefabs.Add(buildPiece.Prefab);
			hammer.Pieces.Add(buildPiece.Prefab);
		}
	}

	public class LocalizeKey
	{
		public string Text;

		public void English(string text) => Text = text;
	}

	public class RequiredItemList
	{
		public readonly List<(string item, int amount, bool recover)> Requirements = [];

		public void Add(string item, int amount, bool recover) => Requirements.Add((item, amount, recover));
	}

	public class Setting<T>
	{
		public T Value;

		public void Set(T value) => Value = value;
	}
}
