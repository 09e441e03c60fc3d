/*
 * Base for screens that slide between indexed positions of the required
 * AnimateTweenUsingPositionArray. Show goes to ShowPosition, default 0, and Hide to HidePosition,
 * default 1. Overloads with a callback run it after the tween time passes. None of these moves
 * deactivates the object.
 */
using UnityEngine;

namespace GenericMenus{
	[RequireComponent(typeof(AnimateTweenUsingPositionArray))]
	public class GM_UIView : MonoBehaviour {
		
		AnimateTweenUsingPositionArray mover;
		
		[SerializeField]
		int ShowPosition;
		
		[SerializeField]
		int HidePosition = 1;
		
		/// <summary>
		/// Subclasses that override Awake must call this, as the error and loading screens do, or
		/// mover stays null.
		/// </summary>
		protected virtual void Awake(){
			
			mover = GetComponent<AnimateTweenUsingPositionArray>();
		}
		
		public virtual void Show(){
			
			Show (0);
			
		}
		
		public virtual void Show(float delay){
			
			mover.MoveToPostion(ShowPosition, false, delay);
			
		}
		
		public virtual void Show(float delay, System.Action onShown)
		{			
			mover.MoveToPostion(ShowPosition, false, delay, onShown);
		}
		
		public virtual void Show(System.Action onShown)
		{
			Show(0f, onShown);
		}
		
		public virtual void MoveScreenToPosition(int pos){
			
			MoveScreenToPosition (pos,0);
			
		}
		
		public virtual void MoveScreenToPosition(int pos, float delay){
			
			mover.MoveToPostion(pos, false ,delay);
			
		}
		
		public virtual void MoveScreenToPosition(int pos, float delay, System.Action onShown)
		{			
			mover.MoveToPostion(pos, false, delay, onShown);
		}
		public virtual void MoveScreenToPosition(int pos, System.Action onShown)
		{
			MoveScreenToPosition(pos, 0f, onShown);
		}
		
		public virtual void Hide(){
			
			mover.MoveToPostion(HidePosition);
			
		}
		
		public virtual void Hide(System.Action onHidden)
		{
			mover.MoveToPostion(HidePosition, false, 0f, onHidden);
		}
	}
	
}
