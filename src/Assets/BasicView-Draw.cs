/*
 * Draws the UI of every view with Unity's immediate-mode GUI in a 960×640 virtual space. Images
 * arrive as textures or names, are resolved through the shared texture cache in loadImage, placed
 * by getRect from an anchor point, and drawn plain, mirrored, rotated, tinted or as one
 * sprite-sheet cell. Buttons draw through the same path but first check the dialog, focus, lock,
 * animation and drag state kept in BasicView.cs. Labels share one mutable GUIStyle, and scroll
 * views record their geometry so the press, move and release handlers can drag and snap the
 * content.
 */
using UnityEngine;
using System;

public partial class BasicView : MonoBehaviour
{
	
	
 	/// <summary>
 	/// Folder passed by loadImage(object) to the name-and-folder overload and set through
 	/// setImageFolder; it starts as null.
 	/// </summary>
 	protected string image_folder = null;
	protected string language_forder = "iPhone_tw.lproj";
	/// <summary>
	/// Suffix appended to the name when loadImage falls back to the language folders.
	/// </summary>
	public readonly string image_extention = "@2x";
	
    /// <summary>
    /// While true, every Button overload still draws its image but returns false; toggled by
    /// setLockButton.
    /// </summary>
    public bool lockButton = false;
    /// <summary>
    /// Tint applied through GUI.color to disabled buttons; its alpha of 0.8 also makes them partly
    /// transparent.
    /// </summary>
    public Color buttonDisabledColor = new Color(0.8f,0.8f,0.8f,0.8f);
    /// <summary>
    /// Tint for a pressed button that has no separate highlight texture, and for the
    /// drawTintFrameImage overload that takes no color.
    /// </summary>
    public Color buttonHighLightColor = new Color(0.8f,0.8f,0.8f);
	
	/// <summary>
	/// One style shared by the Label, BorderLabel, BlackBorderLabel and ShadowLabel overloads; each
	/// sets color, alignment and size before drawing, so those settings do not carry over between
	/// such calls. initialize turns on word wrap and overflow clipping.
	/// </summary>
	private GUIStyle labelStyle = new GUIStyle();
	/// <summary>
	/// Font size used by the label overloads that take no size argument.
	/// </summary>
	private float currentFontSize = 30;
    
	#region draw
	
	/// <summary>
	/// Accepts either a ready Texture2D, returned as is, or a string name resolved against
	/// image_folder; null yields null. Any other type fails the string cast with
	/// InvalidCastException.
	/// </summary>
	protected Texture2D loadImage(object name)
	{
		if (name == null) {
			return null;
		}
		
		//texture
		if (name is Texture2D) {
			Texture2D tex = (Texture2D)name;
			return tex;
		}
		
		string image = (string)name;
		
		return loadImage(image, image_folder);
	}
	
	 
	/// <summary>
	/// Resolves a name through the static guiTextures cache, which is keyed by name alone, so once
	/// a name is cached the folder of later calls is ignored. On a miss it tries folder/name, then
	/// getImageForder(language) + name + image_extention, then getImageForder(0) + name +
	/// image_extention; with folder "menu" and name "btn" that is "menu/btn", then the language
	/// folder's "btn@2x", then the base folder's "btn@2x".
	/// </summary>
	protected Texture2D loadImage(string name, string folder)
	{		
		if (guiTextures.ContainsKey(name))
			return (Texture2D)guiTextures[name];
		
		if (folder != string.Empty)
			guiTextures[name] = Resources.Load(folder + "/" + name);
		
		// For the name "work" a miss returns the copy in the language-0 folder directly, without
		// the language fallbacks or the unload below.
		if (name.Equals("work")) {
			return (Texture2D)Resources.Load(getImageForder(0) + name + image_extention);
		}
		
		if (guiTextures[name] == null) {
			guiTextures[name] = Resources.Load(getImageForder(language) + name + image_extention);
		}
		
		if (guiTextures[name] == null) {
			guiTextures[name] = Resources.Load(getImageForder(0) + name + image_extention);
		}
		
		if (guiTextures[name] == null) {
			NSLog("Image " + name + ": NOT found.");	
		}

        // Each cache miss that reaches here unloads unused assets and forces a garbage collection,
        // which makes first loads costly; cache hits return early and skip it.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

		return (Texture2D)guiTextures[name];
	}
	
	/// <summary>
	/// Loads by full Resources path with no folder or language fallback, caching under the path; a
	/// missing asset is cached as null, so later calls return null without retrying.
	/// </summary>
	protected Texture2D loadImagePath(string path)
	{
		if (guiTextures.ContainsKey(path))
			return (Texture2D)guiTextures[path];

		guiTextures[path] = Resources.Load(path);
		
		if (guiTextures[path] == null) {
			NSLog("Image " + path + ": NOT found.");	
		}
		
		return (Texture2D)guiTextures[path];
	}
	
	
	/// <summary>
	/// Loads from the UI resources folder and caches under the bare name, so it shares keys with
	/// loadImage: a name cached by either is returned by both.
	/// </summary>
	protected Texture2D uiTex(string name)
	{
		if (guiTextures.ContainsKey(name))
			return (Texture2D)guiTextures[name];

		guiTextures[name] = Resources.Load("UI/"+name);
		
		return (Texture2D)guiTextures[name];
	}
	
