/*
 * Acts as the game's root view: it registers itself as the static instance and, on Start, opens
 * MenuView. It also opens PetView on top when the shared enterEggIndex is 2, then resets that
 * index to 0.
 */
using UnityEngine;

public class GameView : BasicView {
	
	#region public variables
	public static GameView _GameView = null;
	#endregion
	
	#region privarte variables
	
	#endregion
	
	#region public function
	public static GameView delegates(){
		return _GameView;
	}
	#endregion
	
	#region privarte function
	void Awake(){
		Debug.Log("GameView");
		_GameView = this;
	}
	
	void Update () {
		base.Update();
	}
	#endregion
	
	
	#region Messages
	
	protected override void OnDestroy() {
		_GameView = null;
	}
	
	// Use this for initialization
	void Start () {
		Open();
	}
	#endregion Messages

	#region for test
	public void OpenMsgView(){
		Debug.Log("--OpenMsgView--");
		openView("MsgView");
	}
	#endregion
	
	/// <summary>
	/// The index is reset in both branches, so a later call opens only MenuView unless something
	/// sets it to 2 again.
	/// </summary>
	public void Open(){
		
		if(Singleton<GameData>.Instance.enterEggIndex == 2){
			openView("MenuView");
			openView("PetView");
			Singleton<GameData>.Instance.enterEggIndex = 0;
		}
		else{
			openView("MenuView");
			Singleton<GameData>.Instance.enterEggIndex = 0;
		}
	}
	
}
