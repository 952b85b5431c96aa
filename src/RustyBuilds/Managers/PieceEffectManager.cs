using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

namespace RustyBuilds.Managers;

// When the game's scene wakes, the registered pieces get the place effects of a vanilla stone piece.
[HarmonyPatch(typeof(ZNetScene), "Awake")]
public static class PieceEffectManager
{
	private static readonly List<GameObject> prefabs = [];

	public static void RegisterPrefab(GameObject prefab) => prefabs.Add(prefab);

	[HarmonyPostfix]
	private static void CopyEffects(ZNetScene __instance)
	{
		EffectList placeEffect = __instance.GetPrefab("stone_wall").GetComponent<Piece>().PlaceEffect;
		foreach (GameObject prefab in prefabs)
		{
			prefab.GetComponent<Piece>().PlaceEffect = placeEffect;
		}
	}
}
