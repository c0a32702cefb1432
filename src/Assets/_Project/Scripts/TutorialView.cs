/*
 * Shows the help pages help_1 to help_6, one at a time, with left and right arrows. The last page
 * shows an exit button. When a GameCamera exists, that button also calls ResumeCat before the view
 * closes. help_count is reset to 1 in Start and on exit, so the next visit begins at the first
 * page.
 */
using UnityEngine;

/// <summary>
/// 操作說明
/// </summary>
public class TutorialView : BasicView
{

    private int startTime;

    /// <summary>
    /// Current page, counting from 1. The page image is loaded as help_ plus this number.
    /// </summary>
    int help_count = 1;
    int help_max = 6;

    public TutorialView()
	{
	}
	
	// Use this for initialization
	void Start()
	{
        startTime = (int)Time.time;
        help_count = 1;
	}
	
	// Update is called once per frame
	void Update()
	{
        base.Update();
	}
	
	void Awake()
	{
        backgroundSrc = string.Empty;
        image_folder = "help";
	}
	
	public override void drawView()
	{
        drawImage(0 - frameAdjust.x, 0 - frameAdjust.y, loadImage("main_mask"),0,2);
        drawImage((screenWidth - loadImage("help_bg").width)/2, (screenHeight - loadImage("help_bg").height)/2, loadImage("help_bg"));

        drawImage((screenWidth - loadImage("help_" + help_count).width) / 2, (screenHeight - loadImage("help_" + help_count).height) / 2, loadImage("help_" + help_count));

        // Page 1 shows only the right arrow, drawn by the else branch.
        if (help_count > 1)
        {
            // A click changes help_count within the same pass, and the checks below already see
            // the new page. For example, clicking left on page 6 leaves 5, so the right arrow is
            // drawn in that same pass.
            if (Button((screenWidth - loadImage("help_bg").width) / 2 - loadImage("help_arr_l").width, 300, loadImage("help_arr_l")))
            {
                help_count--;
            }
            if (help_count != help_max)
            {
                if (Button((screenWidth - loadImage("help_bg").width) / 2 + loadImage("help_bg").width, 300, loadImage("help_arr_r")))
                {
                    help_count++;
                }
            }
            if (help_count == help_max)
            {
                // frame alternates 0 and 1 every quarter second, choosing select_btn_into_0 or
                // select_btn_into_1.
                var frame = (int)(((Time.time - startTime) * 4) % 2);
                // With no game camera, a plain OK button closes the view and nothing is resumed.
                if (GameCamera._GameCamera == null)
                {
                    if (Button((screenWidth - loadImage("help_bg").width) / 2 + loadImage("help_bg").width - loadImage("btn_ok", "global").width, 520, loadImage("btn_ok", "global"), TextAnchor.UpperCenter))
                    {
                        exitView();
                        help_count = 1;
                    }
                }
                else
                {
                    if (Button((screenWidth - loadImage("help_bg").width) / 2 + loadImage("help_bg").width - loadImage("select_btn_into_" + frame, "stage").width, 520, loadImage("select_btn_into_" + frame, "stage")))
                    {
                        GameCamera._GameCamera.ResumeCat();
                        exitView();
                        help_count = 1;
                    }
                }
            }
        }
        else if (Button((screenWidth - loadImage("help_bg").width) / 2 + loadImage("help_bg").width, 300, loadImage("help_arr_r")))
        {
            help_count++;
        }
	}
}
