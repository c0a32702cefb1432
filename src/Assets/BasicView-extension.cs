/*
 * Adds shared screen furniture and bitmap-digit text on top of the drawing primitives.
 * drawUpperInfoBars reads level, energy, gem and coin values from the GameData and UserInfo
 * singletons and lays them out at fixed positions in the 960×640 space, with two buttons that open
 * the message or store view. The num-text methods load a digit strip, compute a start x from the
 * alignment, then map each character to a strip cell, with per-method rules for punctuation and
 * leading zeros. The scroll resets set only the target, so the scroll eases there.
 */
using UnityEngine;
using System;

/**
 * This part is for extension.
 */ 
public partial class BasicView : MonoBehaviour
{
	#region Extention
	
	public virtual void drawUpperInfoBars()
	{
		// The global folder is only used on a cache miss, because the texture cache is keyed by
		// name alone.
		drawImage(25, 11, loadImage( "main_lvbar_bg",  "global" ));
		drawImage(156, 11, loadImage( "main_live_bg", "global" ));
		drawImage(450, 11, loadImage( "main_gem_bg", "global" ));
		// The level fill is clipped by a group 82 units wide at full progress; with lvUpEx 0.5
		// only the left 41 units of the bar image show.
		float bar_width = (82 * Singleton<GameData>.Instance.lvUpEx);
		GUI.BeginGroup(new Rect(61, 18.6f, bar_width, 90));
		drawImage(0, 0, loadImage( "main_lvbar",  "global" ));
		GUI.EndGroup();
		drawImage(1, 3, loadImage( "main_lv_bg",  "global" ));
		
		// Labels get zero-size rects and rely on overflow clipping and the anchor alignment to
		// place the text around that point.
		Label(new Rect( 34.5f, 22, 0, 0), string.Format("{0}", Singleton<UserInfo>.Instance.LV), Color.white, 26.0f, TextAnchor.UpperCenter);
		Label( 79.5f, 22, (int)(Singleton<GameData>.Instance.lvUpEx*100) + "%", 26.0f, Color.white);
		// With the counter at zero or below, or any extra energy, the extra count is shown;
		// otherwise the counter is divided by 1000 and shown as minutes and seconds, so 125000
		// gives 125 seconds, "02:05".
		if (Singleton<GameData>.Instance.energyCounter <= 0 || Singleton<UserInfo>.Instance.ExtraEnergy > 0) {
			Label(new Rect( 379.5f, 25, 0, 0), Singleton<UserInfo>.Instance.ExtraEnergy.ToString(), Color.white, 26.0f, TextAnchor.UpperRight);
		} else {
		var timespan = TimeSpan.FromSeconds (Singleton<GameData>.Instance.energyCounter/1000);
    		Label(new Rect( 389.5f, 25, 0, 0), string.Format("{0:00}:{1:00}", timespan.Minutes, timespan.Seconds), Color.white, 26.0f, TextAnchor.UpperRight);
		}
		Label(new Rect( 587.5f, 25, 0, 0), string.Format("{0}", Singleton<UserInfo>.Instance.RedDiamond), Color.white, 26.0f, TextAnchor.UpperRight);
		Label(new Rect( 727.5f, 25, 0, 0), string.Format("{0}", Singleton<UserInfo>.Instance.BlueDiamond), Color.white, 26.0f, TextAnchor.UpperRight);
		// Nonzero coins are formatted with group separators, e.g. 1234567 as "1,234,567" under a
		// culture that uses commas.
		if (Singleton<UserInfo>.Instance.Coin==0) {
			Label(new Rect( 899.5f, 25, 0, 0), Singleton<UserInfo>.Instance.Coin.ToString(), Color.white, 26.0f, TextAnchor.UpperRight);
		} else {
			Label(new Rect( 899.5f, 25, 0, 0), string.Format("{0:#,0}", Singleton<UserInfo>.Instance.Coin), Color.white, 26.0f, TextAnchor.UpperRight);
		}
		
		float off_x = 21.4f;
		// One icon per energy point, 21.4 units apart.
		for (int i = 0; i < Singleton<UserInfo>.Instance.Energy; i++) {
			drawImage(213.3f + (off_x * i), 21, loadImage( "main_live",  "global" ));
		}
		
		// In trial play both buttons set a message type and open MsgView instead of the store;
		// this one otherwise opens store tab 2 and plays the component's audio when sound is on.
		if(Button(397, 18, loadImage( "main_add",  "global" )))
		{
			if (Singleton<GameData>.Instance.isTryPlay) {
				Singleton<GameData>.Instance.msgType = 69;
				openView("MsgView");
			} else {
				openView("StoreView");
				Singleton<GameData>.Instance.STORE_TAB = 2;
				if (Singleton<GameData>.Instance.soundOn)
					audio.Play();
			}
		}		
		
		if(Button(905, 18, loadImage( "main_add",  "global" )))
		{
			if (Singleton<GameData>.Instance.isTryPlay) {
				Singleton<GameData>.Instance.msgType = 69;
				openView("MsgView");
				} else {
					Singleton<GameData>.Instance.STORE_TAB = 0;
					openView("StoreView");
				}			
		}
	}
	#region scrollview method
	/// <summary>
	/// Only the target changes; BeginScrollView eases the shown offset toward it over the following
	/// passes.
	/// </summary>
	protected virtual void resetScrollView()
	{
		scrollTarget = new Vector2(0, 0);
	}
	