	/// <summary>
	/// Treats (x, y) as the anchor point and moves the rect so that point of it lands there.
	/// Rect(100, 50, 40, 20) with MiddleCenter becomes (80, 40, 40, 20); with LowerRight it becomes
	/// (60, 30, 40, 20).
	/// </summary>
	protected virtual Rect getRect(Rect myrect, TextAnchor align)
	{
		var rect = myrect;
		// A negative width marks a mirrored draw; taking the absolute value makes the shift match
		// an unmirrored rect, and the signed width is restored below.
		rect.width = Mathf.Abs(rect.width);
		switch (align) 
		{
			case TextAnchor.UpperLeft:
				break;
			
			case TextAnchor.UpperCenter:
				rect.x -= rect.width / 2;
				break;
			
			case TextAnchor.UpperRight:
				rect.x -= rect.width;
				break;
			
			case TextAnchor.MiddleLeft:
				rect.y -= rect.height / 2;
				break;
			
			case TextAnchor.MiddleCenter:
				rect.x -= rect.width / 2;
				rect.y -= rect.height / 2;
				break;
			
			case TextAnchor.MiddleRight:
				rect.x -= rect.width;
				rect.y -= rect.height / 2;
				break;
			
			case TextAnchor.LowerLeft:
				rect.y -= rect.height;
				break;
			
			case TextAnchor.LowerCenter:
				rect.x -= rect.width / 2;
				rect.y -= rect.height;
				break;
			
			case TextAnchor.LowerRight:
				rect.x -= rect.width;
				rect.y -= rect.height;
				break;
			}
			
		rect.width = myrect.width;
		rect.height = myrect.height;
		
		return rect;
	}
	
	/// <summary>
	/// Sizes the rect from the texture; a null texture gives a fixed 100×100 rect at (x, y) with no
	/// anchoring, so callers still get a rect for layout or hit tests.
	/// </summary>
	protected virtual Rect getRect(int x, int y, Texture2D tex, TextAnchor align)
    {
		if (tex == null) {	
			return new Rect(x, y, 100, 100);
		}
		
        return getRect(new Rect(x, y, tex.width, tex.height), align);
    }
	
    protected virtual Rect drawImage(Vector2 pos, object src)
    {
        return drawImage(pos.x, pos.y, src, TextAnchor.UpperLeft);
    }

    protected virtual Rect drawImage(Vector2 pos, object src, TextAnchor anchor)
    {
        return drawImage(pos.x, pos.y, src, anchor);
    }

    protected virtual Rect drawImage(float x, float y, object src)
    {
        return drawImage(x, y, src, TextAnchor.UpperLeft);
    }

    /// <summary>
    /// The float position is truncated to int before anchoring, so fractional coordinates snap to
    /// whole units.
    /// </summary>
    protected virtual Rect drawImage(float x, float y, object src, TextAnchor anchor)
    {
        Texture2D tex = loadImage(src);
        return drawImage(getRect((int)x, (int)y, tex, anchor), tex);
    }
	
    /// <summary>
    /// Draws only when the texture exists but always returns the rect, so callers can lay out and
    /// hit-test even when an image is missing.
    /// </summary>
    protected virtual Rect drawImage(Rect rect, Texture2D tex)
    {
		if (tex)
        	GUI.DrawTexture(rect, tex);
		
        return rect;
    }
	
    /// <summary>
    /// A negative width makes GUI.DrawTexture flip the image horizontally; starting the rect at x
    /// plus the scaled width makes the flipped image cover the span an unflipped one would.
    /// </summary>
    protected virtual Rect drawMirrorImage(float x, float y, object src, float scale, TextAnchor anchor)
    {
        Texture2D tex = loadImage(src);
        Rect rect = getRect(new Rect(x + tex.width * scale, y, -(float)tex.width * scale, tex.height * scale), anchor);
        GUI.DrawTexture(rect, tex);

        // Turns the drawn rect back into a positive-width rect for the caller: with scale 1, width
        // 64 and UpperLeft at x 10, the drawn rect is x 74, width -64, and the returned one x 10,
        // width 64.
        rect.x -= tex.width * scale;
        rect.width = Mathf.Abs(rect.width);
        return rect;
    }
	
    protected virtual Rect drawMirrorImage(float x, float y, object src, TextAnchor anchor)
    {
        Texture2D tex = loadImage(src);
        Rect rect = getRect(new Rect(x + tex.width, y, -(float)tex.width, tex.height), anchor);
        GUI.DrawTexture(rect, tex);

        rect.x -= tex.width;
        rect.width = Mathf.Abs(rect.width);
        return rect;
    }
	
    /// <summary>
    /// Unlike the overloads above, the returned rect keeps the shifted x and the negative width.
    /// </summary>
    protected virtual Rect drawMirrorImage(float x, float y, object src)
    {
        Texture2D tex = loadImage(src);
        Rect rect = new Rect(x + tex.width, y, -(float)tex.width, tex.height);
        GUI.DrawTexture(rect, tex);
        return rect;
    }
	
    /// <summary>
    /// Rotates about the texture's centre with a scale of one.
    /// </summary>
    protected virtual Rect drawRotatedImage(float x, float y, object src, float angle)
    {
        Texture2D tex = loadImage(src);
        return drawImage(new Vector2(x, y), tex, angle, Vector2.one, new Vector2(tex.width / 2, tex.height / 2));
    }
	
