/*
 * String constants for tag names; all but GUICamera match Unity's built-in tags, so code can share
 * one spelling.
 */
namespace IxlaVel.Gaming.Engine
{
	[System.Serializable]
	public class Tags
	{
		public const string UNTAGGED = "Untagged";
		public const string RESPAWN = "Respawn";
		public const string FINISH = "Finish";
		public const string EDITOR_ONLY = "EditorOnly";
		public const string DEFAULT_CAM = "MainCamera";
		public const string PLAYER = "Player";
		public const string GUI_CAM  = "GUICamera";
	}
}
