/*
 * Builds a feedback message from a title and content and sends it over the game connection.
 */
using UnityEngine;
using netprotocol;

public class FeedbackCore : Singleton<FeedbackCore>
{
	/*-------------- interface --------------*/
	public void CommitFeedback(string title, string content)
	{
		var msg = new FeedbackMsgToS();
		msg.content = content;
		msg.title = title;
		NetCore.GameConnect.SendMsg(msg);
	}
}
