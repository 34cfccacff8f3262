/*
 * Rewrites Android build files from GPSDKSettings: meta-data entries in the project's
 * AndroidManifest.xml and string resources in the Firebase google-services.xml, the latter filled
 * from google-services.json. UpdateAndroidSettings is the entry point and runs the manifest step
 * before the resources step. Each step loads its XML, finds the parent node with FindChildNode,
 * builds new elements and passes them to SetOrReplaceXmlElement. That helper swaps out a sibling
 * with the same element type and name, or appends one if none exists, and the step then writes the
 * file back with two-space indents and CRLF line ends. Both target files must already exist, since
 * XmlDocument.Load opens them directly.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using LitJson;

namespace Lorrotix.Platform
{
	public class GPSDKAndroidSettings
		{
			/// <summary>
			/// Paths are relative to Application.dataPath, which is the project's Assets folder in
			/// the editor.
			/// </summary>
			public const string AndroidManifestFile = "Plugins/Android/AndroidManifest.xml";
			public const string GoogleServicesXmlFile = "Plugins/Android/Firebase/res/values/google-services.xml";
			public const string GoogleServicesJsonFile = "Plugins/Android/google-services.json";
			/// <summary>
			/// Meta-data names written under the application node; an existing entry with the same
			/// android:name is replaced.
			/// </summary>
			public const string GoogleGameIDMetaDataName = "com.google.android.gms.games.APP_ID"; 
			public const string GoogleAppGameIDMetaDataName = "com.google.android.gms.appstate.APP_ID";
			public const string FacebookIDMetaDataName = "com.facebook.sdk.ApplicationId"; 
			public const string OnestoreIDMetaDataName = "ONESTORE_ID";
			public const string UnityBuildMetaDataName = "BUILD_TYPE";
			
			/// <summary>
			/// Creates the manifest's directory if it is missing, but the manifest file itself must
			/// already be there for loading.
			/// </summary>
			public static void UpdateAndroidSettings()
			{
				string fullPath = Path.Combine(Application.dataPath, AndroidManifestFile);
				Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
				
				UpdateManifest(fullPath);
				
				string googleServicesFullPath = Path.Combine(Application.dataPath, GoogleServicesXmlFile);
				UpdateGoogleServices(googleServicesFullPath);
			}
			
			private static void UpdateManifest(string fullPath)
			{
				string googleID = GPSDKSettings.GoogleGameID;
				string facebookID = GPSDKSettings.FacebookID;
				string onestoreID = GPSDKSettings.OnestoreID;
				
				XmlDocument manifest = new XmlDocument();
				// With no resolver, external DTDs or entities referenced by the file are not
				// fetched.
				manifest.XmlResolver = null;
				manifest.Load(fullPath);
				if (manifest == null)
				{
					Debug.LogError("Couldn't load " + fullPath);
					return;
				}
				
				XmlNode manifestNode = FindChildNode(manifest, "manifest");
				XmlNode applicationNode = FindChildNode(manifestNode, "application");
				if (applicationNode == null)
				{
					Debug.LogError("Error parsing " + fullPath);
					return;
				}
				
				// Namespace URI bound to the android prefix on the application node; the name and
				// value attributes created below use it.
				string androidNamepsace = applicationNode.GetNamespaceOfPrefix("android");
				
				if(googleID.Length > 0)
				{
					// string.Format with no arguments returns the text unchanged unless it
					// contains braces. For googleID "12345", the value written is a backslash, a
					// space, then 12345.
					string targetLine = "\\ " + googleID;
					var elem = manifest.CreateElement("meta-data");
					elem.SetAttribute("name", androidNamepsace, GoogleGameIDMetaDataName);
					elem.SetAttribute("value", androidNamepsace, string.Format(targetLine,new object[]{}));
					SetOrReplaceXmlElement(applicationNode, elem);
					
				}
				
				// The same ID is written a second time, under the appstate APP_ID name.
				if(googleID.Length > 0)
				{
					
					string targetLine = "\\ " + googleID;
					var elem = manifest.CreateElement("meta-data");
					elem.SetAttribute("name", androidNamepsace, GoogleAppGameIDMetaDataName);
					elem.SetAttribute("value", androidNamepsace, string.Format(targetLine,new object[]{}));
					SetOrReplaceXmlElement(applicationNode, elem);
					
				}
				
				if(facebookID.Length > 0)
				{
					// The Facebook ID gets an "fb" prefix: "678" becomes a backslash, a space,
					// then fb678.
					string targetLine = "\\ fb" + facebookID;
					var elem = manifest.CreateElement("meta-data");
					elem.SetAttribute("name", androidNamepsace, FacebookIDMetaDataName);
					elem.SetAttribute("value", androidNamepsace, string.Format(targetLine,new object[]{}));
					SetOrReplaceXmlElement(applicationNode, elem);
					
				}
				
				{
					// The ONESTORE_ID entry is written on every run. For a Google Play build its
					// value is empty; otherwise it holds onestoreID, or has no value attribute at
					// all when that setting is empty. The choice reads GPSDK.isGooglePlayBuild
					// rather than GPSDKSettings, so it follows what InitSDK stored.
					var elem = manifest.CreateElement("meta-data");
					elem.SetAttribute("name", androidNamepsace, OnestoreIDMetaDataName);
					
					if(!GPSDK.isGooglePlayBuild)
					{
						if(onestoreID.Length > 0)
						{
							elem.SetAttribute("value", androidNamepsace, onestoreID);
						}
					}
					else
					{
						elem.SetAttribute("value", androidNamepsace, string.Empty);
					}
				
					SetOrReplaceXmlElement(applicationNode, elem);
				}
				
				{
					var elem = manifest.CreateElement("meta-data");
					elem.SetAttribute("name", androidNamepsace, UnityBuildMetaDataName);
					// BUILD_TYPE is always set to UNITY_BUILD.
					elem.SetAttribute("value", androidNamepsace, "UNITY_BUILD");
					SetOrReplaceXmlElement(applicationNode, elem);
				}
				
				XmlWriterSettings settings = new XmlWriterSettings() {Indent=true, IndentChars="  ", NewLineChars="\r\n", NewLineHandling=NewLineHandling.Replace};
				using (XmlWriter w = XmlWriter.Create(fullPath, settings))
				{
					manifest.Save(w);
				}
			}
			
			private static void UpdateGoogleServices(string fullPath)
			{
				// The JSON source is always Assets/Plugins/Android/google-services.json; only the
				// XML target path comes from the caller.
				string googleServicesJsonFile = Path.Combine(Application.dataPath, GoogleServicesJsonFile);
				StreamReader sr = new StreamReader(googleServicesJsonFile);
				string googleServicesJson = sr.ReadToEnd();
				
				// An empty JSON file stops the step before the XML is loaded, so the resources
				// file is left unchanged.
				if(googleServicesJson == null || googleServicesJson.Length <= 0)
				{
					GPSDK.PushLog("[UpdateGoogleServices] jsonString error : " + googleServicesJson);
					return;
				}
				
				XmlDocument manifest = new XmlDocument();
				manifest.XmlResolver = null;
				manifest.Load(fullPath);
				if (manifest == null)
				{
					GPSDK.PushLog("[UpdateGoogleServices] Couldn't load " + fullPath);
					return;
				}
				
				// The resources root is searched only among the document's direct children.
				XmlNode manifestNode = FindChildNode(manifest, "resources");
				if (manifestNode == null)
				{
					GPSDK.PushLog("[UpdateGoogleServices] Error parsing " + fullPath);
					return;
				}
				
				String googleID = GPSDKSettings.GoogleGameID;
				String projectID = string.Empty;
				String googleApiKey = string.Empty;
				String googleAppID = string.Empty;

				// Reads only the first entry of client and the first entry of its api_key list;
				// the project ID comes from project_info.
				JSONObject dataJson = new JSONObject(googleServicesJson);
				projectID = dataJson["project_info"]["project_id"].str;
				googleApiKey = dataJson["client"][0]["api_key"][0]["current_key"].str;
				googleAppID = dataJson["client"][0]["client_info"]["mobilesdk_app_id"].str;

				// gcm_defaultSenderId takes the Google game ID from settings, not a value from the
				// JSON.
				if(googleID.Length > 0)
				{
					GPSDK.PushLog("[UpdateGoogleServices] googleID : " + googleID);
					var elem = manifest.CreateElement("string");
					// The empty namespace gives plain name and translatable attributes, as Android
					// resource strings use.
					elem.SetAttribute("name", string.Empty, "gcm_defaultSenderId");
					elem.SetAttribute("translatable", string.Empty, "false");
					elem.InnerText = googleID;
					SetOrReplaceXmlElement(manifestNode, elem);
				}
				
				if(projectID.Length > 0)
				{
					GPSDK.PushLog("[UpdateGoogleServices] projectID : " + projectID);
					var elem = manifest.CreateElement("string");
					elem.SetAttribute("name", string.Empty, "project_id");
					elem.SetAttribute("translatable", string.Empty, "false");
					elem.InnerText = projectID;
					SetOrReplaceXmlElement(manifestNode, elem);
				}
				
				if(googleApiKey.Length > 0)
				{
					// Unlike the other values, the API key itself is not written to the log.
					GPSDK.PushLog("[UpdateGoogleServices] googleApiKey updated");
					var elem = manifest.CreateElement("string");
					elem.SetAttribute("name", string.Empty, "google_api_key");
					elem.SetAttribute("translatable", string.Empty, "false");
					elem.InnerText = googleApiKey;
					SetOrReplaceXmlElement(manifestNode, elem);
				}
				
				if(googleAppID.Length > 0)
				{
					GPSDK.PushLog("[UpdateGoogleServices] googleAppID : " + googleAppID);
					var elem = manifest.CreateElement("string");
					elem.SetAttribute("name", string.Empty, "google_app_id");
					elem.SetAttribute("translatable", string.Empty, "false");
					elem.InnerText = googleAppID;
					SetOrReplaceXmlElement(manifestNode, elem);
				}
				
				XmlWriterSettings settings = new XmlWriterSettings() {Indent=true, IndentChars="  ", NewLineChars="\r\n", NewLineHandling=NewLineHandling.Replace};
				using (XmlWriter w = XmlWriter.Create(fullPath, settings))
				{
					manifest.Save(w);
				}
			}
			
			/// <summary>
			/// Searches direct children only, comparing Name exactly and case-sensitively; returns
			/// the first match, or null if there is none.
			/// </summary>
			private static XmlNode FindChildNode(XmlNode parent, string name)
			{
				XmlNode curr = parent.FirstChild;
				while (curr != null) {
					if (curr.Name.Equals(name))
					{
						return curr;
					}
					curr = curr.NextSibling;
				}
				return null;              
			}
			
			/// <summary>
			/// A replacement keeps the old element's position among its siblings. Only the first
			/// matching sibling is replaced, so any later duplicates remain.
			/// </summary>
			private static void SetOrReplaceXmlElement(XmlNode parent, XmlElement newElement)
			{
				string name = newElement.GetAttribute("name");
				string elemType = newElement.Name;
				XmlElement elementToClobber;
				if (TryFindElementWithAndroidName(parent, name, out elementToClobber, elemType))
				{
					parent.ReplaceChild(newElement, elementToClobber);
				}
				else
				{
					parent.AppendChild(newElement);
				}
			}
			
			/// <summary>
			/// Matches direct children by element name and by the name attribute in the parent's
			/// android namespace. When no android prefix is in scope, as in a resources file,
			/// GetNamespaceOfPrefix returns an empty string and the plain name attribute is matched
			/// instead. SetOrReplaceXmlElement always passes the new element's name, overriding the
			/// "activity" default.
			/// </summary>
			private static bool TryFindElementWithAndroidName(XmlNode parent, string attrNameValue, out XmlElement element, string elementType="activity")
			{
				string androidNamepsace = parent.GetNamespaceOfPrefix("android");            
				XmlNode curr = parent.FirstChild;
				while (curr != null) {
					XmlElement currElem = curr as XmlElement;
					if (currElem != null && currElem.Name == elementType)
					{
						if (currElem.GetAttribute("name", androidNamepsace) == attrNameValue)
						{
							element = currElem;
							return true;
						}
					}
					curr = curr.NextSibling;
				}
				element = null;
				return false;
			}
		}
}
