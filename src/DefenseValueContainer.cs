/*
 * Stores boolean defense flags keyed by DefenseValueType: two types live in dedicated fields,
 * every other type lives in a dictionary. GetValue returns false for any dictionary type that was
 * never set or was cleared by Reset, while Reset leaves the two field-backed flags unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefenseValueContainer : MonoBehaviour {

	private Dictionary<DefenseValueType, bool> ValueDictionary =  new Dictionary<DefenseValueType, bool>();
	
	private bool OnBaseStepMotion = false;
	private bool FensePlayDirect = false;
	
	public void Reset()
	{
		ValueDictionary.Clear();
	}
	
	public void SetValue(DefenseValueType Type, bool Value)
	{
		switch(Type)
		{
			case DefenseValueType.OnBaseStepMotion:
			{
				OnBaseStepMotion = Value;
				break;
			}
			case DefenseValueType.FensePlayDirect:
			{
				FensePlayDirect = Value;
				break;
			}		
			default:
			{
				// Removing first lets Add replace an existing entry instead of throwing on a
				// duplicate key.
				if(ValueDictionary.ContainsKey(Type) == true)
					ValueDictionary.Remove(Type);
				
				ValueDictionary.Add(Type, Value);
				break;
			}
		}
	}

	public bool GetValue(DefenseValueType Type)
	{
		switch(Type)
		{
			case DefenseValueType.OnBaseStepMotion:
			{
				return OnBaseStepMotion;
			}

			case DefenseValueType.FensePlayDirect:
			{
				return FensePlayDirect;
			}	
		}
		
		if(ValueDictionary.ContainsKey(Type) == false)
			return false;
			
		bool bTmpValue = false;
		
		if(ValueDictionary.TryGetValue(Type, out bTmpValue) == false)
			return false;
				
		return bTmpValue;
	}
}
