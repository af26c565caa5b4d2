// Plain stand-in for UnityEngine.UI and UnityEngine.Events: UI components that hold their values, and a button whose click runs its listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		private string shown = string.Empty;
		// Like Unity's, set on the main thread only.
		public string text
		{
			get => shown;
			set => shown = System.Threading.Thread.CurrentThread == Engine.mainThread ? value : throw new System.InvalidOperationException("set_text can only be called from the main thread.");
		}
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
