/*
 * Preloads one hidden instance per effect type from Resources and later shows, moves or hides
 * those same instances instead of spawning new ones. Initialize must run first, since every other
 * method reads the dictionary it creates. Play calls load a type on first use when it was not
 * preloaded. Destroy sets the dictionary to null.
 */
using System.Collections.Generic;
using UnityEngine;



public class EffectManager : MonoBehaviour {

	Dictionary<EffectType, GameObject> dicEffect;



	public void Initialize() {

		dicEffect	= new Dictionary<EffectType, GameObject>();	

		// Walks every enum value from PitchPowderL up to, but not including, Max; types that
		// CreateEffect does not handle yield null and are skipped.
		for(EffectType type = EffectType.PitchPowderL; type < EffectType.Max; type++) {

			// Low 퀄리티는 히트류 이펙트는 Preload에서 제외한다

			if ( GameSetting.gQuality == GameSetting.GrapicQuality.Low ) {

				// On Low quality these hit effects are not preloaded, so they load on their first
				// play call instead.
				switch(type) {
					case EffectType.HitLow:
					case EffectType.HitCritical:
					case EffectType.HitCritical_UI:
						continue;
				}
			}

			LoadEffect(type);
		}

	}

	public void Destroy() {

		foreach(KeyValuePair<EffectType, GameObject> effects in dicEffect ) {
			
			if ( effects.Value != null ) {

				DestroyImmediate(effects.Value);
			}
		}

		dicEffect = null;
	}


	void Update() {}

	
	
	GameObject CreateEffect(EffectType type) {

		GameObject obj = null;

		switch(type) {
			case EffectType.PitchPowderL: obj = Resources.Load<GameObject>(ResourcePathConfig.g_Eff_PitchPowderL); break;
			case EffectType.PitchPowderR: obj = Resources.Load<GameObject>(ResourcePathConfig.g_Eff_PitchPowderR); break;

			case EffectType.HitLow: obj = Resources.Load<GameObject>(ResourcePathConfig.g_Eff_Hit_Low); break;
			case EffectType.HitNormal: obj = Resources.Load<GameObject>(ResourcePathConfig.g_Eff_Hit_Normal); break;
			case EffectType.HitCritical: obj = Resources.Load<GameObject>(ResourcePathConfig.g_Eff_Hit_Critical); break;
			case EffectType.HitCritical_UI: obj = Resources.Load<GameObject>(ResourcePathConfig.g_Eff_Hit_Critical_UI); break;
							
			case EffectType.CollisionTarget: obj = Resources.Load<GameObject>(ResourcePathConfig.g_Eff_CollisionTarget); break;
			case EffectType.HomeRun: obj = Resources.Load<GameObject>(ResourcePathConfig.g_Eff_HomeRun); break;
		}

		// A type without a case leaves obj null, so nothing is cached and each later play call
		// tries the load again.
		if ( null == obj ) return null;

		return GameObject.Instantiate(obj);
	}

	GameObject CreateEffect(string path) {

		GameObject obj = Resources.Load<GameObject>(path);

		if ( null == obj ) return null;

		return GameObject.Instantiate(obj);
	}


	bool LoadEffect(EffectType type) {

		GameObject obj = CreateEffect(type);

		if ( obj == null ) return false;

		obj.SetActive(false);

		// Add throws on a duplicate key; callers reach here only on the fresh dictionary in
		// Initialize or after ContainsKey returned false.
		dicEffect.Add(type, obj);

		return true;
	}

	/// <summary>
	/// The object is cached under the type, so the first path that loads for a type decides it, and
	/// later path arguments are ignored.
	/// </summary>
	bool LoadEffect(EffectType type, string path) {

		GameObject obj = CreateEffect(path);

		if ( obj == null ) return false;

		obj.SetActive(false);

		dicEffect.Add(type, obj);

		return true;
	}


	public void PlayEffect(EffectType type) {

		if ( !dicEffect.ContainsKey(type) ) {

			if ( !LoadEffect(type) ) {
				return ;
			}
		}

		if ( dicEffect[type] != null ) {

			dicEffect[type].SetActive(true);

			// Children are all re-enabled because PlayEffectByIndex may have left only one of them
			// active.
			for(int i=0 ; i<dicEffect[type].transform.childCount ; i++) {
				
				dicEffect[type].transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	public void PlayEffect(EffectType type, string path) {

		if ( !dicEffect.ContainsKey(type) ) {

			if ( !LoadEffect(type, path) ) {
				return ;
			}
		}

		PlayEffect(type);
	}

	public void PlayEffectByPos(EffectType type, Vector3 pos) {

		if ( !dicEffect.ContainsKey(type) ) {

			if ( !LoadEffect(type) ) {
				return ;
			}
		}

		if ( dicEffect[type] != null ) {

			// The position is set before PlayEffect activates the object, so the effect starts at
			// pos.
			dicEffect[type].transform.position = pos;

			PlayEffect(type);
		}
	}

	public void PlayEffectByPos(EffectType type, string path, Vector3 pos) {

		if ( !dicEffect.ContainsKey(type) ) {

			if ( !LoadEffect(type, path) ) {
				return ;
			}
		}

		PlayEffectByPos(type, pos);
	}

	public void PlayEffectByIndex(EffectType type, int index) {

		if ( !dicEffect.ContainsKey(type) ) {

			if ( !LoadEffect(type) ) {
				return ;
			}
		}

		// With three children, index 1 enables child 1 and disables 0 and 2; an index of 3 or more
		// changes nothing.
		if ( dicEffect[type] != null && index < dicEffect[type].transform.childCount ) {

			dicEffect[type].SetActive(true);

			#region Re Active

			for(int i=0 ; i<dicEffect[type].transform.childCount ; i++) {
			
				dicEffect[type].transform.GetChild(i).gameObject.SetActive(i == index) ;
			}
			#endregion
		}
	}

	public void PlayEffectByIndex(EffectType type, string path, int index) {

		if ( !dicEffect.ContainsKey(type) ) {

			if ( !LoadEffect(type, path) ) {
				return ;
			}
		}

		PlayEffectByIndex(type, index);
	}



	public void StopEffect(EffectType type) {

		if ( !dicEffect.ContainsKey(type) ) {

			return ;
		}

		// Only the root is hidden, and the children keep their states until the next play call
		// sets them.
		dicEffect[type].SetActive(false);
	}

	public void StopEffect() {

		foreach(KeyValuePair<EffectType, GameObject> effects in dicEffect ) {

			if ( effects.Value != null ) {
				
				effects.Value.SetActive(false);
			}
		}
	}


}
