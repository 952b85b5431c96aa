// Stand-in for the BepInEx loader: the plug-in attribute and base class, config entries, and the
// chainloader that starts plug-ins. Like the real loader, it brings Harmony to its plug-ins.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
	public class BepInPlugin : Attribute
	{
		public BepInPlugin(string GUID, string Name, string Version)
		{
		}
	}

	public class BaseUnityPlugin : MonoBehaviour;
}

namespace BepInEx.Configuration
{
	public abstract class ConfigEntryBase;

	public class ConfigEntry<T> : ConfigEntryBase
	{
		public T Value { get; set; }
	}
}

namespace BepInEx.Bootstrap
{
	public static class Chainloader
	{
		// Adds each [BepInPlugin] class to a game object of its own, which wakes it.
		public static void Start(params Assembly[] assemblies)
		{
			foreach (Type type in assemblies.SelectMany(assembly => assembly.GetTypes()).Where(type => type.IsDefined(typeof(BepInPlugin))))
			{
				new GameObject(type.Name).AddComponent(type);
			}
		}
	}
}
