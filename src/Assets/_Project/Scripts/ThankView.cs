/*
 * Shows a static thank-you panel over a mask, and one button closes it.
 */
using UnityEngine;

/// <summary>
/// thank list
/// </summary>
public class ThankView : BasicView
{
	public ThankView()
	{
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void Awake()
	{
        backgroundSrc = string.Empty;
        image_folder = "help";
	}
	
	public override void drawView()
	{
        drawImage(0 - frameAdjust.x, 0, loadImage("main_mask"),0,2);
        // The help_bg panel and the setting_thk title are both centred on screen, with the title
        // moved 30 units lower.
        drawImage((screenWidth - loadImage("help_bg").width)/2, (screenHeight - loadImage("help_bg").height) / 2, loadImage("help_bg"));
        drawImage((screenWidth - loadImage("setting_thk", "setting").width) / 2, ((screenHeight - loadImage("setting_thk", "setting").height) / 2)+30, loadImage("setting_thk", "setting"));
        if (Button(825, 50, loadImage("play_btn_close", "global"), TextAnchor.UpperLeft))
        {
            exitView();
        }
	}
}
