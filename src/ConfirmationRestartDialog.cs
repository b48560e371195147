/*
 * Restart counterpart of the exit dialog: a centred texture from Dialogs/Dialog_Restart with Yes
 * and No buttons that raise Restart_Button_Yes_OnClick and Restart_Button_No_OnClick. Visibility
 * is just the isShown flag set by Show and Hide, and nothing is drawn unless an owning
 * MonoBehaviour forwards its OnGUI call here.
 */
using UnityEngine;


public class ConfirmationRestartDialog
{
  public delegate void OnClickEvent();
	
	public event OnClickEvent Restart_Button_Yes_OnClick;
	public event OnClickEvent Restart_Button_No_OnClick;
	
	private GUISkin button_yes;
	private GUISkin button_no;
	private Texture2D dialog;
	public bool isShown;
	private Rect rect;
	
	
	public ConfirmationRestartDialog()
	{
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Restart", typeof(Texture2D));
		button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
		button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No", typeof(GUISkin));
		
		
		// The box is Utils.getX(dialog.width) wide and starts half that width left of the screen
		// centre, so it sits centred on both axes.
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
			if(GUI.Button(new Rect(Utils.getX(245), Utils.getY(270), Utils.getX(button_yes.button.active.background.width), Utils.getY(button_yes.button.active.background.height)), string.Empty))
				Restart_Button_Yes_OnClick();

			GUI.skin = button_no;
			if(GUI.Button(new Rect(Utils.getX(430), Utils.getY(270), Utils.getX(button_yes.button.active.background.width), Utils.getY(button_yes.button.active.background.height)), string.Empty))
				Restart_Button_No_OnClick();
		}
		
	}



}
