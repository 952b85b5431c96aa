/*
 * xUnit tests start the stub loader and game once, in a static constructor, so every test shares
 * one scene and one hammer table already changed by the plug-in. GameTests check the build menu,
 * piece settings, the shader, material and effect swaps, and the glow toggle. ServerSyncTests
 * check how synced values take local assignments.
 */
using System;
using System.Linq;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using RustyBuilds;
using RustyBuilds.Managers;
using ServerSync;
using UnityEngine;
using Xunit;

namespace Tests;

public class GameTests
{
	private static readonly ZNetScene scene;
	private static readonly PieceTable hammer;

	// The game's state is static: it starts once.
	static GameTests()
	{
		Chainloader.Start(typeof(RustyBuildsPlugin).Assembly);
		GameObject main = new("_GameMain");
		// ObjectDB wakes before ZNetScene, since the scene's postfix reads the hammer from
		// ObjectDB.instance.
		main.AddComponent<ObjectDB>();
		scene = main.AddComponent<ZNetScene>();
		hammer = ObjectDB.instance.GetItemPrefab("Hammer").GetComponent<ItemDrop>().PieceTable;
	}

	private static GameObject Prefab(string name) => hammer.Pieces.Single(prefab => prefab.name == name);

	/// <summary>
	/// Takes the first renderer on the object or its children, the object's own before its
	/// children's.
	/// </summary>
	private static Material Material(GameObject gameObject, int index = 0) => gameObject.GetComponentsInChildren<Renderer>()[0].sharedMaterials[index];

	[Fact]
	public void StartFillsTheBuildMenu() => Assert.Equal(17, hammer.Pieces.Distinct().Count());

	[Theory]
	[InlineData("piece_AncientSword", "Ancient Sword")]
	[InlineData("shingled_roof_45_peak", "Shingled Roof Peak 45")]
	public void PiecesGetTheirSettings(string prefab, string name)
	{
		Piece piece = Prefab(prefab).GetComponent<Piece>();
		Assert.Equal((name, ""), (piece.Name, piece.Description));
		// Only recovered requirements are compared.
		Assert.Equal("5 Wood, 5 Stone", string.Join(", ", piece.Resources.Where(r => r.Recover).Select(r => $"{r.Amount} {r.Item.gameObject.name}")));
		Assert.Equal((Piece.PieceCategory.Building, "piece_stonecutter"), (piece.Category, piece.CraftingStation.gameObject.name));
	}

	/// <summary>
	/// The constructor throws before registering, so this test leaves the shared build menu
	/// unchanged.
	/// </summary>
	[Fact]
	public void APrefabTheBundleLacksStops() =>
		Assert.Contains("piece_Missing", Assert.Throws<ArgumentException>(() => new BuildPiece("rustypiecesbundle", "piece_Missing")).Message);

	[Fact]
	public void PiecesGetTheGamesShaderMaterialsAndEffects()
	{
		Shader shader = Shader.Find("Custom/Piece");
		GameObject well = Prefab("piece_RustyWell"), replace = well.transform.Find("replace").gameObject;
		Assert.Same(shader, Material(Prefab("piece_AncientSword")).shader);
		Assert.Same(shader, Material(well.transform.Find("model").gameObject).shader);
		Assert.Same(Material(scene.GetPrefab("stone_wall")), Material(replace));
		// The replace child's second material is left without a shader, though its first is the
		// stone wall's.
		Assert.Null(Material(replace, 1).shader);
		Assert.Same(Material(scene.GetPrefab("wood_roof")), Material(Prefab("shingled_roof_26")));
		Assert.Same(scene.GetPrefab("stone_wall").GetComponent<Piece>().PlaceEffect, well.GetComponent<Piece>().PlaceEffect);
	}

	[Fact]
	public void UsingTheSwordSwitchesItsGlow()
	{
		GameObject sword = Prefab("piece_AncientSword");
		Light light = sword.GetComponentsInChildren<Light>().Single();
		Interactable glow = sword.GetComponent<Interactable>();
		// A use turns the light off, a hold is refused and changes nothing, and the next use turns
		// it back on.
		Assert.Equal((true, false), (glow.Interact(new(), false, false), light.enabled));
		Assert.Equal((false, false), (glow.Interact(new(), true, false), light.enabled));
		Assert.Equal((true, true), (glow.Interact(new(), false, false), light.enabled));
	}
}

public class ServerSyncTests
{
	[Fact]
	public void SyncedConfigEntryWritesTheEntryUntilALocalBaseValueIsHeld()
	{
		SyncedConfigEntry<int> entry = new(new ConfigEntry<int>());
		entry.AssignLocalValue(2);
		entry.LocalBaseValue = 2;
		Assert.Equal(2, entry.SourceConfig.Value);
		// With a base value held, the assigned 3 goes to LocalBaseValue and Value stays 2.
		entry.AssignLocalValue(3);
		Assert.Equal((2, 3), (entry.Value, entry.LocalBaseValue));
	}

	[Fact]
	public void CustomSyncedValueWritesTheValueOnlyOnTheSourceOfTruth()
	{
		ConfigSync configSync = new("test");
		CustomSyncedValue<string> value = new(configSync, "test", "a");
		value.AssignLocalValue("b");
		Assert.Equal("b", value.Value);
		// Off the source of truth, "c" reaches only LocalBaseValue.
		configSync.IsSourceOfTruth = false;
		value.AssignLocalValue("c");
		Assert.Equal(("b", "c"), (value.Value, value.LocalBaseValue));
	}
}
