using UnityEngine;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// A button that reacts only while GameEngine.CurrentLayer is one of its layers, to the pointer
	/// over its collider as the GUI camera sees it: pressing posts its got-focus events, releasing
	/// over it its click events, and releasing or leaving it its lost-focus events.
	/// </summary>
	public abstract class _Button : MonoBehaviour
	{
		public List<string> Layers = new List<string> { "Base" };
		public List<ButtonEvent> GotFocusEvents = new List<ButtonEvent>();
		public List<ButtonEvent> ClickEvents = new List<ButtonEvent>();
		public List<ButtonEvent> LostFocusEvents = new List<ButtonEvent>();
		public ButtonEffects PressedEffect = new ButtonEffects();
		public ButtonEffects DisabledEffect = new ButtonEffects(true);

		ButtonEffects normalLook;
		bool isPressed;
		bool isDisabled;

		protected virtual void Awake()
		{
			NotificationCentre.AddObserver(this, "DisableButtons");
			NotificationCentre.AddObserver(this, "EnableButtons");
		}

		void Start()
		{
			normalLook = new ButtonEffects(true);
			normalLook.IsEffect = true;
			normalLook.Color = renderer.material.color;
			normalLook.Texture = renderer.material.mainTexture;
			normalLook.ChildObjects = new List<ButtonChildEffect>();
			if(PressedEffect.ChildObjects != null)
			{
				foreach(ButtonChildEffect child in PressedEffect.ChildObjects)
				{
					ButtonChildEffect look = new ButtonChildEffect(child.Child.renderer.material.color);
					look.Texture = child.Child.renderer.material.mainTexture;
					look.Child = child.Child;
					normalLook.ChildObjects.Add(look);
				}
			}
		}

		void DisableButtons()
		{
			isDisabled = true;
			Release(false);
			ApplyEffect(DisabledEffect);
		}

		void EnableButtons()
		{
			isDisabled = false;
			ApplyEffect(normalLook);
		}

		void Update()
		{
			if(isDisabled || !Layers.Contains(GameEngine.CurrentLayer))
			{
				Release(false);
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
				ApplyEffect(PressedEffect);
				PostEvents(GotFocusEvents);
			}
			else if(Input.GetMouseButtonUp(0))
			{
				Release(isOver);
			}
			else if(isPressed && !isOver)
			{
				Release(false);
			}
		}

		void Release(bool isClick)
		{
			if(!isPressed)
				return;
			isPressed = false;
			ApplyEffect(normalLook);
			if(isClick)
				PostEvents(ClickEvents);
			PostEvents(LostFocusEvents);
		}

		void PostEvents(List<ButtonEvent> events)
		{
			foreach(ButtonEvent buttonEvent in events)
			{
				if(buttonEvent.IsSound)
					_SFXController.PlaySound(buttonEvent.SFXClipNo);
				if(buttonEvent.EventData == null)
					buttonEvent.EventData = new ButtonEventArgs();
				buttonEvent.EventData.Sender = this;
				buttonEvent.EventData.Container = gameObject;
				NotificationCentre.PostNotification(new Notification(this, buttonEvent.Function, buttonEvent.EventData));
			}
		}

		void ApplyEffect(ButtonEffects effect)
		{
			if(effect == null || !effect.IsEffect)
				return;
			Paint(gameObject, effect);
			if(effect.ChildObjects == null)
				return;
			foreach(ButtonChildEffect child in effect.ChildObjects)
				Paint(child.Child, child);
		}

		static void Paint(GameObject target, ButtonEffects effect)
		{
			target.renderer.material.color = effect.Color;
			if(effect.Texture != null)
				target.renderer.material.mainTexture = effect.Texture;
		}
	}
}
