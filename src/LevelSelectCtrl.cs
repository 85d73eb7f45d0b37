/*
 * Level-select actions. Back loads GameStart. For an unlocked LevelButton, OnLevel stores its
 * level in GameData.nowLevel and loads Scene asynchronously.
 */
using UnityEngine;

public class LevelSelectCtrl : MonoBehaviour
{

    public void OnBack()
    {
        Loading.LoadScene("GameStart", LoadingType.Normal);
    }

	public void OnLevel(LevelButton evt)
	{
		if (!evt.isunlock)
		{
			return;
		}
		
		GameData.nowLevel = evt.level;
		Loading.LoadScene("Scene", LoadingType.Async, null, 0.5f, true);
	}
}
