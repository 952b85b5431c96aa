/*
 * Registers the pieces through LoadPieces before applying the assembly's Harmony patches, whose
 * scene-wake postfixes read those registrations.
 */
using BepInEx;
using HarmonyLib;
using RustyBuilds.BuildPieces;

namespace RustyBuilds;

[BepInPlugin("RustyBuilds", "RustyBuilds", "1.0.0")]
public class RustyBuildsPlugin : BaseUnityPlugin
{
	private void Awake()
	{
		LoadPieces.LoadAncientPieces();
		LoadPieces.LoadShingledRoofs();
		new Harmony("RustyBuilds").PatchAll(typeof(RustyBuildsPlugin).Assembly);
	}
}
