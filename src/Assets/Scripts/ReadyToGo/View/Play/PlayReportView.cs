/*
 * Result screen drawn over a mask. It shows a centred board with a title, a stage name label,
 * three reward icons and a report column of fixed numbers. Of its three buttons, only OK acts, by
 * closing the view.
 */
using UnityEngine;

/// <summary>
/// PlayReportView
/// 遊戲結算介面
/// </summary>

public class PlayReportView : BasicView
{
	public int adjustX = 100;
	public int adjustY = 32;
	public int adjustSize = 28;
	
	public PlayReportView() {}
	
	void Awake()
	{
		image_folder = "Menu960x640";
	}
	
	public override void drawView()
	{
		Rect mask = drawImage(0,0,loadImage ("main_mask"));
		
		
		// Everything up to EndGroup is positioned relative to the board image centred on screen.
		GUI.BeginGroup(drawImage(screenWidth/2,screenHeight/2
			, loadImage("play_board_L"),TextAnchor.MiddleCenter));
		
		Rect board = drawImage(screenWidth/2-25,screenHeight/2-40
			, loadImage("play_report_bg"), TextAnchor.MiddleCenter);
			
		Rect title = drawImage(screenWidth/2,15
			, loadImage("play_report_title"), TextAnchor.UpperCenter);

		//chapter name
		drawImage(206,115,loadImage("play_lvName_1"),TextAnchor.MiddleCenter);
		Label(146,146,"秘密通道",31,Color.black);

		//reward item 獲得道具
		int reward_delta = 77; 
		drawImage(134,211,loadImage("play_report_reward_1"),TextAnchor.UpperCenter);
		drawImage(134+reward_delta,211,loadImage("play_report_reward_2"),TextAnchor.UpperCenter);
		drawImage(134+reward_delta*2-4,211,loadImage("play_report_reward_3"),TextAnchor.UpperCenter);
		
		
		//右邊報表
		drawImage(731,129,loadImage("play_report_up"), TextAnchor.UpperLeft);
		
		Label(592,132,"1",65,new Color(0.63f,0.19f,0.17f));
		
		Label(534,229,"3124034",44,new Color(0.63f,0.19f,0.17f));
		Label(711,319,"1337",37,Color.black);
		Label(724,402,"650",37,Color.black);

		//three buttons
		if( Button(108,486,loadImage("play_btn_share")) ) {
		}
		if( Button(364,486,loadImage("play_btn_sos")) ) {
		}
		if( Button(618,486,loadImage("play_btn_ok")) )	{
			exitView();
		}
		
		GUI.EndGroup();
	}
	
	void Update ()
	{
	}
}
