/*
 * Gaze-dwell button: ButtonEnter starts the hover and scales it up, Update then raises the
 * button's alpha each frame and feeds it into GazePointerFiller.fillingInfo, and ButtonExit
 * shrinks it, resets the opacity and empties the filler. When alpha reaches 0.95 the button shakes
 * and loads either its own level, if it is a play button and unlocked, or level 1. Start must run
 * first to cache the scale, colors and Button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VRGameEvent : MonoBehaviour {

	public bool isPlay;
	public int level;
	public float speedToFill = 0.2f;
	public float startingOpacity = 0.5f;
	
	private Button button;
	private bool isHover;
	private Color color;
	private Color hlcolor;
	private Vector3 originalSize;
	
	private void ScaleUp(){
		transform.DOKill();
		transform.DOScale(originalSize * 1.15f, 0.15f).SetEase(Ease.InOutQuad);
	}
	private void ScaleDown(){
		transform.DOKill();
		transform.DOScale(originalSize, 0.15f).SetEase(Ease.InOutQuad);
	}
	
	public void Start(){
		originalSize = transform.localScale;
		button = GetComponent<Button>();
		color = button.colors.normalColor;
		hlcolor = button.colors.highlightedColor;
		// With more than three children, the "Shop" child is hidden once the progress entry at
		// level-3 is set; for example, level 4 checks index 1.
		if(transform.childCount>3){
			if(ProgressController.levelProgress[level-3]){
				transform.FindChild("Shop").gameObject.SetActive(false);
			}
		}
		color.a = startingOpacity;
		ColorBlock colorblock = button.colors;
		colorblock.normalColor = color;
		colorblock.highlightedColor = color;
		button.colors = colorblock;
	}
	
	public void ButtonEnter(){
		isHover = true;
		ScaleUp();
		color.a = startingOpacity;
	}
	public void ButtonExit(){
		isHover = false;
		ScaleDown();
		color.a = startingOpacity;
		ColorBlock colorblock = button.colors;
		colorblock.normalColor = color;
		colorblock.highlightedColor = color;
		button.colors = colorblock;
		GazePointerFiller.instance.ForceEmpty();
	}
	
	private void Update(){
		if(!isHover) return;
		
		
		// Alpha grows by speedToFill per second; with the defaults 0.5 and 0.2 it reaches 0.95
		// after about 2.25 seconds of gaze.
		color.a += Time.deltaTime * speedToFill;
		color.a = Mathf.Clamp(color.a, 0.1f, 1f);
		hlcolor.a = color.a;
		ColorBlock colorblock = button.colors;
		GazePointerFiller.instance.fillingInfo = color.a + 0.05f;
		if(color.a >= 0.95f){
			isHover = false;
			transform.DOKill();
			transform.DOShakeScale(0.15f, 0.35f, 10, 90f);
			
			if(isPlay){
				// Level 2 always loads; higher levels need their progress flag, otherwise the
				// unlock text for level-2 is shown and the return skips the highlight write below.
				if(level != 2){
					if(!ProgressController.levelProgress[level-3]){
						TwitterMessagePosted.instance.ShowText(TextPreferences.instance.GetText("unlock", level-2));
						return;
					}
				}
				LevelsLoader.instance.LoadLevel(level);
				SendMessage("LevelButtonSelected", SendMessageOptions.DontRequireReceiver);
			} else {
				LevelsLoader.instance.LoadLevel(1);
			}
		}
		colorblock.highlightedColor = hlcolor;
		button.colors = colorblock;
	}

}
