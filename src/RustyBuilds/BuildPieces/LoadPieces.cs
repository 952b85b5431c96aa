/*
 * Registers the mod's custom build pieces. Each piece is loaded by prefab name from the
 * "rustypiecesbundle" asset bundle and given an English name, an empty description, a resource
 * cost, the Building category and the stone cutter as its crafting station. Every prefab is then
 * handed to MaterialReplacer for a shader or material swap, and to PieceEffectManager.
 * LoadAncientPieces registers each prefab as soon as the piece is configured. LoadShingledRoofs
 * first collects its roofs in a list and registers them together in one loop. Neither method keeps
 * any state, so each call builds new BuildPiece objects.
 */
using System.Collections.Generic;
using RustyBuilds.Managers;
using RustyBuilds.MonoBehaviors;
using UnityEngine;

namespace RustyBuilds.BuildPieces;

public static class LoadPieces
{
	/// <summary>
	/// Registers five decorative pieces, each right after it is configured. The display names do
	/// not follow the variable names: RustyBridge shows as "Small Bridge", RustyWell as "Old Well",
	/// and RustyChimney loads piece_StoneChimney. When editing one of these, search by its prefab
	/// string.
	/// </summary>
	public static void LoadAncientPieces()
	{
		BuildPiece AncientSword = new("rustypiecesbundle", "piece_AncientSword");
		AncientSword.Name.English("Ancient Sword");
		AncientSword.Description.English("");
		// Costs are given as item names and amounts, so this piece takes 5 Wood and 5 Stone. The
		// bridges and the chimney use Stone only: 15 for BrokenBridge and 25 each for the other
		// two.
		AncientSword.RequiredItems.Add("Wood", 5, true);
		AncientSword.RequiredItems.Add("Stone", 5, true);
		AncientSword.Category.Set(BuildPieceCategory.Building);
		AncientSword.Crafting.Set(CraftingTable.StoneCutter);
		// The whole prefab gets the piece shader here, unlike RustyWell below, which swaps only
		// chosen children.
		MaterialReplacer.RegisterGameObjectForShaderSwap(AncientSword.Prefab, MaterialReplacer.ShaderType.PieceShader);
		PieceEffectManager.RegisterPrefab(AncientSword.Prefab);
		// Only this piece gets the ToggleGlow behaviour. The component is added to the prefab
		// itself, so objects instantiated from it carry it too.
		AncientSword.Prefab.AddComponent<ToggleGlow>();
		
		BuildPiece BrokenBridge = new("rustypiecesbundle", "piece_BrokenBridge");
		BrokenBridge.Name.English("Broken Bridge");
		BrokenBridge.Description.English("");
		BrokenBridge.RequiredItems.Add("Stone", 15, true);
		BrokenBridge.Category.Set(BuildPieceCategory.Building);
		BrokenBridge.Crafting.Set(CraftingTable.StoneCutter);
		MaterialReplacer.RegisterGameObjectForShaderSwap(BrokenBridge.Prefab, MaterialReplacer.ShaderType.PieceShader);
		PieceEffectManager.RegisterPrefab(BrokenBridge.Prefab);

		BuildPiece RustyBridge = new("rustypiecesbundle", "piece_RustyBridge");
		RustyBridge.Name.English("Small Bridge");
		RustyBridge.Description.English("");
		RustyBridge.RequiredItems.Add("Stone", 25, true);
		RustyBridge.Category.Set(BuildPieceCategory.Building);
		RustyBridge.Crafting.Set(CraftingTable.StoneCutter);
		MaterialReplacer.RegisterGameObjectForShaderSwap(RustyBridge.Prefab, MaterialReplacer.ShaderType.PieceShader);
		PieceEffectManager.RegisterPrefab(RustyBridge.Prefab);

		BuildPiece RustyChimney = new("rustypiecesbundle", "piece_StoneChimney");
		RustyChimney.Name.English("Stone Chimney");
		RustyChimney.Description.English("");
		RustyChimney.RequiredItems.Add("Stone", 25, true);
		RustyChimney.Category.Set(BuildPieceCategory.Building);
		RustyChimney.Crafting.Set(CraftingTable.StoneCutter);
		MaterialReplacer.RegisterGameObjectForShaderSwap(RustyChimney.Prefab, MaterialReplacer.ShaderType.PieceShader);
		PieceEffectManager.RegisterPrefab(RustyChimney.Prefab);

		BuildPiece RustyWell = new("rustypiecesbundle", "piece_RustyWell");
		RustyWell.Name.English("Old Well");
		RustyWell.Description.English("");
		RustyWell.RequiredItems.Add("Stone", 5, true);
		RustyWell.RequiredItems.Add("Wood", 5, true);
		RustyWell.Category.Set(BuildPieceCategory.Building);
		RustyWell.Crafting.Set(CraftingTable.StoneCutter);
		// The well is handled in two parts: its "model" child takes the piece shader, while its
		// "replace" child goes through the material swap instead. Transform.Find returns null when
		// no child has that name, and the .gameObject access then throws. Both children must
		// therefore exist in the prefab under exactly these names.
		MaterialReplacer.RegisterGameObjectForShaderSwap(RustyWell.Prefab.transform.Find("model").gameObject, MaterialReplacer.ShaderType.PieceShader);
		MaterialReplacer.RegisterGameObjectForMatSwap(RustyWell.Prefab.transform.Find("replace").gameObject);
		PieceEffectManager.RegisterPrefab(RustyWell.Prefab);

	}
	
