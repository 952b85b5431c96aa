/*
 * Holds configuration values that may be synchronized. SyncedConfigEntry wraps a BepInEx
 * ConfigEntry, and CustomSyncedValue stores an arbitrary boxed value tied to a ConfigSync. Each
 * offers AssignLocalValue, which either writes the live value or parks the new value in
 * LocalBaseValue, depending on whether the local side currently holds the authoritative values.
 */
using System;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using HarmonyLib;
using JetBrains.Annotations;
using UnityEngine;

#nullable enable
namespace ServerSync
{
	[PublicAPI]
	internal abstract class OwnConfigEntryBase
	{
		public abstract ConfigEntryBase BaseConfig { get; }
		public object? LocalBaseValue;
		public bool SynchronizedConfig = true;
	}

	[PublicAPI]
	internal class SyncedConfigEntry<T> : OwnConfigEntryBase
	{
		public readonly ConfigEntry<T> SourceConfig;

		public override ConfigEntryBase BaseConfig => SourceConfig;

		public SyncedConfigEntry(ConfigEntry<T> sourceConfig)
		{
			SourceConfig = sourceConfig;
		}

		public T Value
		{
			get => SourceConfig.Value;
			set => SourceConfig.Value = value;
		}

		/// <summary>
		/// A null LocalBaseValue means no local value has been set aside, so the new value goes
		/// straight into the config entry. Otherwise only the saved local value is replaced, and
		/// the live entry is left unchanged.
		/// </summary>
		public void AssignLocalValue(T value)
		{
			if (LocalBaseValue == null)
			{
				Value = value;
			}
			else
			{
				LocalBaseValue = value;
			}
		}
	}

	[PublicAPI]
	internal sealed class CustomSyncedValue<T> : CustomSyncedValueBase
	{
		public T Value
		{
			get => (T)BoxedValue;
			set => BoxedValue = value!;
		}

		public CustomSyncedValue(ConfigSync configSync, string identifier, T value = default!, int priority = 0) : base(
			configSync, identifier, typeof(T), priority)
		{
			Value = value;
		}

		/// <summary>
		/// The choice here depends on the ConfigSync's IsSourceOfTruth flag, not on LocalBaseValue
		/// as in SyncedConfigEntry.
		/// </summary>
		public void AssignLocalValue(T value)
		{
			if (localIsOwner)
			{
				Value = value;
			}
			else
			{
				LocalBaseValue = value;
			}
		}
	}


	[PublicAPI]
	internal class ConfigSync
	{
		// True until the local side takes its values from a server.
		public bool IsSourceOfTruth = true;

		public ConfigSync(string name)
		{
		}
	}

	[PublicAPI]
	internal abstract class CustomSyncedValueBase
	{
		public object? LocalBaseValue;
		public readonly string Identifier;
		public object BoxedValue = null!;

		private readonly ConfigSync configSync;

		protected bool localIsOwner => configSync.IsSourceOfTruth;

		protected CustomSyncedValueBase(ConfigSync configSync, string identifier, Type type, int priority)
		{
			this.configSync = configSync;
			Identifier = identifier;
		}
	}

	internal class ConfigurationManagerAttributes
	{
		[UsedImplicitly] public bool? ReadOnly = false;
	}
}
