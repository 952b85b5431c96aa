// Stand-in for the Unity engine, with only the members that are called.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public string name;
}

public class GameObject : Object
{
	private readonly List<Component> components = [];
	public readonly Transform transform;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
	}

	// Runs the new component's Awake at once, as the engine does.
	public Component AddComponent(Type type)
	{
		Component component = (Component)Activator.CreateInstance(type);
		component.gameObject = this;
		components.Add(component);
		type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
		return component;
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T[] GetComponentsInChildren<T>() =>
		[..components.OfType<T>(), ..transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())];
}

public class Component : Object
{
	public GameObject gameObject;

	public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class Transform : Component
{
	internal readonly List<Transform> children = [];

	/// <summary>
	/// Only direct children are matched by exact name here, unlike Unity, whose Transform.Find also
	/// takes a path such as "a/b" to reach deeper descendants.
	/// </summary>
	public Transform Find(string childName) => children.FirstOrDefault(child => child.gameObject.name == childName);
}

public class MonoBehaviour : Component;

public class Light : Component
{
	public bool enabled = true;
}

public class Renderer : Component
{
	public Material[] sharedMaterials = [];
}

public class Material : Object
{
	public Shader shader;

	public Material(string name) => this.name = name;
}

public class Shader : Object
{
	private static readonly List<Shader> loaded = [];

	/// <summary>
	/// Every constructed shader is recorded for Find, unlike Unity, where Shader has no public
	/// constructor and Find looks up shaders that the build includes.
	/// </summary>
	public Shader(string name)
	{
		this.name = name;
		loaded.Add(this);
	}

	public static Shader Find(string shaderName) => loaded.FirstOrDefault(shader => shader.name == shaderName);
}

// Reads a bundle of plain text, a game object a line, a child behind a tab: its name, then its
// components by type name; a renderer's materials follow ':', split by ','.
public class AssetBundle
{
	private readonly List<GameObject> assets = [];

	public static AssetBundle LoadFromStream(Stream stream)
	{
		AssetBundle bundle = new();
		using StreamReader reader = new(stream);
		for (string line; (line = reader.ReadLine()) != null;)
		{
			string[] parts = line.Trim().Split(' ');
			GameObject gameObject = new(parts[0]);
			foreach (string[] component in parts.Skip(1).Select(part => part.Split(':')))
			{
				if (gameObject.AddComponent(Type.GetType("UnityEngine." + component[0]) ?? Type.GetType(component[0], true)) is Renderer renderer)
				{
					renderer.sharedMaterials = [..component[1].Split(',').Select(material => new Material(material))];
				}
			}
			if (line.StartsWith('\t'))
			{
				bundle.assets[^1].transform.children.Add(gameObject.transform);
			}
			else
			{
				bundle.assets.Add(gameObject);
			}
		}
		return bundle;
	}

	public T LoadAsset<T>(string assetName) where T : Object => assets.OfType<T>().FirstOrDefault(asset => asset.name == assetName);
}
