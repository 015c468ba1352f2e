/*
 * Sends one score to a remote high-score service and shows the returned score list in this
 * object's GUIText. Start launches the post and the fetch as separate coroutines without waiting
 * between them, so both requests run together and the fetched list need not contain the posted
 * score. Each coroutine yields on its WWW request until it completes and only prints a message on
 * failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HSController : MonoBehaviour
{
    private string secretKey = "YOUR_SECRET_KEY";
    public string addScoreUrl = "http://highscores.example/highscores/addscore.php?";
    public string highscoreUrl = "http://highscores.example/highscores/display.php";
    public virtual void Start()
    {
		StartCoroutine(postScore("guest", 34.11f));
		StartCoroutine(getScores());
    }
    // Use this for updating scores
    public virtual IEnumerator postScore(object name, object score)
    {
		// The digest input is the name, the score and the key, joined in that order by Boo runtime
		// addition.
		object hash = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", name, score), secretKey);
		// Only the name is URL-escaped; the score goes into the query as runtime addition renders
		// it.
		object highscore_url = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(addScoreUrl, "name="), WWW.EscapeURL((string)RuntimeServices.Coerce(name, typeof(string)))), "&score="), score), "&hash="), md5functions.Md5Sum((string)RuntimeServices.Coerce(hash, typeof(string))));
        WWW hs_post = new WWW((string)RuntimeServices.Coerce(highscore_url, typeof(string)));
        yield return hs_post; // Wait until the download is done
        if (!string.IsNullOrEmpty(hs_post.error))
            print(RuntimeServices.op_Addition("There was an error posting the high score: ", hs_post.error));
    }
    // Get the scores to display in a GUIText.
    // remember to use StartCoroutine when calling this function!
    public virtual IEnumerator getScores()
    {
		// This text stays visible if the request fails, since only a successful result replaces
		// it.
		gameObject.guiText.text = "Loading Scores";
        WWW hs_get = new WWW(highscoreUrl);
        yield return hs_get;
     
        if (!string.IsNullOrEmpty(hs_get.error))
			 print(RuntimeServices.op_Addition("There was an error getting the high score: ", hs_get.error));
        else
			gameObject.guiText.text = hs_get.text; // this is a GUIText that will display the scores in game.
    }
}