    /// <summary>
    /// Sets GUI.color for one draw and restores the previous color afterwards, so an outer tint
    /// such as the fade alpha survives.
    /// </summary>
    protected virtual Rect drawTintImage(float x, float y, object src, TextAnchor anchor, Color color)
    {
        Color original = GUI.color;
        GUI.color = color;
        Rect result = drawImage(x, y, src, anchor);
        GUI.color = original;
        return result;
    }

    protected virtual Rect drawTintImage(float x, float y, object src, Color color)
    {
        return drawTintImage(x, y, src, TextAnchor.UpperLeft, color);
    }

    protected virtual Rect drawImage(float x, float y, object src, float angle, float scale)
    {
        return drawFrameImage(new Vector2(x, y), src, 0, new Vector2(1,1), angle, new Vector2(scale, scale), TextAnchor.UpperLeft);
    }
	
    protected virtual Rect drawImage(float x, float y, object src, float angle, float scale, TextAnchor anchor)
    {
        return drawFrameImage(new Vector2(x, y), src, 0, new Vector2(1,1), angle, new Vector2(scale, scale), anchor);
    }
	
    /// <summary>
    /// RotateAroundPivot works in screen pixels while pos is in virtual units, so the pivot, pos
    /// plus the scaled centre, goes through reversedScreenPos. GUI.matrix is saved and restored so
    /// the rotation applies to this texture only.
    /// </summary>
    protected virtual Rect drawImage(Vector2 pos, Texture2D tex, float angle, Vector2 scale, Vector2 center)
    {
        Matrix4x4 backup = GUI.matrix;

        GUIUtility.RotateAroundPivot(angle, reversedScreenPos(new Vector2(pos.x + center.x * scale.x, pos.y + center.y * scale.y)));
        var rect = new Rect(pos.x, pos.y, tex.width * scale.x, tex.height * scale.y);
        GUI.DrawTexture(rect, tex);
		
        GUI.matrix = backup;

        return rect;
    }

    protected virtual Rect drawFrameImage(float x, float y, object src, int frame, int x_num, int y_num = 1)
    {
        return drawFrameImage(new Vector2(x, y), src, frame, new Vector2(x_num, y_num), 0, Vector2.one, TextAnchor.UpperLeft);
    }
	
    protected virtual Rect drawFrameImage(float x, float y, object src, int frame, int x_num, int y_num, TextAnchor anchor)
    {
        return drawFrameImage(new Vector2(x, y), src, frame, new Vector2(x_num, y_num), 0, Vector2.one, anchor);
    }
	
    protected virtual Rect drawFrameImage(float x, float y, object src, int frame, int x_num, int y_num, float angle, float scale)
    {
        return drawFrameImage(new Vector2(x, y), src, frame, new Vector2(x_num, y_num), angle, new Vector2(scale, scale), TextAnchor.MiddleCenter);
    }
	
    protected virtual Rect drawTintFrameImage(float x, float y, object src, int frame, int x_num, int y_num, Color color)
    {
        Color original = GUI.color;
        GUI.color = color;
        Rect result = drawFrameImage(new Vector2(x, y), src, frame, new Vector2(x_num, y_num), 0, Vector2.one, TextAnchor.UpperLeft);
        GUI.color = original;
        return result;
    }

    /// <summary>
    /// Same as the drawTintFrameImage overload with a color, using buttonHighLightColor.
    /// </summary>
    protected virtual Rect drawTintFrameImage(float x, float y, object src, int frame, int x_num, int y_num)
    {
        Color original = GUI.color;
        GUI.color = buttonHighLightColor;
        Rect result = drawFrameImage(new Vector2(x, y), src, frame, new Vector2(x_num, y_num), 0, Vector2.one, TextAnchor.UpperLeft);
        GUI.color = original;
        return result;
    }
	
    /// <summary>
    /// Draws one cell of a sprite sheet of frameNum.x columns by frameNum.y rows, numbered row by
    /// row from the top. Texture coordinates start at the bottom, so the row is flipped: in a 4×2
    /// sheet frame 5 gives column 1 and y = 2 - 1 - 1 = 0, texture rect (0.25, 0, 0.25, 0.5).
    /// </summary>
    protected virtual Rect drawFrameImage(Vector2 pos, object src, int frame, Vector2 frameNum, float angle, Vector2 scale, TextAnchor align)
    {
        Texture2D tex = loadImage(src);
        Rect rect;
        Matrix4x4 backup;
        int x_num = (int)frameNum.x, y_num = (int)frameNum.y;
        int x = frame % x_num, y = y_num - 1 - frame / x_num;

        // The drawn size is one cell times the scale, placed by getRect from the anchor.
        rect = getRect(new Rect(pos.x, pos.y, tex.width * scale.x / frameNum.x, tex.height * scale.y / frameNum.y), align);

        // Rotation is about the cell's centre converted to screen pixels, and GUI.matrix is
        // restored right after the draw.
        if (angle != 0) {
            backup = GUI.matrix;
            GUIUtility.RotateAroundPivot(angle, reversedScreenPos(rect.center));
			GUI.DrawTextureWithTexCoords(rect, tex, new Rect(x / frameNum.x, y / (float)frameNum.y, 1 / frameNum.x, 1 / (float)frameNum.y));
			GUI.matrix = backup;
        } else { 
            GUI.DrawTextureWithTexCoords(rect, tex, new Rect(x / frameNum.x, y / (float)frameNum.y, 1 / frameNum.x, 1 / (float)frameNum.y));
		}
        return rect;
    }
	
