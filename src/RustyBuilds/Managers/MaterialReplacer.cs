/*
 * Keeps two static registries, filled before the scene wakes, for one postfix. Objects marked for
 * a shader swap get each material's shader set to the game shader found by name. Objects marked
 * for a material swap get each material replaced by a vanilla one of the same name.
 */
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace RustyBuilds.Managers;

// When the game's scene wakes, the registered objects get the game's shaders, or its materials of
// the same names.
[HarmonyPatch(typeof(ZNetScene), "Awake")]
public static class MaterialReplacer
{
	public enum ShaderType
	{
		PieceShader,
	}

	private static readonly Dictionary<ShaderType, string> shaderNames = new() { [ShaderType.PieceShader] = "Custom/Piece" };
	private static readonly Dictionary<GameObject, ShaderType> shaderSwaps = [];
	private static readonly List<GameObject> materialSwaps = [];

	public static void RegisterGameObjectForShaderSwap(GameObject gameObject, ShaderType shaderType) => shaderSwaps[gameObject] = shaderType;

	public static void RegisterGameObjectForMatSwap(GameObject gameObject, bool isMock = false) => materialSwaps.Add(gameObject);

	[HarmonyPostfix]
	private static void Swap(ZNetScene __instance)
	{
		foreach (KeyValuePair<GameObject, ShaderType> swap in shaderSwaps)
		{
			foreach (Material material in Materials(swap.Key))
			{
				material.shader = Shader.Find(shaderNames[swap.Value]);
			}
		}
		Dictionary<string, Material> gameMaterials = [];
		// Registered build pieces are left out so a piece's own materials cannot become the match;
		// where names repeat, TryAdd keeps the first prefab's material.
		foreach (Material material in __instance.Prefabs.Except(BuildPiece.Prefabs).SelectMany(Materials))
		{
			gameMaterials.TryAdd(material.name, material);
		}
		foreach (Renderer renderer in materialSwaps.SelectMany(gameObject => gameObject.GetComponentsInChildren<Renderer>()))
		{
			// A name with no match keeps the piece's own material.
			renderer.sharedMaterials = [..renderer.sharedMaterials.Select(material => gameMaterials.GetValueOrDefault(material.name, material))];
		}
	}

	private static IEnumerable<Material> Materials(GameObject gameObject) => gameObject.GetComponentsInChildren<Renderer>().SelectMany(renderer => renderer.sharedMaterials);
}
