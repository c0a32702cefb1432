/*
 * Pet encyclopedia screen. On wake it registers itself as the shared instance and sets its
 * background and image folder, and each frame it draws only a back button that leaves the view.
 */
using UnityEngine;

/// <summary>
/// PetBookView
/// 寵物百科介面
/// </summary>

public class PetBookView : BasicView {
	private int startTime;
	
	public int adjustX = 100;
	public int adjustY = 32;
	public int adjustSize = 28;
	
	public PetBookView() {}
	
	public static PetBookView _PetBookView = null;
	public static PetBookView delegates()
	{
		return _PetBookView;
	}
	
	void Start () {
		startTime = (int) Time.time;//角色動畫
	}
	
	void Update () {
	
	}
	
	void Awake()
	{
		_PetBookView = this;
		backgroundSrc = "roleroom_bg";
		image_folder = "room";
	}
		
	public override void drawView()
	{		
		if( Button(0-frameAdjust.x,80,loadImage("equip_btn_back","global"))  )	{
			exitView();
		}
	}
}
