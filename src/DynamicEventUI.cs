/*
 * Base behaviour whose empty virtual hooks are overridden by each event panel.
 */
using UnityEngine;

public class DynamicEventUI : MonoBehaviour
{
	public DynamicEvent.Type eventType;

	public virtual void Init() { }
    public virtual void SetInfo( DynamicEvent.Type eType, DynamicEvent data ) { }
    public virtual void Refresh() { }
    public virtual void SetUI() { }
}