	/// <summary>
	/// The highlight image is drawn instead of the normal one while a touch is held on the button.
	/// </summary>
	protected virtual bool Button(float x, float y, object src, object srchighlight)
	{
		return Button(x, y, src, srchighlight, TextAnchor.UpperLeft, true);
	}
	
    protected virtual bool Button(Vector2 pos, object src)
    {
        return Button(pos.x, pos.y, src, TextAnchor.UpperLeft, true);
    }
	
    protected virtual bool Button(Vector2 pos, object src, TextAnchor anchor)
    {
        return Button(pos.x, pos.y, src, anchor, true);
    }

    protected virtual bool Button(Vector2 pos, object src, TextAnchor anchor, bool enabled)
    {
        return Button(pos.x, pos.y, src, anchor, enabled);
    }
	
	protected virtual bool Button(float x, float y, object src)
    {
        return Button(x, y, src, TextAnchor.UpperLeft, true);
    }

    protected virtual bool Button(float x, float y, object src, bool enabled)
    {
        return Button(x, y, src, TextAnchor.UpperLeft, enabled);
    }

    protected virtual bool Button(float x, float y, object src, TextAnchor anchor)
    {
        return Button(x, y, src, anchor, true);
    }

    /// <summary>
    /// Resolves the image, anchors it and defers to the rect-based Button, which decides whether a
    /// click counts.
    /// </summary>
    protected virtual bool Button(float x, float y, object src, TextAnchor anchor, bool enabled)
    {
        Texture2D tex = loadImage(src);
        Rect rect = getRect((int)x, (int)y, tex, anchor);
        
        return Button(rect, tex, enabled);
    }

	
	protected virtual bool Button(float x, float y, object src, object srchighlight, TextAnchor anchor, bool enabled)
    {
        Texture2D tex = loadImage(src);
		Texture2D tex_hl = loadImage(srchighlight);
        Rect rect = getRect((int)x, (int)y, tex, anchor);
        
        return Button(rect, tex, tex_hl, enabled);
    }
	
	/// <summary>
	/// Scales the button and rotates it about its centre; the GUI.matrix change covers both drawing
	/// and hit-testing inside Button and is undone before returning.
	/// </summary>
	protected virtual bool Button(float x, float y, object src, TextAnchor anchor, float scale, float angle, Color alpha, bool enabled = true)
    {
        Texture2D tex = loadImage(src);
		
        Rect rect = getRect(new Rect(x, y, tex.width * scale, tex.height * scale), anchor);
        Matrix4x4 backup = GUI.matrix;
        GUIUtility.RotateAroundPivot(angle, reversedScreenPos(rect.center));
        bool result = Button(rect, tex, null, alpha, enabled);
        GUI.matrix = backup;
        return result;
    }
	
    protected virtual bool Button(Rect rect)
    {
        return Button(rect, null, true);
    }
	
    protected virtual bool Button(Rect rect, Texture2D tex, bool enabled)
    {
        return Button(rect, tex, null, enabled);
    }
	
    protected virtual bool Button(Rect rect, Texture2D tex, Texture2D texhl, bool enabled)
    {	
        return Button(rect, tex, texhl, Color.white, enabled);
    }
	
    /// <summary>
    /// Checks run in order and the first match wins: while a dialog is shown, the view is
    /// unfocused, buttons are locked or a view animates, the image is drawn and false returned;
    /// then a disabled button is drawn greyed; then a drag past the move threshold draws plainly;
    /// only then does GUI.Button test for a click. The alpha color is a tint, white meaning none.
    /// </summary>
    protected virtual bool Button(Rect rect, Texture2D tex, Texture2D texhl, Color alpha, bool enabled)
    {
        if (isShowDialog || !isFocused || lockButton || isAnimating) {
			if (alpha != Color.white) {
	            GUI.color = alpha;
	            drawImage(rect, tex);
	            GUI.color = Color.white;	
			} else
			if (!enabled) {
	            GUI.color = buttonDisabledColor;
	            drawImage(rect, tex);
	            GUI.color = Color.white;
			} else {
	            drawImage(rect, tex);
			}
            return false;
        }
		
		if (!enabled) {
            GUI.color = buttonDisabledColor;
            drawImage(rect, tex);
            GUI.color = Color.white;
            return false;
        }

        if (isMove) {
			if (alpha != Color.white) {
	            GUI.color = alpha;
	            drawImage(rect, tex);
	            GUI.color = Color.white;
			} else { 
	            drawImage(rect, tex);
			}
            return false;
        }
		
        // GUI.Button with an empty label supplies the click test; the image drawn after it sets
        // the look.
        bool result = GUI.Button(rect, string.Empty);
        // originTouchPos is in screen pixels, so ScreenToGUIPoint maps it through the current
        // GUI.matrix before the containment test. A held touch over this button sets the static
        // isPressing and draws the highlight texture, or the normal one tinted with
        // buttonHighLightColor.
        if (isDown && rect.Contains(GUIUtility.ScreenToGUIPoint(originTouchPos))) {
			isPressing = true;
            if (texhl) {
				if (alpha != Color.white) {
		            GUI.color = alpha;
		            drawImage(rect, texhl);
		            GUI.color = Color.white;
				} else {
		            drawImage(rect, texhl);
				}
            } else {
				GUI.color = buttonHighLightColor;
                drawImage(rect, tex);
				GUI.color = Color.white;
            }
            return result;
        }

		if (alpha != Color.white) {
            GUI.color = alpha;
            drawImage(rect, tex);
            GUI.color = Color.white;	
		} else {
            drawImage(rect, tex);
		}
        return result;
    }
	
