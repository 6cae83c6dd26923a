/*
 * Abstract base whose Awake keeps this component's object alive across scene loads.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public abstract class _DontDestroyOnLoad : MonoBehaviour 
	{
		protected virtual void Awake ()
		{
			if(gameObject)
				DontDestroyOnLoad(this);
		}
	}
}
