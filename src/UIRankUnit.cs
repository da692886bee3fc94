/*
 * Fills one ranking row from a rank_data entry. The nickname replaces the name label's text, while
 * both match counts are appended, after a space, to the text their labels already hold.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIRankUnit : MonoBehaviour
{
    public GameObject won_match_count;
    public GameObject total_match_count;
    public GameObject lv;
    public GameObject nickname;
    private void start()
    {
        Debug.Log("!!!!!!!!create rank unit");
    }
    public void init(RankCore.rank_data data)
    {
        nickname.GetComponent<Text>().text = data.nickname;
        // For example, a label reading "Total" with a count of 12 becomes "Total 12", and each
        // further init call appends again.
        total_match_count.GetComponent<Text>().text = total_match_count.GetComponent<Text>().text+" "+data.total_match_count.ToString();
        won_match_count.GetComponent<Text>().text = won_match_count.GetComponent<Text>().text+" "+ data.won_match_count.ToString();
        
    }
}
