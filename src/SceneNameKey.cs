/*
 * Scene names kept as constants, plus a "Level" name prefix.
 */
using UnityEngine;

public class SceneNameKey {

	public const string cover="GameStart";
	public const string levelselect="LevelSelect";
	public const string howtoplay="help";
	public const string Scene="Scene";
	public const string LevelHead="Level";
}