    /// <summary>
    /// Skips the lock, animation and drag checks of Button; only a dialog or lost focus turns it
    /// into a plain image.
    /// </summary>
    protected virtual bool RepeatButton(float x, float y, Texture2D tex, TextAnchor anchor)
    {
        if (isShowDialog || !isFocused) {
            GUI.DrawTexture(getRect((int)x, (int)y, tex, anchor), tex);
            return false;
        }

        return GUI.RepeatButton(getRect((int)x, (int)y, tex, anchor), tex);
    }
	
	/// <summary>
	/// Bypasses every state check, which lets the dialog's own buttons respond while isShowDialog
	/// blocks all other buttons.
	/// </summary>
	bool SuperButton(float x, float y, Texture2D tex)
	{
		return GUI.Button(getRect((int)x, (int)y, tex, TextAnchor.UpperLeft), tex);
	}
	
	
    /// <summary>
    /// While blocked, the text is shown as a label and returned unchanged, so it cannot be edited
    /// but keeps its value.
    /// </summary>
    protected virtual string TextField(Rect rect, string text, int max)
    {
        if (isShowDialog || !isFocused) {
            GUI.Label(rect, text);
            return text;
        }

        return GUI.TextField(rect, text, max);
    }
	
    /// <summary>
    /// While blocked nothing is drawn and the text is returned unchanged.
    /// </summary>
    protected virtual string PasswordField(Rect rect, string text, char star, int max)
    {
        if (isShowDialog || !isFocused) {
            return text;
        }
        return GUI.PasswordField(rect, text, star, max);
    }
	
    /// <summary>
    /// Maps screen pixels to virtual units; reversedScreenPos is its inverse. With windowScale 2
    /// and frameAdjust (20, 0), screen (100, 40) becomes (30, 20), and (30 + 20) × 2 gives 100
    /// back.
    /// </summary>
    protected virtual Vector2 adjustedScreenPos(Vector2 pos)
    {
        return pos/windowScale - frameAdjust;
    }
	
	protected virtual Vector2 reversedScreenPos(Vector2 pos)
	{
		return (pos + frameAdjust) * windowScale;
	}
	
	/// <summary>
	/// The texture is treated as a strip of ten equal glyphs; offset 48 is the character code of
	/// '0', so digit characters map to cells 0 to 9.
	/// </summary>
	protected virtual void drawNumber(Vector2 pos, string number, Texture2D tex, int space)
	{
		drawText(pos, new Vector2(tex.width / 10, tex.height), space, number, tex, 10, 48, TextAlignment.Center);
	}
	
	protected virtual void drawNumber(float x, float y, string number, object src)
	{
		drawNumber(new Vector2(x, y), number, loadImage(src), TextAlignment.Left);
	}
	
	protected virtual void drawNumber(Vector2 pos, string number, Texture2D tex, TextAlignment align)
	{
		drawText(pos, new Vector2(tex.width / 10, tex.height), 0, number, tex, 10, 48, align);
	}
	
	/// <summary>
	/// Projects a world point to screen pixels through this component's camera, then to virtual
	/// units, and draws with a fixed 32×58 glyph from a twelve-cell strip.
	/// </summary>
	protected virtual void drawNumber3D(Vector3 pos, string number, Texture2D tex)
	{
		Vector3 p = camera.WorldToScreenPoint(pos);
		Vector2 v = adjustedScreenPos(p);
		drawText(v, new Vector2(32.0f, 58.0f), 0, number, tex, 12, 48, TextAlignment.Center);
	}
	
	/// <summary>
	/// Draws glyph by glyph from a horizontal strip of num equal cells, cell index = character code
	/// minus off. A run of n glyphs is n × (w + space) - space wide: three glyphs of width 20 with
	/// space 2 are 64 wide, so Right starts at x - 64 and Center at x - 32.
	/// </summary>
	protected virtual void drawText(Vector2 pos, Vector2 fontSize, int space, string text, Texture2D tex, int num, int off, TextAlignment align)
	{
		if (align == TextAlignment.Right)
		{
			pos.x = pos.x - (fontSize.x + space) * text.Length + space;
		}
		else if (align == TextAlignment.Center)
		{
			pos.x -= ((fontSize.x + space) * text.Length - space) / 2;
		}
		
        for (int i = 0; i < text.Length; i++) {
            int code = (int)text [i];
            GUI.DrawTextureWithTexCoords(new Rect(pos.x + (fontSize.x + space) * i, pos.y, fontSize.x, fontSize.y), tex, new Rect((code - off) * 1f / num, 0, 1f / num, 1));
        }
	}
	
