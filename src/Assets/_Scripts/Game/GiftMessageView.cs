/*
 * Shows a reward popup over a screen mask, with a glow image that spins behind the item icon, and
 * closes itself when OK is pressed. The rotation angle builds up across frames and wraps at 360
 * degrees. The scale factor between the real screen and the design size is computed once in Awake.
 */
using UnityEngine;

public class GiftMessageView : BasicView {
	public int[] adjustX = new int[5];
    public int[] adjustY = new int[5];
	
	private float rotationSpeed = 60.0f;
	private float rotateAngle;
	private Vector2 scaleVector;
	private float currTimeRot;

	
	void Start () {
	
	}
	
	void Awake(){
		image_folder = "gift";
		// The ratio of the real screen size to the design size is used as the draw scale and to
		// map the rotation pivot to screen pixels.
		scaleVector = new Vector2((float)Screen.width/screenWidth,(float)Screen.height/screenHeight);
		Debug.Log("Scale x:"+scaleVector.x +" y:"+scaleVector.y);
	}
	
	void Update () {
		base.Update();
	}
	
	public override void drawView() {
			drawImage(-screenWidth/2,-screenHeight/2, loadImage("main_mask","global"), 0f, 2f);
			GUI.BeginGroup(drawImage(screenWidth/2,314, loadImage("gift_bg2"), TextAnchor.MiddleCenter));
			Label(new Rect(318, 267, 0, 0), "磁力道具X1",new Color(0.57f,0f,0.14f),28, TextAnchor.MiddleCenter);

			Texture2D blackRotate = loadImage("blackRotate");
			// The angle grows by 60 degrees per second and wraps into the range 0 to 360, so one
			// full turn takes 6 seconds.
			rotateAngle = Mathf.Repeat (rotateAngle + Time.deltaTime * rotationSpeed, 360f);
			drawImage(new Vector2(189,40), loadImage("gift_effect1"), rotateAngle,scaleVector, new Vector2(blackRotate.width * 0.5f, blackRotate.height * 0.5f));
			drawImage(318, 164,loadImage("play_obtain_b_04","obtain"), TextAnchor.MiddleCenter);
			if(Button(318, 346, loadImage("msg_btn_ok","global"), TextAnchor.MiddleCenter)){
				
				exitView();
			}	
			GUI.EndGroup();
	}
	
	/// <summary>
	/// GUI.matrix is saved before rotating about the texture centre and restored after drawing, so
	/// later GUI calls are not rotated. The rect returned is the unrotated one.
	/// </summary>
	protected Rect drawRotatingImage(Vector2 pos, Texture2D tex, float angle){
		Matrix4x4 temp = GUI.matrix;
		currTimeRot = Mathf.Repeat(currTimeRot + Time.deltaTime * rotationSpeed, 360f);
		GUIUtility.RotateAroundPivot( angle + currTimeRot , new Vector2((pos.x + tex.width * 0.5f) * scaleVector.x, (pos.y + tex.height * 0.5f) * scaleVector.y      ));
		Rect r = new Rect(pos.x,pos.y, tex.width,tex.height);
		GUI.DrawTexture(new Rect(pos.x,pos.y, tex.width,tex.height), tex);
		GUI.matrix = temp;
		return r;
	}
	
}
