/*
 * Draws the exit confirmation as a textured box centred on the screen with two image-only buttons,
 * and raises Exit_Button_Yes_OnClick or Exit_Button_No_OnClick when one is pressed. Show and Hide
 * only flip isShown, and the drawing happens in OnGUI. Because the class is not a component, a
 * MonoBehaviour must call this OnGUI from its own OnGUI each frame.
 */
using UnityEngine;


public class ConfirmationExitDialog
{
  public delegate void OnClickEvent();
	
	public event OnClickEvent Exit_Button_Yes_OnClick;
	public event OnClickEvent Exit_Button_No_OnClick;
	
	private GUISkin button_yes;
	private GUISkin button_no;
	private Texture2D dialog;
	public bool isShown;
	private Rect rect;
	
	
	public ConfirmationExitDialog()
	{
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Exit", typeof(Texture2D));
		button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
		button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin));
		

		// Screen size is read only once, here, so the centred position stays as computed for the
		// resolution at construction time.
		rect = new Rect(Screen.width/2 - Utils.getX(dialog.width)/2, Screen.height/2 - Utils.getY(dialog.height)/2, Utils.getX(dialog.width), Utils.getY(dialog.height));
	}

	
	public void Show()
	{
		isShown = true;
	}
	
	
	public void Hide()
	{
		isShown = false;
	}
	
	
	public void OnGUI()
	{
		GUI.depth = 1;
		
		if(isShown)
		{		
			GUI.DrawTexture(rect, dialog);

			GUI.skin = button_yes;
			if(GUI.Button(new Rect(Utils.getX(240), Utils.getY(270), Utils.getX(button_yes.button.active.background.width), Utils.getY(button_yes.button.active.background.height)), string.Empty))
				Exit_Button_Yes_OnClick();

			GUI.skin = button_no;
			if(GUI.Button(new Rect(Utils.getX(430), Utils.getY(270), Utils.getX(button_yes.button.active.background.width), Utils.getY(button_yes.button.active.background.height)), string.Empty))
			  Exit_Button_No_OnClick();
		}
		
	}



}
