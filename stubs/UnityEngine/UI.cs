// UnityEngine stand-in (part of stubs/, replacing the Unity engine which can't be had):
// UnityEngine.UI: Graphic, Text, Image, Button, Toggle.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Graphic : UIBehaviour
{
	public Color color = Color.white;
	public RectTransform rectTransform => (RectTransform)transform;
}
public class Text : Graphic
{
	public string text = "";
}

public class Image : Graphic
{
	public Sprite sprite;
	float fill = 1;
	public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
}

public class Selectable : UIBehaviour
{
	public bool interactable = true;
	// Interactable, and no parent CanvasGroup turns interaction off.
	public virtual bool IsInteractable()
	{
		if (!interactable) return false;
		for (Transform t = transform; t != null; t = t.parent)
		{
			foreach (CanvasGroup g in t.GetComponents<CanvasGroup>()) if (g.enabled && !g.interactable) return false;
			CanvasGroup own = t.GetComponent<CanvasGroup>();
			if (own != null && own.ignoreParentGroups) break;
		}
		return true;
	}
}

public class Button : Selectable
{
	[Serializable] public class ButtonClickedEvent : UnityEvent { }
	public ButtonClickedEvent onClick = new();
}

public class Toggle : Selectable
{
	[Serializable] public class ToggleEvent : UnityEvent<bool> { }
	public ToggleEvent onValueChanged = new();
	[SerializeField] bool m_IsOn = true;
	/// <summary>
	/// Setting isOn here only stores the value and invokes onValueChanged on a change; Unity's
	/// Toggle also notifies its toggle group and updates its checkmark graphic.
	/// </summary>
	public bool isOn { get => m_IsOn; set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); } }
}
