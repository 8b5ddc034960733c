/*
 * Gaze-dwell selector for one of several mutually exclusive modes, with the choice held in the
 * static currentMode and currentId. Awake shows the button whose id matches currentId at full
 * highlight. Hovering any other button fills its alpha at 0.4 per second; when it completes, the
 * previous mode is dimmed, this one is highlighted, the statics are updated and CameraModeChanged
 * is sent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VRModeEvent : MonoBehaviour {
	private static VRModeEvent[] vrButtons;
	public static VRModeEvent currentMode;
	public static int currentId;
	public int id;
	[HideInInspector]
	public Button button;
	public float startingOpacity = 0.5f;
	
	private bool isHover;
	private Color color;
	private Color hlcolor;
	private Vector3 originalSize;
	
	public void Awake(){
		if(vrButtons == null){
			vrButtons = FindObjectsOfType<VRModeEvent>();
		}
		originalSize = transform.localScale;
		button = GetComponent<Button>();
		color = button.colors.normalColor;
		hlcolor = button.colors.highlightedColor;
		color.a = startingOpacity;
		ColorBlock colorblock = button.colors;
		colorblock.normalColor = color;
		colorblock.highlightedColor = color;
		button.colors = colorblock;
		// The statics are not reset here, so the id chosen earlier decides which button starts
		// highlighted; Update depends on some button having set currentMode.
		if(id == currentId){
			currentMode = this;
			color.a = 1f;
			colorblock = button.colors;
			colorblock.normalColor = hlcolor;
			colorblock.highlightedColor = hlcolor;
			button.colors = colorblock;
		}
	}
	
	private void ScaleUp(){
		transform.DOKill();
		transform.DOScale(originalSize * 1.15f, 0.15f).SetEase(Ease.InOutQuad);
	}
	private void ScaleDown(){
		transform.DOKill();
		transform.DOScale(originalSize, 0.15f).SetEase(Ease.InOutQuad);
	}
	
	public void ButtonEnter(){
		isHover = true;
		GazePointerFiller.instance.ForceEmpty();
		color.a = startingOpacity;
		ScaleUp();
	}
	public void ButtonExit(){
		isHover = false;
		GazePointerFiller.instance.ForceEmpty();
		color.a = startingOpacity;
		if(id != currentId){
			ColorBlock colorblock = button.colors;
			colorblock.normalColor = color;
			colorblock.highlightedColor = color;
			button.colors = colorblock;
		}
		ScaleDown();
		GazePointerFiller.instance.ForceEmpty();
	}
	
	private void Update(){
		// Hovering the already selected mode does nothing, so the filler only runs toward a
		// change.
		if(!isHover || currentMode.id == id) return;
		
		
		// From a startingOpacity of 0.5, alpha reaches 0.97 after about 1.18 seconds (0.47 / 0.4).
		color.a += Time.deltaTime * 0.4f;
		color.a = Mathf.Clamp(color.a, 0f, 1f);
		hlcolor.a = color.a;
		GazePointerFiller.instance.fillingInfo = color.a + 0.05f;
		
		ColorBlock colorblock = button.colors;
		if(color.a >= 0.97f){
			isHover = false;
			
			// The previous mode's button gets this button's colors at startingOpacity, which dims
			// it before currentMode is replaced below.
			color.a = startingOpacity;
			colorblock.normalColor = color;
			colorblock.highlightedColor = color;
			currentMode.button.colors = colorblock;
			
			color.a = 1f;
			hlcolor.a = color.a;
			// This button then takes the full-alpha highlight colors, which the shared assignment
			// after the if writes back.
			colorblock.normalColor = hlcolor;
			colorblock.highlightedColor = hlcolor;
			
			transform.DOKill();
			transform.DOShakeScale(0.15f, 0.35f, 10, 90f);
			currentMode = this;
			currentId = id;
			
			SendMessage("CameraModeChanged", SendMessageOptions.DontRequireReceiver);
		}
		colorblock.highlightedColor = hlcolor;
		button.colors = colorblock;
	}

}
