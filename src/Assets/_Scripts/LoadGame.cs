using UnityEngine;

public class LoadGame : BasicView
{
	public const int LOAD_START_ERR = 41;

	public static LoadGame _LoadGame = null;

	public static LoadGame delegates() {
		return _LoadGame;
	}

	void Awake(){
		_LoadGame = this;
		image_folder = string.Empty;
		backgroundSrc = string.Empty;
	}

	protected override void OnDestroy () {
		_LoadGame = null;
	}

	public override void drawView() {
	}
}
