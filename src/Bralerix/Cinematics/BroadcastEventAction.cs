/*
 * Cinematic step that, delay seconds after being entered, broadcasts message once to every target
 * object and its children, not requiring any receiver.
 */
using UnityEngine;

namespace Bralerix.Cinematics
{
	public class BroadcastEventAction : CinematicAction
	{
		public GameObject[] targetObjects;

		public string message;

		public float delay;

		private bool messageSent;

		private float countdown;

		protected override void OnAwake()
		{
			messageSent = false;
			countdown = delay;
		}

		protected override void OnEnter()
		{
			messageSent = false;
			// Resetting here lets the message be sent again each time the action is re-entered.
			countdown = delay;
		}

		protected override void OnProcess(float percentComplete)
		{
			if (!messageSent)
			{
				countdown -= Time.deltaTime;
				if (countdown <= 0f)
				{
					for (int i = 0; i < targetObjects.Length; i++)
					{
						targetObjects[i].BroadcastMessage(message, false, SendMessageOptions.DontRequireReceiver);
					}
					messageSent = true;
				}
			}
		}

		protected override void OnExit()
		{
		}
	}
}
