/*
 * Holds the SDK's project settings as a ScriptableObject asset and exposes them through static
 * read-only properties. Each property goes through Settings, which loads the asset named
 * GPSDK_Settings from a Resources folder on first use and caches it. If no such asset exists, a
 * fresh in-memory instance supplies the field defaults.
 */
using UnityEngine;

namespace Lorrotix.Platform
{
	public class GPSDKSettings : ScriptableObject
	{
		private const string settingsPath = "Resources";
		private const string settingsAssetName = "GPSDK_Settings";
		private const string settingsAssetExtension = ".asset";
		private static GPSDKSettings instance;
		
		[SerializeField]
		private string gameKey = string.Empty;

		[SerializeField]
		private string googleGameID = string.Empty;
		
		[SerializeField]
		private string googleClientID = string.Empty;
		
		[SerializeField]
		private string googleURLTypes = string.Empty;
		
		[SerializeField]
		private string facebookID = string.Empty;
		
		[SerializeField]
		private string facebookDisplayName = string.Empty;
		
		[SerializeField]
		private string onestoreID = string.Empty;

		[SerializeField]
		private string serviceMode = string.Empty;

		[SerializeField]
		private bool landscapeMode = true;

		/// <summary>
		/// Defaults to true here, while GPSDK.isGooglePlayBuild starts as false until InitSDK
		/// copies this value in.
		/// </summary>
		[SerializeField]
		private bool isGooglePlayBuild = true;

		public static string GameKey
		{
			get{ return Settings.gameKey;}
		}

		public static string GoogleGameID
		{
			get { return Settings.googleGameID; }
		}
		
		public static string GoogleClientID
		{
			get { return Settings.googleClientID; }
		}

		public static string GoogleURLTypes
		{
			get { return Settings.googleURLTypes; }
		}

		public static string FacebookID
		{
			get { return Settings.facebookID; }
		}

		public static string FacebookDisplayName
		{
			get { return Settings.facebookDisplayName; }
		}

		public static string OnestoreID
		{
			get { return Settings.onestoreID; }
		}

		public static string ServiceMode
		{
			get { return Settings.serviceMode; }
		}

		public static bool LandscapeMode
		{
			get { return Settings.landscapeMode; }
		}

		public static bool IsGooglePlayBuild
		{
			get { return Settings.isGooglePlayBuild; }
		}
		
		private static GPSDKSettings Settings
		{
			get
			{
				if (instance == null)
				{
					instance = Resources.Load(settingsAssetName) as GPSDKSettings;
					// The created instance is not saved as an asset, so every property returns its
					// field default: empty strings, with landscapeMode and isGooglePlayBuild both
					// true.
					if (instance == null)
					{
						// If not found, autocreate the asset object.
						instance = CreateInstance<GPSDKSettings>();
					}
				}
				return instance;
			}
		}
	}
}