	/// <summary>
	/// Registers twelve roof pieces in six shapes (plain, OCorner, ICorner, Peak, T, Top), each
	/// shape in two sets named 26 and 45, all costing 5 Wood and 5 Stone.
	/// </summary>
	public static void LoadShingledRoofs()
	{	
		// Each roof is added to Pieces as it is configured, so the loop at the end can register
		// them all the same way. A roof that is built but not added here gets no material swap and
		// no effect registration.
		List<BuildPiece> Pieces = [];

		BuildPiece SR26 = new("rustypiecesbundle", "shingled_roof_26");
		SR26.Name.English("Shingled Roof 26");
		SR26.Description.English("");
		SR26.RequiredItems.Add("Wood", 5, true);
		SR26.RequiredItems.Add("Stone", 5, true);
		SR26.Category.Set(BuildPieceCategory.Building);
		SR26.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR26);
		
		BuildPiece SR26OC = new("rustypiecesbundle", "shingled_roof_ocorner_26");
		SR26OC.Name.English("Shingled Roof OCorner 26");
		SR26OC.Description.English("");
		SR26OC.RequiredItems.Add("Wood", 5, true);
		SR26OC.RequiredItems.Add("Stone", 5, true);
		SR26OC.Category.Set(BuildPieceCategory.Building);
		SR26OC.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR26OC);


		BuildPiece SR26IC = new("rustypiecesbundle", "shingled_roof_icorner_26");
		SR26IC.Name.English("Shingled Roof ICorner 26");
		SR26IC.Description.English("");
		SR26IC.RequiredItems.Add("Wood", 5, true);
		SR26IC.RequiredItems.Add("Stone", 5, true);
		SR26IC.Category.Set(BuildPieceCategory.Building);
		SR26IC.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR26IC);
		
		BuildPiece SR26P = new("rustypiecesbundle", "shingled_roof_peak_26");
		SR26P.Name.English("Shingled Roof Peak 26");
		SR26P.Description.English("");
		SR26P.RequiredItems.Add("Wood", 5, true);
		SR26P.RequiredItems.Add("Stone", 5, true);
		SR26P.Category.Set(BuildPieceCategory.Building);
		SR26P.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR26P);
		
		
		BuildPiece SR26T = new("rustypiecesbundle", "shingled_roof_t_26");
		SR26T.Name.English("Shingled Roof T 26");
		SR26T.Description.English("");
		SR26T.RequiredItems.Add("Wood", 5, true);
		SR26T.RequiredItems.Add("Stone", 5, true);
		SR26T.Category.Set(BuildPieceCategory.Building);
		SR26T.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR26T);
		
		BuildPiece SR26TOP = new("rustypiecesbundle", "shingled_roof_top_26");
		SR26TOP.Name.English("Shingled Roof Top 26");
		SR26TOP.Description.English("");
		SR26TOP.RequiredItems.Add("Wood", 5, true);
		SR26TOP.RequiredItems.Add("Stone", 5, true);
		SR26TOP.Category.Set(BuildPieceCategory.Building);
		SR26TOP.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR26TOP);
		
		
		BuildPiece SR45 = new("rustypiecesbundle", "shingled_roof_45");
		SR45.Name.English("Shingled Roof 45");
		SR45.Description.English("");
		SR45.RequiredItems.Add("Wood", 5, true);
		SR45.RequiredItems.Add("Stone", 5, true);
		SR45.Category.Set(BuildPieceCategory.Building);
		SR45.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR45);
		
		BuildPiece SR45OC = new("rustypiecesbundle", "shingled_roof_ocorner_45");
		SR45OC.Name.English("Shingled Roof OCorner 45");
		SR45OC.Description.English("");
		SR45OC.RequiredItems.Add("Wood", 5, true);
		SR45OC.RequiredItems.Add("Stone", 5, true);
		SR45OC.Category.Set(BuildPieceCategory.Building);
		SR45OC.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR45OC);


		BuildPiece SR45IC = new("rustypiecesbundle", "shingled_roof_icorner_45");
		SR45IC.Name.English("Shingled Roof ICorner 45");
		SR45IC.Description.English("");
		SR45IC.RequiredItems.Add("Wood", 5, true);
		SR45IC.RequiredItems.Add("Stone", 5, true);
		SR45IC.Category.Set(BuildPieceCategory.Building);
		SR45IC.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR45IC);
		
		// The 45 peak prefab is named shingled_roof_45_peak, with the number before "peak", unlike
		// shingled_roof_peak_26. The string must match the asset name in the bundle.
		BuildPiece SR45P = new("rustypiecesbundle", "shingled_roof_45_peak");
		SR45P.Name.English("Shingled Roof Peak 45");
		SR45P.Description.English("");
		SR45P.RequiredItems.Add("Wood", 5, true);
		SR45P.RequiredItems.Add("Stone", 5, true);
		SR45P.Category.Set(BuildPieceCategory.Building);
		SR45P.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR45P);
		
		
		BuildPiece SR45T = new("rustypiecesbundle", "shingled_roof_t_45");
		SR45T.Name.English("Shingled Roof T 45");
		SR45T.Description.English("");
		SR45T.RequiredItems.Add("Wood", 5, true);
		SR45T.RequiredItems.Add("Stone", 5, true);
		SR45T.Category.Set(BuildPieceCategory.Building);
		SR45T.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR45T);
		
		BuildPiece SR45TOP = new("rustypiecesbundle", "shingled_roof_top_45");
		SR45TOP.Name.English("Shingled Roof Top 45");
		SR45TOP.Description.English("");
		SR45TOP.RequiredItems.Add("Wood", 5, true);
		SR45TOP.RequiredItems.Add("Stone", 5, true);
		SR45TOP.Category.Set(BuildPieceCategory.Building);
		SR45TOP.Crafting.Set(CraftingTable.StoneCutter);
		Pieces.Add(SR45TOP);

		// Roofs get the material swap on the whole prefab, called with false as its second
		// argument, rather than the shader swap the ancient pieces use. Each roof is then
		// registered with PieceEffectManager, just as those pieces are.
		foreach (BuildPiece Piece in Pieces)
		{
			MaterialReplacer.RegisterGameObjectForMatSwap(Piece.Prefab, false);
			PieceEffectManager.RegisterPrefab(Piece.Prefab);
		}
	}
}
