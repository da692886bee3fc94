using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Drives the matchmaking wait screen by polling the shared match data every frame. On each frame
/// it does one of three things: it reports a failed match once, starts the delay before the start
/// message once every seat is filled, or runs the countdown and fills the next seat when the shared
/// player count is ahead of the local one. Seats are filled in order and alternate between camps A
/// and B. The countdown restarts from the server value each time a player arrives.
/// </summary>
public class UIMatching : UIBase {
    private float countdownValue;
    private bool isGetCountdown;
    private int playerNum;

    public Text countdown;
    public Text match_title;
    public Text player_match_state;
    public int player_total;

    public List<GameObject> matchPlayers = new List<GameObject>();

    private bool isReadyToStart;
    private bool isFailToMatch;

    void Update()
    {   
        if (SingletonUnity<RoomMatchCore>.Instance.matchData != null)
        {
            if (SingletonUnity<RoomMatchCore>.Instance.matchData.status == 2)
            {
                // The failure is told once, though the status stays 2 on later frames.
                if (!isFailToMatch)
                {
                    isFailToMatch = true;
                    FailToMatch();
                }
            }
            else if (playerNum >= player_total && !isReadyToStart)
            {
                // The flag stops the coroutine from starting again. On later frames, Update falls
                // through to CountdownControl.
                isReadyToStart = true;
                StartCoroutine(ReadyToStart());
            }
            else
            {
                CountdownControl();
            }
        }
    }

    IEnumerator ReadyToStart()
    {
        // After two seconds the title changes to the start message and the countdown and
        // ready-count texts are hidden.
        yield return new WaitForSeconds(2.0f);
        ReadyToStartGame();
    }

    bool CheckNewPlayer()
    {
        // Only one seat is added per frame, so several new arrivals are filled over successive
        // frames.
        if (SingletonUnity<RoomMatchCore>.Instance.playerNum > playerNum)
        {
            return true;
        }
           
        return false;
    }

    void CountdownControl()
    {
        // The countdown only ticks after the first player has been added. Once it reaches 0 it
        // stays clamped there and keeps showing 0.
        if (isGetCountdown && countdownValue >= 0f)
        {
            countdownValue -= Time.deltaTime;
            if (countdownValue <= 0f)
            {
                countdownValue = 0f;
            }
            // Floor drops the fraction, so 4.7 seconds remaining shows as 4.
            countdown.text = "等待时间 <color=\"orange\">" + Mathf.Floor(countdownValue).ToString() + "</color> 秒";
        }

        if(CheckNewPlayer())
            AddPlayer();
    }

    void AddPlayer()
    {
        countdownValue = SingletonUnity<RoomMatchCore>.Instance.matchData.countdown;
        // playerNum indexes both matchPlayers and matchData.group, so both need more than
        // playerNum entries.
        MatchingPlayer_Unit player = matchPlayers[playerNum].GetComponent<MatchingPlayer_Unit>();
        player.ShowPlayer();
        netprotocol.tPlayer info = SingletonUnity<RoomMatchCore>.Instance.matchData.group[playerNum];
        //机器人
        if (info.pid==string.Empty)
        {
            // For an entry with an empty pid, nickname holds an index into randomnameTabel, and
            // that entry's cn text is shown. Convert.ToInt32 throws if the nickname is not
            // numeric.
            string name = randomnameTabel._tabel[Convert.ToInt32(info.nickname)].cn;
            player.SetPlayerName(name,info.tid,IsCampA(playerNum));
        }
        else
        {
            player.SetPlayerName(info.nickname, info.tid, IsCampA(playerNum));
        }
        playerNum++;
        PlayerMatchState();
        isGetCountdown = true;
    }

    bool IsCampA(int index)
    {
        // Even seats belong to camp A and odd seats to camp B, so seats 0, 2 and 4 use the A
        // sprite.
        return index % 2 == 0;
    }

    void PlayerMatchState()
    {
        // Shows the filled seats against the total, for example "3/6".
        player_match_state.text = "<color=\"#CEFFCAFF\">" + playerNum + "/" + player_total + "</color> 已经就绪";
    }

    void ReadyToStartGame()
    {
        match_title.text = "游戏即将开始！";
        countdown.gameObject.SetActive(false);
        player_match_state.gameObject.SetActive(false);
    }

    void FailToMatch()
    {
        SingletonUnity<PromptCore>.Instance.ShowPrompt("匹配失败，请重试！", null);
    }
}
