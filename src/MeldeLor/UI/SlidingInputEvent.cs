/*
 * Concrete float event type, made serializable so Unity can store its listeners.
 */
using System;
using UnityEngine.Events;

namespace MeldeLor.UI
{
	[Serializable]
	public class SlidingInputEvent : UnityEvent<float> { }
}
