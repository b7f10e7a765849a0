/*
 * Holds a static instance set in Start, which also logs a game start; each public log method
 * starts a coroutine, and every coroutine shown yields one frame and ends.
 */
using UnityEngine;
using System.Collections;

public class Log : MonoBehaviour
{
   public static Log instance;
    
    // Post Scores
    private string secretKey = "SECRET_KEY_PLACEHOLDER";

   public string addLogURL = "http://logs.example/QueensGardenLogs/LogLevel.php?";

   public string addGameLogURL = "http://logs.example/QueensGardenLogs/LogGame.php?";


	public void Start(){

		instance=this;
        LogStarGame();
	}



    public void LogLevel() {
        // Started by name, so StopCoroutine with the same string can cancel it.
        StartCoroutine("PostScores");
    }

    IEnumerator PostScores()
    {
        yield return null;
    }
    
    
    public void LogBuyItem(string _name){
        StartCoroutine(PostBuyItem(_name));
    }

    public void LogStarGame()
    {
        StartCoroutine(PostStarGame());
    }
    
    public IEnumerator PostBuyItem(string _name)
    {
         yield return null;
    }

    public IEnumerator PostStarGame()
    {
        yield return null;
    }
}
