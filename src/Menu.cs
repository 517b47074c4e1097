/*
 * Controls a menu panel through the Animator bool isOpen, and lets the panel take input only while
 * layer 0 is in the state named Open.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	private Animator _animator;
	private CanvasGroup _canvasGroup;
		
		
		public void Awake(){
	
		_animator = GetComponent <Animator>();
		_canvasGroup = GetComponent<CanvasGroup>();	
							
			
			}

	public bool isOpen 
		{
		get {return _animator.GetBool ("isOpen");}
		  set {_animator.SetBool("isOpen",value);}
		}
		
		
	public void Update(){
		
		var CurrentAnimationState = _animator.GetCurrentAnimatorStateInfo(0);
		var isShown = CurrentAnimationState.IsName("Open");
		
		// Raycast blocking and interactivity are both set from the same check every frame.
		_canvasGroup.blocksRaycasts = _canvasGroup.interactable = isShown;
		
	}
		
	
}
