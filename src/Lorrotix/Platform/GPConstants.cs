/*
 * Groups the numeric codes used by the platform layer as enums nested in a MonoBehaviour, so each
 * is referenced as GPConstants.EName.EValue.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace Lorrotix.Platform
{
	public class GPConstants : MonoBehaviour
	{
		public enum EResponseCode
		{	
			EResponseCodeOK = 0,
			EResponseCodeFail = -1
	
		}
	
	
		/// <summary>
		/// Values are not sequential: the none, auto, guest and store-login members use -1 and the
		/// 1000 range, while the two social members use 0 and 1.
		/// </summary>
		public enum EPlatformType
		{
			EPlatformTypeNone = -1,
			EPlatformTypeAuto = 10000,
			EPlatformTypeGuest = 1000,
			EPlatformTypeGooglePlay = 1001,
			EPlatformTypeGameCenter = 1002,
		
			EPlatformTypeFacebook = 0,
			EPlatformTypeGooglePlus = 1
			
		}
		
		public enum EScreenOrientation
		{
			EScreenOrientationAll = 0,
			EScreenOrientationPortrait = 1,
			EScreenOrientationLandScape = 3
		}
	
		
		public enum EServiceMode
		{
			EServiceModeAlpha = -1,
			EServiceModeBeta = 0,
			EServiceModeReal = 1
		}
		
		public enum EBillingState 
		{
			EBILLING_CANCELED = -2,
			EBILLING_FAILED = -1,
			EBILLING_SUCCESSED = 0,
			EBILLING_SUCCESSED_RESTORE = 1
		}
		

		public enum EResponseType
		{
			EResponseTypeOK = 0,
			EResponseTypeError = 1
		}
		
	}
}
