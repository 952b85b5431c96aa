// Stand-in for the game: the classes that pieces join, and the vanilla items and prefabs they use,
// which each Awake brings.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface Interactable
{
	bool Interact(Humanoid user, bool hold, bool alt);
}

public class Humanoid;

public class Piece : MonoBehaviour
{
	public enum PieceCategory { Misc, Building }

	public string Name, Description;
	public PieceCategory Category;
	public CraftingStation CraftingStation;
	public Requirement[] Resources;
	public EffectList PlaceEffect = new();

	public class Requirement
	{
		public ItemDrop Item;
		public int Amount;
		public bool Recover;
	}
}

public class EffectList
{
	public GameObject[] Prefabs = [];
}

public class CraftingStation : MonoBehaviour;

public class PieceTable
{
	public readonly List<GameObject> Pieces = [];
}

public class ItemDrop : MonoBehaviour
{
	public PieceTable PieceTable;
}

public class ObjectDB : MonoBehaviour
{
	public static ObjectDB instance;
	public readonly List<GameObject> Items = [];

	public GameObject GetItemPrefab(string name) => Items.FirstOrDefault(item => item.name == name);

	private void Awake()
	{
		instance = this;
		foreach (string name in new[] { "Wood", "Stone", "Hammer" })
		{
			GameObject item = new(name);
			item.AddComponent<ItemDrop>().PieceTable = name == "Hammer" ? new() : null;
			Items.Add(item);
		}
	}
}

public class ZNetScene : MonoBehaviour
{
	public readonly List<GameObject> Prefabs = [];

	public GameObject GetPrefab(string name) => Prefabs.FirstOrDefault(prefab => prefab.name == name);

	private void Awake()
	{
		Shader pieceShader = new("Custom/Piece");
		GameObject stonecutter = new("piece_stonecutter");
		stonecutter.AddComponent<CraftingStation>();
		Prefabs.AddRange([stonecutter, VanillaPiece("stone_wall", "stone", pieceShader), VanillaPiece("wood_roof", "roof_shingles", pieceShader)]);
	}

	private static GameObject VanillaPiece(string name, string material, Shader shader)
	{
		GameObject prefab = new(name);
		prefab.AddComponent<Piece>().PlaceEffect.Prefabs = [new("vfx_place_" + name), new("sfx_place_" + name)];
		prefab.AddComponent<Renderer>().sharedMaterials = [new(material) { shader = shader }];
		return prefab;
	}
}
