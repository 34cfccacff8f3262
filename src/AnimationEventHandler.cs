/*
 * On Awake it adds an event calling OnEvent to the attached Animation's clip at eventTime as a
 * fraction of the clip length, skipping the add when a matching event already exists; OnEvent then
 * sends aniEvent's method name to its target.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationEventHandler : MonoBehaviour {

	new Animation animation;
	AnimationEvent eventHandle;

	[SerializeField]
	EventDelegate aniEvent = null;

	[SerializeField]
	float eventTime = 0.0f;

	void Awake() {
		animation = gameObject.GetComponent<Animation>();

		if (animation != null) {
			eventHandle = new AnimationEvent();
			eventHandle.functionName = "OnEvent";

			eventHandle.time = eventTime * animation.clip.length;
			foreach (AnimationEvent existing in animation.clip.events) {
				if (existing.functionName == eventHandle.functionName && Mathf.Approximately(existing.time, eventHandle.time)) {
					return;
				}
			}
			animation.clip.AddEvent(eventHandle);
		}
	}

	void OnEvent() {
		if( aniEvent != null ) {
			aniEvent.target.SendMessage( aniEvent.methodName );
		}
	}
}
