namespace DorleRo
{
	/// <summary>
	/// One entry of a bundle's "buttons" text: a button under the UI root to create, hide, show,
	/// re-skin or re-wire.
	/// </summary>
	[System.Serializable]
	public class GameUIPageButtonConfig
	{
		// Path under the UI root, "Panel/Child/Button".
		public string buttonPath;
		// 1: create the button when the path does not exist, at pos "x,y,z,width,height".
		public int isCreate;
		public string pos;
		public int newSpriteDepth;
		public int isHideBtnForce;
		public int isHideBtn;
		public int isShowBtn;
		// Child of the button that carries its sprite; empty: the sprite on the button itself.
		public string buttonImagePath;
		// Dynamic atlas and sprite name for the new look.
		public string buttonImgAtlas;
		public string buttonImagePic;
		// Module script added to the button and the method its click calls (with param, if any).
		public string newFuncMonoName;
		public string newFuncMethodName;
		public string param;
	}
}
