using UnityEngine;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// A button that reacts only while GameEngine.CurrentLayer is one of its layers, to the pointer
	/// over its collider as the GUI camera sees it: pressing it and releasing over it posts its
	/// click events; leaving it first drops the press.
	/// </summary>
	public abstract class _Button : MonoBehaviour
	{
		public List<string> Layers = new List<string> { "Base" };
		public List<ButtonEvent> ClickEvents = new List<ButtonEvent>();

		bool isPressed;
		bool isDisabled;

		protected virtual void Awake()
		{
			NotificationCentre.AddObserver(this, "DisableButtons");
			NotificationCentre.AddObserver(this, "EnableButtons");
		}

		void DisableButtons()
		{
			isDisabled = true;
			isPressed = false;
		}

		void EnableButtons()
		{
			isDisabled = false;
		}

		void Update()
		{
			if(isDisabled || !Layers.Contains(GameEngine.CurrentLayer))
			{
				isPressed = false;
				return;
			}
			GameObject guiCam = GameObject.FindWithTag(Tags.GUI_CAM);
			if(guiCam == null)
				return;
			RaycastHit hit;
			bool isOver = collider.Raycast(guiCam.camera.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity);
			if(Input.GetMouseButtonDown(0) && isOver)
			{
				isPressed = true;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				if(isPressed && isOver)
					PostClickEvents();
				isPressed = false;
			}
			else if(!isOver)
			{
				isPressed = false;
			}
		}

		void PostClickEvents()
		{
			foreach(ButtonEvent buttonEvent in ClickEvents)
			{
				if(buttonEvent.EventData == null)
					buttonEvent.EventData = new ButtonEventArgs();
				buttonEvent.EventData.Sender = this;
				buttonEvent.EventData.Container = gameObject;
				NotificationCentre.PostNotification(new Notification(this, buttonEvent.Function, buttonEvent.EventData));
			}
		}
	}
}