    /// <summary>
    /// With isDebug on, the rect is filled with debugColor first to show its bounds.
    /// </summary>
    protected virtual void Label(Rect rect, string text, Color textColor, float fontSize)
    {
		if(isDebug){
			fillRect(rect, debugColor);
		}
		
		labelStyle.normal.textColor = textColor;
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.fontSize = (int)fontSize;
		
        GUI.Label(rect, text, labelStyle);
    }
	
    protected virtual void Label(Rect rect, string text, Color textColor, float fontSize, TextAnchor align)
    {
		if(isDebug){
			fillRect(rect, debugColor);
		}
		
		labelStyle.normal.textColor = textColor;
		labelStyle.alignment = align;
		labelStyle.fontSize = (int)fontSize;
		
        GUI.Label(rect, text, labelStyle);
    }
	
    protected virtual void Label(Rect rect, string text, Color textColor, TextAnchor align)
    {
		if(isDebug){
			fillRect(rect, debugColor);
		}
		
		labelStyle.normal.textColor = textColor;
		labelStyle.alignment = align;
		labelStyle.fontSize = (int)currentFontSize;
		
        GUI.Label(rect, text, labelStyle);
    }

	

    /// <summary>
    /// Uses the skin's label style tinted through GUI.color in a fixed 960×640 rect from pos, then
    /// sets GUI.color to white.
    /// </summary>
    protected virtual void Label(Vector2 pos, string text, Color textColor)
    {
		GUI.color = textColor;
        GUI.Label(new Rect(pos.x, pos.y, 960, 640), text);
		GUI.color = Color.white;
    }
	
    protected virtual void Label(float x, float y, string text, float fontSize, Color textColor)
    {
		labelStyle.normal.textColor = textColor;
		labelStyle.alignment = TextAnchor.UpperLeft;
		labelStyle.fontSize = (int)fontSize;
		
        GUI.Label(new Rect(x, y, 960, 640), text, labelStyle);
    }
	
	protected virtual void Label(float x, float y, string text, Color textColor)
    {
		GUI.color = textColor;
        GUI.Label(new Rect(x, y, 960, 640), text);
		GUI.color = Color.white;
    }

	
    /// <summary>
    /// x and y are unboxed with a float cast, so they must be boxed floats; a boxed int throws
    /// InvalidCastException.
    /// </summary>
    protected virtual void BlackBorderLabel(object x, object y, string text)
    {
        BlackBorderLabel(new Rect((float)x, (float)y, 960, 640), text, GUI.skin.label);
    }

    protected virtual void BlackBorderLabel(Rect rect, string text)
    {
		if(isDebug){
			fillRect(rect, debugColor);
		}
		
        BlackBorderLabel(rect, text, GUI.skin.label);
    }
	
    protected virtual void BlackBorderLabel(Rect rect, string text, TextAnchor align)
    {
		if(isDebug){
			fillRect(rect, debugColor);
		}
		
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = align;
		labelStyle.fontSize = (int)currentFontSize;
		
        BlackBorderLabel(rect, text, labelStyle);
    }
	
    /// <summary>
    /// Draws eight black copies offset by one or two units around the text, then the text in white
    /// on top, giving an outline. Colors come from GUI.color, which tints the style's own text
    /// color.
    /// </summary>
    protected virtual void BlackBorderLabel(Rect rect, string text, GUIStyle style)
    {
        GUI.color = Color.black;
		
		GUI.Label(new Rect(rect.x + 2, rect.y - 0, rect.width, rect.height), text, style);
		GUI.Label(new Rect(rect.x - 2, rect.y - 0, rect.width, rect.height), text, style);
		GUI.Label(new Rect(rect.x + 0, rect.y + 2, rect.width, rect.height), text, style);
		GUI.Label(new Rect(rect.x + 0, rect.y - 2, rect.width, rect.height), text, style);
		GUI.Label(new Rect(rect.x + 1, rect.y + 1, rect.width, rect.height), text, style);
		GUI.Label(new Rect(rect.x - 1, rect.y + 1, rect.width, rect.height), text, style);
		GUI.Label(new Rect(rect.x + 1, rect.y - 1, rect.width, rect.height), text, style);
		GUI.Label(new Rect(rect.x - 1, rect.y - 1, rect.width, rect.height), text, style);
		
        GUI.color = Color.white;
        GUI.Label(rect, text, style);
    }
	
	/// <summary>
	/// Same outline as BlackBorderLabel with a chosen width, but colors are set on labelStyle
	/// instead of GUI.color.
	/// </summary>
	protected virtual void BorderLabel(Rect rect, string text, TextAnchor align, Color textColor, Color bolderColor, float borderWidth)
	{
		labelStyle.alignment = align;
		labelStyle.normal.textColor = bolderColor;
		labelStyle.fontSize = (int)currentFontSize;
		
		GUI.Label(new Rect(rect.x + borderWidth, rect.y, rect.width, rect.height), text, labelStyle);
		GUI.Label(new Rect(rect.x - borderWidth, rect.y, rect.width, rect.height), text, labelStyle);
		GUI.Label(new Rect(rect.x, rect.y + borderWidth, rect.width, rect.height), text, labelStyle);
		GUI.Label(new Rect(rect.x, rect.y - borderWidth, rect.width, rect.height), text, labelStyle);
		GUI.Label(new Rect(rect.x + borderWidth, rect.y + borderWidth, rect.width, rect.height), text, labelStyle);
		GUI.Label(new Rect(rect.x - borderWidth, rect.y + borderWidth, rect.width, rect.height), text, labelStyle);
		GUI.Label(new Rect(rect.x + borderWidth, rect.y - borderWidth, rect.width, rect.height), text, labelStyle);
		GUI.Label(new Rect(rect.x - borderWidth, rect.y - borderWidth, rect.width, rect.height), text, labelStyle);
		
		labelStyle.normal.textColor = textColor;
		GUI.Label(rect, text, labelStyle);
	}
	
