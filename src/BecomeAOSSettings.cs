/*
 * Lazily provides one shared settings object, loaded from the named Resources asset on first
 * access, or created blank in memory when none loads.
 */
using UnityEngine;

public class BecomeAOSSettings : BecomeDataSettings {

	public const string SettingsAssetName = "BecomeAOSSettings";

	public const string SettingsAssetExtension = ".asset";

	private static BecomeAOSSettings instance;

	public static BecomeAOSSettings Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Resources.Load(SettingsAssetName) as BecomeAOSSettings;

				if (instance != null)
				{
					Debug.Log("BecomeAOSSettings Resources Loaded!!");
				}

				if (instance == null)
				{
					// Fallback keeps Instance from returning null; fields keep their declared
					// defaults.
					instance = CreateInstance<BecomeAOSSettings>();
				}
			}

			return instance;
		}
	}
}
