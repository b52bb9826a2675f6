/*
 * Drives one of a set of sibling tab buttons, and through ExecuteInEditMode it also runs in the
 * editor. Start gathers every UIFurnitureButton under the shared parent and sets all of them to
 * the unselected sprite with their animators off. ButtonClick plays a click sound, runs the linked
 * reactions if any, then highlights only this button.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIFurnitureButton : MonoBehaviour {

	public ReactionCollection replacefurniture;
	private UIFurnitureButton[] uifurniturebutton;
	void Start()
	{
		// The list holds this button and its siblings, and ButtonClick relies on it being filled
		// here.
		uifurniturebutton = transform.parent.GetComponentsInChildren<UIFurnitureButton>();
		foreach(UIFurnitureButton _b in uifurniturebutton)
		{
			_b.GetComponent<UIButton>().normalSprite = "ButtonDown";
			Animator _anim = _b.GetComponent<Animator>();
			if(_anim != null)
			{
				_anim.enabled = false;
			}
		}
	}

	public void ButtonClick()
	{
		SoundsManager.Instance.ButtonClick();
		if(replacefurniture)
		{
			replacefurniture.React();
		}

		// Updating every button in the list keeps exactly one button highlighted after each click.
		foreach(UIFurnitureButton _b in uifurniturebutton)
		{
			if(_b == this)
			{
				_b.GetComponent<UIButton>().normalSprite = "ButtonDownSelect";
				Animator _anim = _b.GetComponent<Animator>();
				if(_anim != null)
				{
					_anim.enabled = true;
				}
			}else
			{
				_b.GetComponent<UIButton>().normalSprite = "ButtonDown";
				Animator _anim = _b.GetComponent<Animator>();
				if(_anim != null)
				{
					_anim.enabled = false;
				}
			}
		}
	}
}