    /// <summary>
    /// Draws the text in black two units down and right, then in white on top.
    /// </summary>
    protected virtual void ShadowLabel(Rect rect, string text, TextAnchor anchor)
    {
		labelStyle.alignment = anchor;
		labelStyle.normal.textColor = Color.black;
		labelStyle.fontSize = (int)currentFontSize;
		
        GUI.Label(new Rect(rect.x + 2, rect.y + 2, rect.width, rect.height), text, labelStyle);
		labelStyle.normal.textColor = Color.white;
		
        GUI.Label(rect, text, labelStyle);
    }
	
    protected virtual void ShadowLabel(Rect rect, string text, GUIStyle style)
    {
        GUI.color = Color.black;
        GUI.Label(new Rect(rect.x + 2, rect.y + 2, rect.width, rect.height), text, style);
        GUI.color = Color.white;
        GUI.Label(rect, text, style);
    }

    protected virtual void ShadowLabel(Rect rect, string text, GUIStyle style, Color textColor, Color shadowColor, Vector2 shadowPosition)
    {
        GUI.color = shadowColor;
        GUI.Label(new Rect(rect.x + shadowPosition.x, rect.y + shadowPosition.y, rect.width, rect.height), text, style);
        GUI.color = textColor;
        GUI.Label(rect, text, style);
        GUI.color = Color.white;
    }

	/// <summary>
	/// Text longer than eight characters uses the skin's toggle style instead of the shared label
	/// style.
	/// </summary>
	public virtual void StockLabel(Rect rect, string text)
	{
		if(text.Length > 8)
			GUI.Label(rect, text, GUI.skin.toggle);
		else
			Label(rect, text, Color.white, TextAnchor.MiddleCenter);
	}
	
    /// <summary>
    /// Limit states fill the rect in red or green behind the text; Rise and Fall only color the
    /// text.
    /// </summary>
    public virtual void StockLabel(Rect rect, string text, StockState stockState)
    {
        switch (stockState) {
        case StockState.LimitUp:
            fillRect(rect, Color.red);
			Label(rect, text, Color.white, TextAnchor.MiddleCenter);
            break;
        case StockState.LimitDown:
			fillRect(rect, Color.green);
            Label(rect, text, Color.black, TextAnchor.MiddleCenter);
            break;
        case StockState.Rise:
            Label(rect, text, Color.red, TextAnchor.MiddleCenter);
            break;
        case StockState.Fall:
            Label(rect, text, Color.green, TextAnchor.MiddleCenter);
            break;
        case StockState.Unchanged:
            Label(rect, text, Color.white, TextAnchor.MiddleCenter);
            break;
        }
    }

	/// <summary>
	/// Turns on the debug fills of label rects.
	/// </summary>
	public bool isDebug;
	public Color debugColor = new Color(0.5f,0.5f,0.5f,0.5f);
	
	/// <summary>
	/// scrollTarget is where a scroll view should end up and _scrollSmooth trails it as the drawn
	/// offset; both are in virtual units and zero or negative when scrolled.
	/// </summary>
	protected Vector2 scrollTarget = Vector2.zero;
	protected Vector2 _scrollSmooth = Vector2.zero;
	/// <summary>
	/// Geometry of the last scroll view begun, read by pressed, moved and released; a second
	/// BeginScrollView in one pass overwrites it.
	/// </summary>
	private Rect _scrollRect;
	private Vector2 _contentSize;
	private Vector2 _itemSize;
	private bool _scrollGesture;
	protected bool allowOverScroll = true;
	
    protected virtual void BeginScrollView(Rect frame, Vector2 contentSize)
    {
        BeginScrollView(frame, contentSize, new Vector2(frame.width, frame.height));
    }

    /// <summary>
    /// Moves the shown offset a tenth of the remaining distance per call, easing toward
    /// scrollTarget; OnGUI runs for several events a frame, so speed per frame depends on that
    /// count. The outer group clips to the frame, the inner one shifts the content; each call needs
    /// an EndScrollView, which closes both.
    /// </summary>
    protected virtual void BeginScrollView(Rect frame, Vector2 contentSize, Vector2 itemSize)
    {
        _scrollSmooth += (scrollTarget - _scrollSmooth) * 0.1f;
		_scrollRect = frame;
		_contentSize = contentSize;
		_itemSize = itemSize;
		
        GUI.BeginGroup(_scrollRect);
        GUI.BeginGroup(new Rect(_scrollSmooth.x, _scrollSmooth.y, _contentSize.x, _contentSize.y));
    }

    protected virtual void EndScrollView()
    {
        GUI.EndGroup();
        GUI.EndGroup();
    }
	
    protected virtual float Slider(Rect frame, float currentValue, Texture2D bottom, Texture2D upper, Texture2D thumb)
    {
        return Slider(frame, currentValue, 0, 1, bottom, upper, thumb);
    }
	