	protected virtual void resetScrollView(int x, int y)
	{
		scrollTarget = new Vector2(x, y);
	}
	#endregion scrollview method
	
	#region display method for text
	
	/// <summary>
	/// Uses a twelve-cell strip whose cells 0-9 are the digits. A '.' (offset -2) draws cell 11
	/// shifted left by 0.2 of an advance and then moves on 0.5, a net 0.3 advance; offset -12, '$',
	/// draws cell 10. The alignment assumes full width for every character.
	/// </summary>
	protected virtual void drawShopNumText(Vector2 pos, int space, string text, TextAlignment align)
	{
		Texture2D tex = loadImage("shop_num", "shop");
		var off = 48;
		var num = 12;
       	var fontSize = new Vector2(tex.width / num, tex.height);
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
			switch (code - off) 
			{
					case -2:
					pos.x -= (fontSize.x + space) * 0.20f;
					GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect(11f / num, 0, 1f / num, 1));
						pos.x += (fontSize.x + space) * 0.5f;
						break;
						
					case -12:
						GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect(10f / num, 0, 1f / num, 1));
						pos.x += (fontSize.x + space);
						break;
						
					default:
						GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect((code - off) * 1f / num, 0, 1f / num, 1));
						pos.x += (fontSize.x + space);
						break;
				}
				
        }
	}
	
	/// <summary>
	/// A leading '0' and any ',' (offset -4) are skipped without advancing, though the alignment
	/// still counts them in the width. on selects the store_num2 strip.
	/// </summary>
	protected virtual void drawStoreNumText(Vector2 pos, int space, bool on, string text, TextAlignment align)
	{
		Texture2D tex = loadImage("store_num" + (on ? "2" : string.Empty), "store");
		var off = 48;
        var num = 11;
       	var fontSize = new Vector2(tex.width / num, tex.height);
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
			if (i == 0 && text[i] == '0') 
				continue;
			if (code - off == -4)
				continue;
            GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect((code - off) * 1f / num, 0, 1f / num, 1));
			pos.x += (fontSize.x + space);
        }
	}
	
	/// <summary>
	/// Same rules as drawStoreNumText, using a ten-cell strip.
	/// </summary>
	protected virtual void drawStoreNewNumText(Vector2 pos, int space, bool on, string text, TextAlignment align)
	{
		Texture2D tex = loadImage("store_num3", "store");
		var off = 48;
        var num = 10;
       	var fontSize = new Vector2(tex.width / num, tex.height);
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
			if (i == 0 && text[i] == '0') 
				continue;
			if (code - off == -4) {
				continue;
			} else {
            	GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect((code - off) * 1f / num, 0, 1f / num, 1));
				pos.x += (fontSize.x + space);
			}
        }
	}
	
	/// <summary>
	/// On an eleven-cell strip, '%' (code 37) and ',' both draw cell 10 without advancing, so the
	/// next glyph lands at the same x. A leading '0' is dropped only when the text is longer than
	/// two characters, so "05" keeps it.
	/// </summary>
	protected virtual void drawStoreNew2NumText(Vector2 pos, int space, bool on, string text, TextAlignment align)
	{
		Texture2D tex = loadImage("store_num4", "store");
		var off = 48;
        var num = 11;
       	var fontSize = new Vector2(tex.width / num, tex.height);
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
			if (i == 0 && text[i] == '0' && text.Length > 2) 
				continue;
			if (code == 37) {
				GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect(10f / num, 0, 1f / num, 1));
			} else 
			if (code - off == -4) {
				GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect(10f / num, 0, 1f / num, 1));
			} else {
            	GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect((code - off) * 1f / num, 0, 1f / num, 1));
				pos.x += (fontSize.x + space);
			}
        }
	}
	
	/// <summary>
	/// Same glyph rules as drawShopNumText, on an eleven-cell strip from the report folder.
	/// </summary>
	protected virtual void drawLVUPNumText(Vector2 pos, int space, string text, TextAlignment align)
	{
		Texture2D tex = loadImage("play_report_num_3", "report");
		var off = 48;
        var num = 11;
       	var fontSize = new Vector2(tex.width / num, tex.height);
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
			switch (code - off) 
			{
					case -2:
						pos.x -= (fontSize.x + space) * 0.20f;
						GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect(11f / num, 0, 1f / num, 1));
						pos.x += (fontSize.x + space) * 0.5f;
						break;
						
					case -12:
						GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect(10f / num, 0, 1f / num, 1));
						pos.x += (fontSize.x + space);
						break;
						
					default:
						GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect((code - off) * 1f / num, 0, 1f / num, 1));
						pos.x += (fontSize.x + space);
						break;
				}
        }
	}
	
	/// <summary>
	/// Same rules as drawStoreNew2NumText, using the twelve-cell shop strip.
	/// </summary>
	protected virtual void drawRankNumText(Vector2 pos, int space, bool on, string text, TextAlignment align)
	{
		Texture2D tex = loadImage("shop_num", "shop");
		var off = 48;
		var num = 12;
       	var fontSize = new Vector2(tex.width / num, tex.height);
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
			if (i == 0 && text[i] == '0' && text.Length > 2) 
				continue;
			if (code == 37) {
				GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect(10f / num, 0, 1f / num, 1));
			} else 
			if (code - off == -4) {
				GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect(10f / num, 0, 1f / num, 1));
			} else {
            	GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect((code - off) * 1f / num, 0, 1f / num, 1));
				pos.x += (fontSize.x + space);
			}
        }
	}
	
	
	
	/// <summary>
	/// Two-character text is padded to three with a leading zero, so "42" becomes "042"; other
	/// lengths are drawn as given, starting at pos.x. With scale, the eleven-cell store strip
	/// replaces the ten-cell report strip.
	/// </summary>
	protected virtual void drawGameCollectNumText(Vector2 pos, int space, bool on, string text, TextAlignment align = TextAlignment.Left, bool scale = false)
	{
		Texture2D tex = loadImage("play_report_num", "report");
		var off = 48;
        var num = 10;
        if (scale) {
			tex = loadImage("store_num4", "store");
			num = 11;
		}
		
       	var fontSize = new Vector2(tex.width / num, tex.height);
		if (text.Length == 2) {
			text = "0" + text;
		}
		
        for (int i = 0; i < text.Length; i++) {
            int code = (int)text [i];
            GUI.DrawTextureWithTexCoords(new Rect(pos.x, pos.y, fontSize.x, fontSize.y), tex, new Rect((code - off) * 1f / num, 0, 1f / num, 1));
			pos.x += (fontSize.x + space);
        }
	}
	#endregion text method
	#endregion Extention

}
