/*
 * Serializable data classes that Unity can show and edit in the Inspector. ButtonEvent pairs a
 * function name and a sound choice with ButtonEventArgs. ButtonEffects holds a mesh, texture,
 * color and a list of ButtonChildEffect entries, each of which adds a target child object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
	[Serializable]
    public class ButtonEvent
	{
		public string Function = string.Empty;
		public bool IsSound = false;
		public int SFXClipNo = -1;
        public ButtonEventArgs EventData;
		public ButtonEvent ()
		{
		}
	}
	
	[Serializable]
    public class ButtonEventArgs
	{
		/// <summary>
		/// Defaults to a null sender, empty data and a null container.
		/// </summary>
		public ButtonEventArgs() : this(null, String.Empty, null)
		{
		}

        public ButtonEventArgs(Component sender, string data, GameObject container)
		{
			Sender = sender;
			Data = data;
			Container = container;
		}
		        
        public string Data;
        /// <summary>
        /// Sender and Container are hidden in the Inspector and can only be set from code, as the
        /// three-argument constructor does.
        /// </summary>
        [HideInInspector]
        public Component Sender;
        [HideInInspector]
        public GameObject Container;

        public GameObject ExtraGameObject;
	}
	
	[Serializable]
    public class ButtonEffects
	{
		public ButtonEffects() : this(false)
		{
		}
		
		/// <summary>
		/// A disabled look is half-grey at half alpha, an enabled one opaque white; IsEffect stays
		/// false either way.
		/// </summary>
		public ButtonEffects(bool disable)
		{
			IsEffect = false;
			isDisable = disable;
			if(!isDisable)
				Color = new Color(1F, 1F, 1F, 1F);
			else
				Color = new Color(0.5F, 0.5F, 0.5F, 0.5F);
		}
		
		/// <summary>
		/// Only this constructor turns IsEffect on, using the given color.
		/// </summary>
		public ButtonEffects(Color mainColor)
		{
			isDisable = false;
			IsEffect = true;
			Color = mainColor;
		}
		
		public bool IsEffect;
		public Mesh Mesh;
		public Texture Texture;
		public Color Color;
		
		public List<ButtonChildEffect> ChildObjects;
		
		/// <summary>
		/// Private and not marked for serialization, so Unity does not save this field with the
		/// object.
		/// </summary>
		bool isDisable;
	}
	
	[Serializable]
	public class ButtonChildEffect : ButtonEffects
	{
		public ButtonChildEffect() : base (false) 
		{
		}
		public ButtonChildEffect(bool disable) : base (disable)
		{
		}
		public ButtonChildEffect(Color mainColor) : base (mainColor)
		{
		}
		public GameObject Child;
	}
}