	private GUIStyle thumbStyle = new GUIStyle();
    /// <summary>
    /// Maps currentValue to 0-1, draws the bottom texture across the frame and the upper texture
    /// over the filled part with matching texture coordinates, then lays Unity's slider on top for
    /// input. With min 0, max 10 and value 2.5 the fill covers a quarter of the width.
    /// </summary>
    protected virtual float Slider(Rect frame, float currentValue, float min, float max, Texture2D bottom, Texture2D upper, Texture2D thumb)
    {
        float now = (currentValue-min)/(max-min);

        GUI.DrawTexture(frame, bottom);
        GUI.DrawTextureWithTexCoords(new Rect(frame.x, frame.y, frame.width * now, frame.height), upper, new Rect(0, 0, now, 1));

        // thumbStyle is shared, so with a null thumb the previous thumb's look and size stay; the
        // slider rect is centred vertically on the frame using that height.
        if (thumb != null) {
            thumbStyle.normal.background = thumb;
            thumbStyle.fixedWidth = thumb.width;
            thumbStyle.fixedHeight = thumb.height;
        }

        return GUI.HorizontalSlider(new Rect(frame.x, frame.y - (thumbStyle.fixedHeight - frame.height) * 0.5f, frame.width, thumbStyle.fixedHeight), currentValue, min, max, GUI.skin.horizontalSlider, thumbStyle);
    }

	/// <summary>
	/// One white pixel created on first use and tinted through GUI.color by fillRect and drawLine.
	/// </summary>
	private static Texture2D simpleColor;
	
    /// <summary>
    /// Converts virtual points to screen pixels, since the three-argument overload draws with the
    /// identity matrix.
    /// </summary>
    protected virtual void drawLine(Vector2 pointA, Vector2 pointB)
    {
        drawLine(reversedScreenPos(pointA), reversedScreenPos(pointB), 2);
    }
	
    /// <summary>
    /// Works in screen pixels: GUI.matrix is set to identity and restored at the end. The white
    /// pixel is scaled to the segment length by width × windowScale and rotated about pointA;
    /// Vector3.Angle is unsigned, so the sign is flipped when pointB lies above pointA.
    /// </summary>
    protected virtual void drawLine(Vector2 pointA, Vector2 pointB, float width)
    {	
		Matrix4x4 matrix = GUI.matrix;
		
		GUI.matrix = Matrix4x4.identity;
		
        if (!simpleColor) {
            simpleColor = new Texture2D(1, 1);
            simpleColor.SetPixel(0, 0, Color.white);
            simpleColor.Apply();
        }
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);
        if (pointA.y > pointB.y) {
            angle = -angle;
        }
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width * windowScale), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), simpleColor);
		
		//reset
		GUI.matrix = matrix;
    }
	
	/// <summary>
	/// Fills the rect with the tinted white pixel and sets GUI.color to white afterwards.
	/// </summary>
	protected virtual void fillRect(Rect rect, Color color)
    {
        if (simpleColor == null) {
            simpleColor = new Texture2D(1, 1);
            simpleColor.SetPixel(0, 0, Color.white);
            simpleColor.Apply();
        }

        GUI.color = color;
        GUI.DrawTexture(rect, simpleColor);
        GUI.color = Color.white;
    }
	
	/// <summary>
	/// Draws the menu folder's snapview image scaled to fit the rect, tinted with bgColor, with
	/// alpha blending on.
	/// </summary>
	protected void snapImageRect(Rect rect, Color bgColor)
	{
		if (simpleColor == null) {
            simpleColor = new Texture2D(1, 1);
            simpleColor.SetPixel(0, 0, Color.white);
            simpleColor.Apply();
        }
		
		GUI.color = bgColor;
		GUI.DrawTexture(rect, loadImage("snapview", "menu"), ScaleMode.ScaleToFit, true);
		GUI.color = Color.white;
	}

    #endregion
 
    #region virtual draw method

    /// <summary>
    /// Discards its message, so every log call routed here produces no output.
    /// </summary>
    public static void NSLog(string format)
    {
    }
	
	public static int rand()
	{
		// Result lies from 0 up to but not including 100000000.
		return UnityEngine.Random.Range(0, 100000000);
	}
		
	//lock all button
    public virtual  void  setLockButton(bool isLock)
    {
		// Only Button reads lockButton, so the other controls stay active.
		lockButton = isLock;
    }
	
    public virtual  void  setBackground(string imageName)
    {
        // OnGUI reads this every pass: "black" and "00" select full-screen fills and any other
        // non-empty name is loaded through loadImage.
        backgroundSrc = imageName;
    }
	
	public virtual  void  setImageFolder(string folder)
	{
		image_folder = folder;
	}
	
	/// <summary>
	/// Empty hook called by OnGUI after the scale matrix and transition color are set; subclasses
	/// draw their content here.
	/// </summary>
	public virtual void drawView()
	{
		
	}
	
	#endregion virtual draw method


	
	#region override input method
	
	/// <summary>
	/// Empty hooks called by pressed, moved and released with the position already in virtual
	/// units.
	/// </summary>
	public virtual void OnPress(Vector2 pos)
	{
	}
    
	public virtual void OnMove(Vector2 pos)
    {
    }

    public virtual void OnRelease(Vector2 pos)
    {
    }
	
	#endregion override input method
	

	
}
