// Stand-in for starting the game: the loader starts the plug-ins it is given, the scene wakes,
// and the hammer's build menu is printed.
using System;
using System.Linq;
using System.Reflection;
using BepInEx.Bootstrap;
using UnityEngine;

Chainloader.Start([..args.Select(Assembly.LoadFrom)]);
GameObject main = new("_GameMain");
main.AddComponent<ObjectDB>();
main.AddComponent<ZNetScene>();
foreach (GameObject prefab in ObjectDB.instance.GetItemPrefab("Hammer").GetComponent<ItemDrop>().PieceTable.Pieces)
{
	Piece piece = prefab.GetComponent<Piece>();
	Console.WriteLine(string.Join(" | ", piece.Name, piece.Category, piece.CraftingStation.gameObject.name,
		string.Join(", ", piece.Resources.Select(r => $"{r.Amount} {r.Item.gameObject.name}{(r.Recover ? " recovered" : "")}")),
		string.Join(", ", prefab.GetComponentsInChildren<Renderer>().SelectMany(r => r.sharedMaterials).Select(m => $"{m.name} ({m.shader?.name})")),
		string.Join(", ", piece.PlaceEffect.Prefabs.Select(effect => effect.name)),
		prefab.GetComponent<Interactable>() != null ? "Interactable" : "-"));
}
