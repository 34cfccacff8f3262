/*
 * UISoundManager creates a persistent "UISound" root under goParent on the first Initialize,
 * passes it to the base TSoundManager, then registers a clip for each defined UIEffectSound from
 * GameStart up to Max. Destroy tears down the base first and then destroys the root.
 */
using UnityEngine;
using System;





// -------------------------------------------------------------
/// UISoundManager
/// -------------------------------------------------------------
public class UISoundManager : TSoundManager<UIEffectSound> {

	private GameObject goUISoundRoot = null;

    //-------------------------------------
    /// Initialize
    public bool Initialize(GameObject goParent = null)
    {
        if( null == goUISoundRoot)
        {
            goUISoundRoot = new GameObject("UISound");
			UnityEngine.Object.DontDestroyOnLoad( goUISoundRoot );
			
            GameObjectUtil.AttachObject(goParent, goUISoundRoot);
        }

        if( base.Initialize( goUISoundRoot ) )
        {
            for( UIEffectSound sound = UIEffectSound.GameStart ; sound < UIEffectSound.Max ; ++sound )
            {
                // Values inside the range may be gaps in the enum; IsDefined skips them, so only
                // declared sounds are looked up.
                if( Enum.IsDefined( sound.GetType() , sound ) )
                {
                    AddSound( sound );
                }
            }
        }

		return true;
	}
	
	//-------------------------------------
	/// Destroy
	public void Destroy()
	{
		base.Destroy();

        if ( null != goUISoundRoot )
        {
            goUISoundRoot.transform.parent = null;
            UnityEngine.Object.Destroy( goUISoundRoot );
            goUISoundRoot = null;
        }
    }

    //-------------------------------------
    /// 사운드 리스트에 등록한다
    void AddSound(UIEffectSound type)
    {
        SoundData sound = AppSound.GetSound(SoundGroupType.Effect, (int)type);
        if (sound == null)
        {
            return;
        }

        AudioClip clip = Resources.Load<AudioClip>(string.Format("Sound/{0}", sound.filepath));
        // adjustVolume is divided by 100, so a stored 80 becomes 0.8; a missing sound entry or
        // clip is skipped without logging.
        if (null != clip)
            Add(type, clip, sound.adjustVolume / 100.0f, sound.loop);

    }



}
