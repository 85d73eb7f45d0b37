/*
 * Back action of the help screen; it loads the GameStart scene.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour 
{
	public void OnBack()
	{
		Loading.LoadScene("GameStart", LoadingType.Normal); 

	}

}
